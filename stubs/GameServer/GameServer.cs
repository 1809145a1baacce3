// Stand-in for the game's backend server: JSON over HTTP on loopback, state kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

/// <summary>
/// Start() serves on a free port of 127.0.0.1 and returns the base URL; Stop() ends it. Every request
/// is kept in Received (path, body) and printed. Profiles (by deviceId), Matches (pending friend
/// matches) and Results (finished ones) hold what the game sent; tests may read or fill them.
/// Errors are answered in the body: {"errorCode":int,"errorMessage":"..."}.
/// </summary>
public static class GameServer
{
    public class Request
    {
        public string path;
        public string body;
    }

    public static readonly List<Request> Received = new List<Request>();
    public static readonly Dictionary<string, JsonData> Profiles = new Dictionary<string, JsonData>();
    public static readonly List<JsonData> Matches = new List<JsonData>();
    public static readonly List<JsonData> Results = new List<JsonData>();
    /// <summary>Older clients (the request's version header) are answered ERROR_CLIENT_OUTDATED.</summary>
    public static string MinimumVersion = "2.0";

    private static readonly object sync = new object();
    private static HttpListener listener;
    private static string url;

    public static string Start()
    {
        lock (sync)
        {
            if (listener != null)
            {
                return url;
            }
            Received.Clear();
            Profiles.Clear();
            Matches.Clear();
            Results.Clear();
            while (listener == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener candidate = new HttpListener();
                candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    candidate.Start();
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                listener = candidate;
                url = "http://127.0.0.1:" + port;
            }
            HttpListener serving = listener;
            new Thread(() => Serve(serving)) { IsBackground = true }.Start();
            Console.WriteLine("[GameServer] listening on " + url);
            return url;
        }
    }

    public static void Stop()
    {
        lock (sync)
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }
    }

    private static void Serve(HttpListener serving)
    {
        while (serving.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = serving.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            int status = 500;
            string answer;
            try
            {
                answer = Handle(context.Request.Url.AbsolutePath, body, out status, context.Request.Headers["version"]);
            }
            catch (Exception e)
            {
                answer = Error(500, e.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public static string Handle(string path, string body, out int status, string version = null)
    {
        lock (sync)
        {
            Console.WriteLine("[GameServer] " + path + " " + body);
            Received.Add(new Request { path = path, body = body });
            status = 200;
            JsonData request;
            try
            {
                request = string.IsNullOrEmpty(body) ? new JsonData() : JsonMapper.ToObject(body);
            }
            catch (JsonException)
            {
                return Error(400, "ERROR_BAD_REQUEST");
            }
            string me = Get(request, "deviceId");
            if (version != null && new Version(version) < new Version(MinimumVersion))
            {
                return Error(426, "ERROR_CLIENT_OUTDATED");
            }
            // the friend matches belong to a player whose profile (dungeon) was saved
            if (path.StartsWith("/friends/match_") && !Profiles.ContainsKey(me))
            {
                return Error(404, "ERROR_NO_DUNGEON_FOUND");
            }
            switch (path)
            {
                case "/feedback":
                case "/api/device":
                    return Ok();
                case "/dungeon/save":
                    foreach (JsonData profile in Profiles.Values)
                    {
                        if (Get(profile, "deviceId") != me && Get(profile, "playerName") == Get(request, "playerName"))
                        {
                            return Error(409, "ERROR_PLAYER_NAME_ALREADY_EXISTS");
                        }
                    }
                    Profiles[me] = request;
                    return Ok();
                case "/friends/list":
                    JsonData friends = Array();
                    List<string> platformIds = new List<string>();
                    if (request.IsObject && request.ContainsKey("platformIdList") && request["platformIdList"] != null)
                    {
                        foreach (JsonData id in request["platformIdList"])
                        {
                            platformIds.Add(id.ToString());
                        }
                    }
                    foreach (JsonData profile in Profiles.Values)
                    {
                        if (platformIds.Contains(Get(profile, "platformId")))
                        {
                            JsonData friend = new JsonData();
                            foreach (string key in new[] { "deviceId", "platform", "platformId", "playerName", "iconName" })
                            {
                                friend[key] = profile.ContainsKey(key) ? profile[key] : null;
                            }
                            friends.Add(friend);
                        }
                    }
                    JsonData friendList = new JsonData();
                    friendList["friendList"] = friends;
                    return friendList.ToJson();
                case "/friends/match_accept":
                    foreach (JsonData match in Matches)
                    {
                        if (Get(match, "deviceId1") == Get(request, "friendId") && Get(match, "deviceId2") == me && Get(match, "accepted") == "0")
                        {
                            match["accepted"] = 1;
                            return Ok();
                        }
                    }
                    return Error(404, "ERROR_NO_MATCH_FOUND");
                case "/friends/match_result":
                    // result is a MatchResultEnum number: 0 WIN, 1 LOSE, else a draw.
                    string friendId = Get(request, "friendId");
                    string result = Get(request, "result");
                    JsonData finished = new JsonData();
                    finished["matchId"] = request.ContainsKey("matchId") ? (int)request["matchId"] : 0;
                    finished["deviceId1"] = me;
                    finished["deviceId2"] = friendId;
                    finished["gameMode"] = request.ContainsKey("gameMode") ? (int)request["gameMode"] : 0;
                    finished["winner"] = result == "0" ? me : result == "1" ? friendId : string.Empty;
                    Matches.RemoveAll(match => Get(match, "matchId") == Get(finished, "matchId"));
                    Results.Add(finished);
                    return Ok();
                case "/friends/match_history":
                    JsonData history = Array();
                    foreach (JsonData finishedMatch in Results)
                    {
                        if (Get(finishedMatch, "deviceId1") == me || Get(finishedMatch, "deviceId2") == me)
                        {
                            history.Add(finishedMatch);
                        }
                    }
                    return history.ToJson();
                default:
                    status = 404;
                    return Error(404, "ERROR_UNKNOWN_PAGE " + path);
            }
        }
    }

    private static string Get(JsonData data, string key)
    {
        return data.IsObject && data.ContainsKey(key) && data[key] != null ? data[key].ToString() : string.Empty;
    }

    private static JsonData Array()
    {
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        return array;
    }

    private static string Ok()
    {
        return "{\"result\":\"OK\"}";
    }

    private static string Error(int code, string message)
    {
        JsonData error = new JsonData();
        error["errorCode"] = code;
        error["errorMessage"] = message;
        return error.ToJson();
    }
}
