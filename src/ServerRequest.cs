using UnityEngine;

namespace SydatiaNewsEngine
{
    /// <summary>
    /// Base of the requests that describe the client: platform, version, language and device.
    /// </summary>
    public class ServerRequest
    {
        public Platform platform;
        public string version;
        public string language;
        public string os;
        public string model;

        public void fillWithInformations()
        {
            this.platform = DevUtils.getCurrentPlatform();
            this.version = "" + DevUtils.currentVersionNumber;
            this.language = Application.systemLanguage.ToString();
            this.os = SystemInfo.operatingSystem;
            this.model = SystemInfo.deviceModel;
        }
    }
}
