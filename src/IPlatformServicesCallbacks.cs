/*
 * Holds callback objects that pair a success delegate with an error delegate, for passing to the
 * IPlatformServices methods. Most constructors store both delegates unchanged, so either may be
 * null and callers must check before invoking. StorageCallback is the exception: it puts in a
 * no-op when no success delegate is given. Error delegates mostly take a message string.
 * StorageCallback and UpdateItemCallback use parameterless Actions on both sides.
 */
using System;

public class GetGameStatCallback
{
    public Action<int> success;

    public Action<string> error;

    public GetGameStatCallback(Action<int> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class GetUserVoteCallback
{
    public Action<bool> success;

    public Action<string> error;

    public GetUserVoteCallback(Action<bool> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class PlayerFriendListCallback
{
    public Action<System.Collections.Generic.List<PlatformFriend>> success;

    public Action<string> error;

    public PlayerFriendListCallback(Action<System.Collections.Generic.List<PlatformFriend>> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class PlayerInfosCallback
{
    public Action<PlayerInfos> success;

    public Action<string> error;

    public PlayerInfosCallback(Action<PlayerInfos> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class SetGameStatCallback
{
    public Action<int> success;

    public Action<string> error;

    public SetGameStatCallback(Action<int> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class StorageCallback
{
    public Action success;

    public Action error;

    /// <summary>
    /// A null onSuccess is replaced by EmptySuccess, so success can be invoked without a null
    /// check. A null onError is stored as is.
    /// </summary>
    public StorageCallback(Action onSuccess, Action onError)
    {
        if (onSuccess == null)
        {
            onSuccess = this.EmptySuccess;
        }
        this.success = onSuccess;
        this.error = onError;
    }

    /// <summary>
    /// No-op target used as the default success handler by the constructor above.
    /// </summary>
    public void EmptySuccess()
    {
    }
}

public class CreateItemCallback
{
    public Action<ulong> success;

    public Action<string> error;

    public CreateItemCallback(Action<ulong> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class ItemInstallInfoCallback
{
    public Action<ulong> success;

    public Action<string> error;

    public ItemInstallInfoCallback(Action<ulong> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class PublishContentCallback
{
    public Action<ulong> success;

    public Action<string> error;

    public PublishContentCallback(Action<ulong> onSuccess, Action<string> onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}

public class UpdateItemCallback
{
    public Action success;

    public Action error;

    /// <summary>
    /// Leaves both success and error null until a caller assigns them.
    /// </summary>
    public UpdateItemCallback()
    {
    }

    public UpdateItemCallback(Action onSuccess, Action onError)
    {
        this.success = onSuccess;
        this.error = onError;
    }
}
