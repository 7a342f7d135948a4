using System;

namespace AudienceNetwork
{
    /// Test device ID and URL Prefix configurations
    internal interface IAdSettingsBridge
    {
        /// Appends a Test Device ID
        void addTestDevice(String deviceID);
        /// <summary>
        /// Sets the prefix used for ad request URLs.
        /// </summary>
        void setUrlPrefix(String urlPrefix);
    }
}
