/// <summary>
/// One implementation per platform, chosen in PlatformIntegrationManager; results come back through
/// the callback objects rather than return values.
/// </summary>
public interface IPlatformServices
{
    void GetPlayerInfos(PlayerInfosCallback cb);

    void GetFriendList(PlayerFriendListCallback cb);

    void OpenOverlayInviteWindow();

    void OpenOverlayPage(string url);

    void GetGameStatFromCloud(string statName, GetGameStatCallback cb);

    void SetGameStatInCloud(string statName, int value, SetGameStatCallback cb);

    void GetUserVote(GetUserVoteCallback cb);

    void LocalStorageInit(StorageCallback cb);

    void LocalStorageExists(string storagePath, StorageCallback cb);

    void LocalStorageGetText(string storagePath, StorageCallback cb);

    void LocalStorageSaveText(string storagePath, string content, StorageCallback cb);

    void LocalStorageDelete(string storagePath, StorageCallback cb);

    void CloudStorageExists(string storagePath, StorageCallback cb);

    void CloudStorageGetText(string storagePath, StorageCallback cb);

    void CloudStorageSaveText(string storagePath, string content, StorageCallback cb);

    void CloudStorageClear(string storagePath, bool recursive, StorageCallback cb);

    void CloudStorageDelete(string storagePath, StorageCallback cb);

    void WorkshopCreateNewItem(CreateItemCallback cb);

    void WorkshopUpdateItemContent(UpdateItemCallback cb, ulong itemId, string pszContentFolder);

    void WorkshopPublishItem(UpdateItemCallback cb, ulong itemId, UpdateItemInfo updateInfos);

    void WorkshopSubscribeItem(UpdateItemCallback cb, ulong itemId);

    void WorkshopGetItemInstallInfo(ulong itemId, ItemInstallInfoCallback cb);

    ulong[] WorkshopGetSubscribedItemList();

    string[] WorkshopDownloadItems();

    void RichPresenceSetValue(string key, string value);

    void RichPresenceClearAll();

    string FriendPlayerImagePath();

    string ItemImagePath(ulong itemId);
}
