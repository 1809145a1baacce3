// Stand-in for the Sony PS4 saved-game plugin (Sony.PS4.SavedGame): saves kept in a folder under persistentDataPath, events raised on a later frame.
using System;
using System.IO;
using UnityEngine;

namespace Sony.PS4.SavedGame
{
    public static class Messages
    {
        public enum MessageType { NotSet, Log, LogWarning, LogError, GameSaved, GameLoaded, GameDeleted, Canceled, SaveError, LoadError, LoadNoData }

        public class PluginMessage
        {
            public MessageType type;
            public string Text;
            public IntPtr data = IntPtr.Zero;
        }

        public delegate void EventHandler(PluginMessage msg);

        internal static void Raise(EventHandler handler, MessageType type, string text)
        {
            if (handler != null) handler(new PluginMessage { type = type, Text = text });
        }
    }

    public static class Main
    {
        public static event Messages.EventHandler OnLog, OnLogWarning, OnLogError;
        internal static bool initialised;

        public static void Initialise()
        {
            initialised = true;
            Messages.Raise(OnLog, Messages.MessageType.Log, "saved-game plugin initialised");
        }

        /// <summary>Whether a request may start now; a refused one is reported through the log events.</summary>
        internal static bool Accepts(bool busy)
        {
            if (!initialised) Messages.Raise(OnLogError, Messages.MessageType.LogError, "saved-game plugin not initialised");
            else if (busy) Messages.Raise(OnLogWarning, Messages.MessageType.LogWarning, "saved-game plugin busy");
            return initialised && !busy;
        }
    }

    public static class SaveLoad
    {
        public enum DialogSysmsgType { Normal, TwoButtons }

        public class SavedGameSlotParams
        {
            public int userId;
            public string titleId, dirName, title, newTitle, subTitle, detail, iconPath;
            public DialogSysmsgType noSpaceSysMsg;
        }

        public static event Messages.EventHandler OnGameSaved, OnGameLoaded, OnGameDeleted, OnCanceled, OnSaveError, OnLoadError, OnLoadNoData;
        public static bool IsBusy { get; private set; }
        static byte[] loaded;

        static string PathOf(SavedGameSlotParams slot)
        {
            return Path.Combine(Application.persistentDataPath, "ps4savedata", slot.userId.ToString(), slot.dirName, "savedata");
        }

        /// <summary>Starts writing the slot; OnGameSaved or OnSaveError follows. False when the plugin is busy or not initialised.</summary>
        public static bool SaveGame(byte[] data, SavedGameSlotParams slotParams, bool useDialogs)
        {
            // useDialogs is ignored and OnCanceled never fires here; on the console the plugin's
            // dialogs let the player cancel.
            if (!Main.Accepts(IsBusy)) return false;
            IsBusy = true;
            byte[] copy = (byte[])data.Clone();
            EngineLoop.Schedule(0f, () =>
            {
                string file = PathOf(slotParams);
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, copy);
                }
                catch (Exception e)
                {
                    IsBusy = false;
                    Messages.Raise(OnSaveError, Messages.MessageType.SaveError, e.Message);
                    return;
                }
                IsBusy = false;
                Messages.Raise(OnGameSaved, Messages.MessageType.GameSaved, slotParams.dirName);
            });
            return true;
        }

        /// <summary>Starts reading the slot; OnGameLoaded (then GetLoadedGame), OnLoadNoData or OnLoadError follows.</summary>
        public static bool LoadGame(SavedGameSlotParams slotParams, bool useDialogs)
        {
            if (!Main.Accepts(IsBusy)) return false;
            IsBusy = true;
            EngineLoop.Schedule(0f, () =>
            {
                string file = PathOf(slotParams);
                loaded = null;
                IsBusy = false;
                if (!File.Exists(file))
                {
                    Messages.Raise(OnLoadNoData, Messages.MessageType.LoadNoData, slotParams.dirName);
                    return;
                }
                try { loaded = File.ReadAllBytes(file); }
                catch (Exception e)
                {
                    Messages.Raise(OnLoadError, Messages.MessageType.LoadError, e.Message);
                    return;
                }
                Messages.Raise(OnGameLoaded, Messages.MessageType.GameLoaded, slotParams.dirName);
            });
            return true;
        }

        public static byte[] GetLoadedGame() { return loaded; }
    }
}
