/*
 * Tests the HTTP services against an in-process GameServer whose Received, Profiles, Matches and
 * Results collections and MinimumVersion are static, so they carry from one test to the next.
 * Start clears those collections, writes a player with an online profile, can register that
 * profile on the server, and caches one friend. Sent reads fields back from the last request to a
 * path. Build makes a component from a SceneBuilder prefab, and Match, Request and Row build match
 * requests and a loaded request row for the friends screen. The tests cover feedback, device
 * registration, friend matches and history, and error handling: retry views, HTTP 500, missing
 * dungeons and an outdated version.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// The profile used by most tests; its platform 1 shows up as "1" in the bodies the tests
        /// check.
        /// </summary>
        const string Me = "{\"deviceId\":\"me\",\"secretKey\":\"key\",\"platform\":1,\"playerName\":\"Me\",\"iconName\":\"icon1\",\"platformId\":\"7\",\"savedOnline\":true}";

        // A player with an online profile (known to the server or not), and Bob in the friend list.
        static void Start(string scene = "CreditsScene", bool known = true, string team = null)
        {
            // Cleared first because these server collections are static and would still hold the
            // last test's data.
            GameServer.Received.Clear(); GameServer.Profiles.Clear(); GameServer.Matches.Clear(); GameServer.Results.Clear();
            TestGame.Start(scene, dir => {
                File.WriteAllText(Path.Combine(dir, "player.json"), "{\"gold\":50,\"onlineProfile\":" + Me + "}");
                if (team != null) File.WriteAllText(Path.Combine(dir, "team.json"), team);
            });
            // With known false the server has no profile for this device, which leads to the
            // not-found case tested below.
            if (known) GameServer.Profiles["me"] = JsonMapper.ToObject(Me);
            OnlineModel.Instance.SaveFriendListInCache(new FriendListObjects { friendList = new List<Friend> {
                new Friend { deviceId = "bob", platform = Platform.STEAM, playerName = "Bob", iconName = "icon2" } } });
        }

        // The named fields of the last body the server got on that page.
        static string Sent(string path, params string[] keys)
        {
            JsonData body = JsonMapper.ToObject(GameServer.Received.Last(r => r.path == path).body);
            // Fields whose value is null are written as "null", so missing credentials read "null
            // null".
            return string.Join(" ", keys.Select(k => body[k] == null ? "null" : body[k].ToString()));
        }
        /// <summary>
        /// Instantiates a prefab that SceneBuilder builds with the component named after T, then
        /// returns that component from the copy.
        /// </summary>
        internal static T Build<T>() where T : Component { return ((GameObject)Object.Instantiate(SceneBuilder.BuildPrefab(typeof(T).Name, new[] { typeof(T).Name }))).GetComponent<T>(); }
        static JsonData Match(string id1, string id2, int accepted)
        {
            // Every match gets id 5; accepted is 0 or 1, and deviceId1 is the player who created
            // the match.
            return JsonMapper.ToObject("{\"matchId\":5,\"deviceId1\":\"" + id1 + "\",\"deviceId2\":\"" + id2 + "\",\"gameMode\":0,\"accepted\":" + accepted + "}");
        }
        /// <summary>
        /// Round-trips through JSON text to get a typed request from the same data.
        /// </summary>
        static FriendMatchRequest Request(string id1, string id2, int accepted) { return JsonMapper.ToObject<FriendMatchRequest>(Match(id1, id2, accepted).ToJson()); }
        static FriendMatchRequestPrefab Row(FriendsMain friends, string id1, string id2, int accepted)
        {
            var row = Build<FriendMatchRequestPrefab>();
            row.Load(friends, Request(id1, id2, accepted));
            return row;
        }

        [Fact]
        public void FeedbackOfAFailedLoadCarriesTheReportAndTheCredentials()
        {
            // A malformed team file makes the local load fail, which sends an automatic feedback
            // report.
            Start("SplashScene", team: "{bad");
            TestGame.Run("wait 1");
            Assert.Equal("me key 1 0 automatic_feedback", Sent("/feedback", "deviceId", "secretKey", "platform", "smiley", "mail"));
            // The header carries the player name, the screen size and the language before the load
            // error text.
            Assert.Matches(@"^<b>.* : Local Player\(\d+\) - no screenshot - .*\(1920x1080\) English</b><br />Impossible to load local save : ", Sent("/feedback", "text"));
        }

        [Fact]
        public void FeedbackWithoutOnlineProfileSendsEmptyCredentials()
        {
            GameServer.Received.Clear();
            // No online profile is written, so the report has no credentials.
            TestGame.Start("SplashScene", dir => File.WriteAllText(Path.Combine(dir, "player.json"), "{bad"));
            TestGame.Run("wait 1");
            Assert.Equal("null null", Sent("/feedback", "deviceId", "secretKey"));
            Assert.Contains("Impossible to load local save", Sent("/feedback", "text"));
        }

        [Fact]
        public void DeviceRegistrationSendsTheIdAndTheClientInformations()
        {
            Start();
            new APIDeviceService(null, null, "device-42").Start();
            TestGame.Run("wait 0.2");
            Assert.Equal("device-42 1 English", Sent("/api/device", "id", "platform", "language"));
        }

        [Fact]
        public void PlayingAnInvitationAcceptsTheMatchOnTheServer()
        {
            Start();
            // The friend created the match and it is not yet accepted, so it is the player's turn
            // and the row can be played.
            GameServer.Matches.Add(Match("bob", "me", 0));
            Row(Build<FriendsMain>(), "bob", "me", 0);
            TestGame.Run("call FriendMatchRequestPrefab.PlayTurn", "wait 0.2");
            Assert.Equal("me key 1 bob 1", Sent("/friends/match_accept", "deviceId", "secretKey", "platform", "friendId", "friendPlatform"));
            // Playing marks the server's match as accepted and stores it, with id 5, as the
            // current dungeon match.
            Assert.Equal(1, (int)GameServer.Matches[0]["accepted"]);
            Assert.Equal(5, DungeonModel.Instance.match.matchId);
        }

        [Fact]
        public void HistoryShowsEachFinishedMatchOfThePlayer()
        {
            Start();
            // Each entry reads "creator opponent winner"; an empty winner means a draw, and the
            // last entry does not involve the player, so it gives no row and three rows remain.
            foreach (string ids in new[] { "bob me me", "bob me bob", "me bob ", "bob eve bob" })
            {
                string[] id = ids.Split(' ');
                GameServer.Results.Add(JsonMapper.ToObject("{\"matchId\":1,\"deviceId1\":\"" + id[0] + "\",\"deviceId2\":\"" + id[1] + "\",\"gameMode\":0,\"winner\":\"" + id[2] + "\"}"));
            }
            Build<FriendsMain>();
            TestGame.Run("wait 0.2");
            Assert.Equal("me", Sent("/friends/match_history", "deviceId"));
            // Only active history rows are counted.
            var rows = EngineLoop.AllGameObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<FriendMatchHistoryPrefab>()).Where(r => r != null).ToList();
            Assert.Equal(new[] { "Victory", "Defeat", "Draw" }, rows.Select(r => r.victoryOrLose.text));
            Assert.Equal(new[] { Color.green, ColorsUtil.redColor, ColorsUtil.darkOrangeText }, rows.Select(r => r.victoryOrLose.color));
            Assert.All(rows, r => Assert.Equal("against Bob", r.ennemy.text));
            // The icon comes from the iconName in the cached friend list.
            Assert.Equal("sprites/icons/icon2", rows[0].iconPlayer.sprite.path);
        }

        [Fact]
        public void HistoryHidesAMatchAgainstAnExFriendAndShowsTheNextOnes()
        {
            Start();
            // The first result is against a device that is not in the friend list; it is hidden
            // and the next one still shows.
            foreach (string ids in new[] { "zed me me", "bob me bob" })
            {
                string[] id = ids.Split(' ');
                GameServer.Results.Add(JsonMapper.ToObject("{\"matchId\":1,\"deviceId1\":\"" + id[0] + "\",\"deviceId2\":\"" + id[1] + "\",\"gameMode\":0,\"winner\":\"" + id[2] + "\"}"));
            }
            Build<FriendsMain>();
            TestGame.Run("wait 0.2");
            var rows = EngineLoop.AllGameObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<FriendMatchHistoryPrefab>()).Where(r => r != null).ToList();
            Assert.Equal(new[] { "Defeat against Bob" }, rows.Select(r => r.victoryOrLose.text + " " + r.ennemy.text));
        }

        [Fact]
        public void PendingMatchShowsWhoseTurnItIsAndRefuseReachesTheFriendsScreen()
        {
            Start();
            FriendsMain friends = Build<FriendsMain>();
            // The three rows cover: the friend created the match and it is not accepted (player's
            // turn), the player created it and it is not accepted (friend's turn), and the player
            // created it and it is accepted (player's turn again).
            FriendMatchRequestPrefab mine = Row(friends, "bob", "me", 0), his = Row(friends, "me", "bob", 0), back = Row(friends, "me", "bob", 1);
            Assert.Equal("Your turn against Bob", mine.stateValue.text + " " + mine.EnnemyLabel.text);
            Assert.True(mine.fightButton.gameObject.activeSelf && mine.refuseButton.gameObject.activeSelf && !mine.waitingButton.gameObject.activeSelf);
            Assert.Equal("His turn", his.stateValue.text);
            Assert.True(!his.fightButton.gameObject.activeSelf && !his.refuseButton.gameObject.activeSelf && his.waitingButton.gameObject.activeSelf);
            Assert.Equal("Your turn", back.stateValue.text);
            Assert.False(FriendMatchUtils.IsYourTurnToPlay(Request("me", "bob", 0)) || FriendMatchUtils.IsYourTurnToPlay(Request("bob", "me", 1)));
            // A row for a device that is not a friend is deactivated.
            Assert.False(Row(friends, "eve", "me", 0).gameObject.activeSelf);
            mine.RefuseMatch();
            Assert.Contains("refuse match of bob (STEAM)", TestGame.Printed);
        }

        [Fact]
        public void PadConfirmOnARowWaitingForTheFriendLaunchesNothing()
        {
            Start();
            // A selected row that is waiting for the friend must not send an accept when confirmed
            // with Return.
            Row(Build<FriendsMain>(), "me", "bob", 0).isSelected = true;
            TestGame.Run("key Return", "wait 0.2");
            Assert.DoesNotContain(GameServer.Received, r => r.path == "/friends/match_accept");
        }

        // the error action, the retry view and the coroutine host, on an error body then on success
        [Fact]
        public void ErrorBodyRunsTheErrorActionAndShowsRetry()
        {
            Start();
            GameObject content = new GameObject("content"), loader = new GameObject("loader"), retry = new GameObject("retry");
            int done = 0, errors = 0;
            // The container manager switches between content, loading and retry objects as the
            // request runs.
            var service = new MatchAcceptService(() => done++, () => errors++, "bob", Platform.STEAM) { containersManager = new AsyncContainerManager(content, loader, retry) };
            service.Start();
            // The loading view is shown as soon as the request starts, before any reply.
            Assert.True(loader.activeSelf);
            TestGame.Run("wait 0.2");
            // With no match on the server the reply carries ERROR_NO_MATCH_FOUND, so only the
            // error action runs.
            Assert.Equal((0, 1, "ERROR_NO_MATCH_FOUND"), (done, errors, service.serverError.errorMessage));
            Assert.True(retry.activeSelf && !loader.activeSelf && !content.activeSelf);
            // No coroutine host object is left behind once the request has finished.
            Assert.Null(Object.FindObjectOfType<RenviRio.CoroutineManager>());

            // Adding the match lets the same service succeed on a second Start, which calls the
            // done action and shows the content again.
            GameServer.Matches.Add(Match("bob", "me", 0));
            service.Start();
            TestGame.Run("wait 0.2");
            Assert.Equal((1, 1), (done, errors));
            Assert.True(content.activeSelf && !loader.activeSelf && !retry.activeSelf);
            Assert.Null(Object.FindObjectOfType<RenviRio.CoroutineManager>());
        }

        [Fact]
        public void Http500WithoutAnErrorBodyRunsTheErrorAction()
        {
            Start();
            // Binding to port 0 picks a free port; the probe is stopped so the HttpListener can
            // take that port.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add(url + "/");
            server.Start();
            // Serves a single request with status 500 and an empty body.
            server.BeginGetContext(r => { var c = server.EndGetContext(r); c.Response.StatusCode = 500; c.Response.Close(); }, null);
            // Sends the services' requests to the local listener for this test.
            AbstractService.switchUrlTo(url);
            int done = 0, errors = 0;
            var service = new APIDeviceService(() => done++, () => errors++, "device-42");
            service.Start();
            TestGame.Run("wait 0.2");
            server.Close();
            // With no error body the error action still runs, and the status code is kept as a
            // long.
            Assert.Equal((0, 1, 500L), (done, errors, service.statusCode));
        }

        [Fact]
        public void NoDungeonFoundLoadsTheProfileSceneOutsideTheMenu()
        {
            int errors = 0;
            Start("CreditsScene", known: false);
            // Run from the credits scene, the not-found reply loads ProfileScene and does not call
            // the error action.
            new FriendMatchHistoryService(null, () => errors++).Start();
            TestGame.Run("wait 0.2");
            Assert.Equal(("ProfileScene", 0), (SceneManager.GetActiveScene().name, errors));

            // errors still holds 0 from the first half; in the menu the scene stays, the error
            // action runs and errors becomes 1.
            Start("MenuScene", known: false);
            var service = new FriendMatchHistoryService(null, () => errors++);
            service.Start();
            TestGame.Run("wait 0.2");
            Assert.Equal(("MenuScene", 1), (SceneManager.GetActiveScene().name, errors));
            Assert.Equal("404: ERROR_NO_DUNGEON_FOUND", service.serverError.ToString());
        }

        [Fact]
        public void OutdatedClientGetsABlockingInfoWindow()
        {
            int errors = 0;
            Start();
            // A minimum version above the client's blocks it; the finally block sets the static
            // value back so later tests are not affected.
            GameServer.MinimumVersion = "2.1";
            try
            {
                new APIDeviceService(null, () => errors++, "device-42").Start();
                TestGame.Run("wait 0.2", "key Return", "wait 0.2");
            }
            finally { GameServer.MinimumVersion = "2.0"; }
            // The update message appears in an info window under the Canvas, and the error action
            // is never called.
            InfoContainer info = TestGame.Find<InfoContainer>();
            Assert.Equal("Canvas", info.transform.parent.name);
            Assert.Equal("A new version is available, please update the game", info.infoText.text);
            Assert.Equal(0, errors);
        }
    }
}
