// Stand-in for the PlayFab Unity SDK (PlayFabClientAPI, PlayFabSettings, PlayFabError): a local title whose accounts live in files under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public enum PlayFabErrorCode { Success = 0, InvalidParams = 1000, AccountNotFound = 1001, NotAuthenticated = 1074 }

    public class PlayFabError
    {
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public string GenerateErrorReport()
        {
            return "PlayFab error " + (int)Error + " (" + Error + ", HTTP " + HttpCode + " " + HttpStatus + "): " + ErrorMessage;
        }
    }

    /// <summary>
    /// Answers through the callbacks on a later frame, as the web calls do. Each custom id has one account
    /// (PlayFabId derived from it) holding its user data and statistics; the signed-in account is the last login.
    /// </summary>
    public static class PlayFabClientAPI
    {
        class Account
        {
            public string CustomId;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        static string signedIn;

        static string PathOf(string playFabId)
        {
            string dir = Path.Combine(Application.persistentDataPath, "playfab");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, playFabId + ".json");
        }
        static Account Read(string playFabId)
        {
            string file = PathOf(playFabId);
            return File.Exists(file) ? JsonMapper.ToObject<Account>(File.ReadAllText(file)) : null;
        }
        static void Write(string playFabId, Account account) { File.WriteAllText(PathOf(playFabId), JsonMapper.ToJson(account)); }

        static void Answer<T>(Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            EngineLoop.Schedule(0f, () =>
            {
                T result;
                try { result = work(); }
                catch (PlayFabException e) { if (errorCallback != null) errorCallback(e.error); return; }
                if (resultCallback != null) resultCallback(result);
            });
        }
        class PlayFabException : Exception
        {
            public PlayFabError error;
            public PlayFabException(PlayFabErrorCode code, int http, string message)
            {
                error = new PlayFabError { Error = code, HttpCode = http, HttpStatus = http == 400 ? "BadRequest" : "Unauthorized", ErrorMessage = message };
            }
        }
        /// <summary>
        /// Calling without a login reaches errorCallback a frame later with NotAuthenticated in
        /// this stub, whereas the SDK throws a PlayFabException at the call itself.
        /// </summary>
        static Account SignedInAccount()
        {
            Account account = signedIn == null ? null : Read(signedIn);
            if (account == null) throw new PlayFabException(PlayFabErrorCode.NotAuthenticated, 401, "Must be logged in to call this method");
            return account;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(() =>
            {
                // request.TitleId and PlayFabSettings.TitleId are ignored in this stub; the SDK
                // throws when neither gives a title id. The PlayFabId here comes from a hash of
                // CustomId, so the same CustomId always finds the same file, where the service
                // assigns its own id.
                if (string.IsNullOrEmpty(request.CustomId)) throw new PlayFabException(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: CustomId");
                byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(request.CustomId));
                string id = BitConverter.ToString(hash, 0, 8).Replace("-", "");
                bool created = Read(id) == null;
                if (created && request.CreateAccount != true) throw new PlayFabException(PlayFabErrorCode.AccountNotFound, 400, "User not found");
                if (created) Write(id, new Account { CustomId = request.CustomId });
                signedIn = id;
                return new LoginResult { PlayFabId = id, NewlyCreated = created, SessionTicket = id + "-session" };
            }, resultCallback, errorCallback);
        }

        /// <summary>The user data of PlayFabId (default: the signed-in player); every key when Keys is null.</summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(() =>
            {
                Account account = SignedInAccount();
                if (!string.IsNullOrEmpty(request.PlayFabId) && request.PlayFabId != signedIn)
                    account = Read(request.PlayFabId) ?? throw new PlayFabException(PlayFabErrorCode.AccountNotFound, 400, "User not found");
                var result = new GetUserDataResult { Data = new Dictionary<string, UserDataRecord>() };
                foreach (var pair in account.Data)
                    if (request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(pair.Key))
                        result.Data[pair.Key] = new UserDataRecord { Value = pair.Value };
                return result;
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(() =>
            {
                Account account = SignedInAccount();
                if (request.Data != null)
                    foreach (var pair in request.Data)
                        if (pair.Value == null) account.Data.Remove(pair.Key); else account.Data[pair.Key] = pair.Value;
                if (request.KeysToRemove != null) request.KeysToRemove.ForEach(k => account.Data.Remove(k));
                Write(signedIn, account);
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Each statistic keeps the last value sent.</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(() =>
            {
                Account account = SignedInAccount();
                if (request.Statistics == null) throw new PlayFabException(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: Statistics");
                // Version is ignored and every update is accepted in this stub; the service
                // rejects a Version that does not match, and refuses client statistic updates
                // unless the title allows them.
                foreach (StatisticUpdate update in request.Statistics) account.Statistics[update.StatisticName] = update.Value;
                Write(signedIn, account);
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }
    }
}
