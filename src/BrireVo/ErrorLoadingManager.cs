/*
 * Logs a failed load of the local save and sends an automatic feedback report about it. It asks
 * the platform service for the player's infos asynchronously. On success the report carries the
 * exception, its stack trace, the raw JSON re-read from the player and team saves, and the
 * player's name and platform id. On failure it sends a shorter report tagged as a cloud-save
 * error, with no player identity.
 */
using System;
using UnityEngine;

namespace BrireVo {
    public class ErrorLoadingManager
	{

        public static void SendFailedReport(Exception e, FeedbackService feedbackService)
        {
            Debug.LogError("Can't load local save : " + e.Message);
			PlatformIntegrationManager.Instance.platformService.GetPlayerInfos(new PlayerInfosCallback( 
	            delegate(PlayerInfos playerInfos) {
					string message = "Impossible to load local save : " + e.Message + " - " + e.StackTrace;
					if(PlayerModel.Instance.player == null)
					{
						message = "Impossible to load local save (player) : " + new Player().Load();
					}else if(PlayerModel.Instance.team == null)
					{
						message = "Impossible to load local save (team) : " + new Team().Load();
					}else if(PlayerModel.Instance.bench == null)
					{
						message = "Impossible to load local save (bench) : " + new Team("bench.json").Load();
					}
					// The report re-reads the player and team saves through Load so the stored
					// JSON, as it reads now, travels alongside the exception.
					FeedbackRequest feedbackRequest = new FeedbackRequest("Impossible to load local save : " + e.Message + " - " + e.StackTrace + " json player = " + new Player().Load() + " json team = " + new Team().Load(), 0, string.Empty, "automatic_feedback", playerInfos.name, playerInfos.platformId);
					feedbackService = new FeedbackService(null, null, feedbackRequest);
	                feedbackService.Start();
	            },
				delegate(string msg) {
					Debug.Log("Error : " + msg);
					FeedbackRequest feedbackRequest = new FeedbackRequest("Impossible to load cloud save : " + e.Message + " - " + e.StackTrace, 0, "STEAM_ERROR", "automatic_feedback");
					feedbackService = new FeedbackService(null, null, feedbackRequest);
	                feedbackService.Start();
	            }));
        }

    }
}
