/*
 * Receives log and saved-game events from the PS4 SavedGame plugin and reacts to them, mostly by
 * logging. Its methods are attached as handlers by
 * PlaystationPlatformServices.RefreshAndCheckStatut, so loaded data reaches the player model only
 * after that subscription. On a successful load it decodes the loaded bytes as UTF-8 JSON into a
 * CloudSave and hands it to PlayerModel. It then clears the waiting flag and runs any callback
 * queued for after loading.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;
using Sony.PS4.SavedGame;

namespace PlaystationIntegration
{
    public class PlaystationSaveDelegate
    {
        public PlaystationSaveDelegate()
        { }

        /// <summary>
        /// Writes to both the on-screen log and the Unity console, but only in debug or beta
        /// builds; in any other build the message is dropped.
        /// </summary>
        public void ShowLog(string message)
        {
            // log script messages
            if (!DevUtils.IS_DEBUG && !DevUtils.IS_BETA)
            {
                return;
            }

            OnScreenLog.Add(message);
            Debug.Log("UNITY_SAVE_LOG: " + message);
        }

        public void OnLog(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("OnLog: "+ msg.Text);
        }
        public void OnLogWarning(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("WARNING: " + msg.Text);
        }
        public void OnLogError(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("OnLogError: "+ msg.Text);
        }

        public void OnSavedGameSaved(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("Game Saved : " + msg.Text);
        }
        public void OnSavedGameDeleted(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("Game deleted!");
        }
        public void OnSavedGameLoaded(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("Game Loaded...");

            // A null buffer is treated as an error, so waitingAsyncLoad stays set and the
            // after-load callback is not run.
            byte[] data = SaveLoad.GetLoadedGame();
            if(data != null)
            {
                Debug.Log("UNITY_SAVE: Bytes : " + Encoding.UTF8.GetString(data));

                // The bytes are UTF-8 JSON in the form written by
                // PlaystationPlatformServices.SaveAll, so they map straight back to a CloudSave.
                CloudSave result = LitJson.JsonMapper.ToObject<CloudSave>(Encoding.UTF8.GetString(data));
                PlayerModel.Instance.LoadFromCloudSave(result);

                // The flag is cleared only after the save has been applied, so code waiting on it
                // sees the loaded state. The after-load callback then runs once per load event.
                PlayerModel.Instance.waitingAsyncLoad = false;
                if (PlayerModel.Instance.delegateAfterLoad != null)
                    PlayerModel.Instance.delegateAfterLoad();
            }
            else
            {
                ShowLog(" ERROR: No data");
            }
        }
        public void OnSavedGameCanceled(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("Canceled");
        }
        public void OnSaveError(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            // msg.data may carry a native 32-bit result code. It is read only when the pointer is
            // non-zero and printed in hex, e.g. a value of 255 prints as 0xFF.
            if (msg.data != IntPtr.Zero)
            {
                int ret = Marshal.ReadInt32(msg.data);
                ShowLog("save result code : 0x" + ret.ToString("X"));
            }
            ShowLog(string.Format("OnSaveError : {0}", msg.type.ToString()));
            Debug.LogError("OnSaveError: " + msg.type.ToString());

            GameObject go = GameObject.Find("Canvas");
        }

        private void RetrySave()
        {
            PlaystationPlatformServices.SaveAll();
        }

        public void OnLoadError(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            if (msg.data != IntPtr.Zero)
            {
                int ret = Marshal.ReadInt32(msg.data);
                ShowLog("load result code : 0x" + ret.ToString("X"));
            }
            ShowLog("Failed to load");
            Debug.LogError("OnSaveError: " + msg.type.ToString());
        }
        public void OnLoadNoData(Sony.PS4.SavedGame.Messages.PluginMessage msg)
        {
            ShowLog("Nothing to load");
        }
    }
}
