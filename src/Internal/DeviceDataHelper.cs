/*
 * Holds the device id and application identifier, which only this assembly can set, and joins them
 * into AppDeviceID.
 */
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using UnityEngine;

namespace H.Internal
{
    public static class DeviceDataHelper
    {
        public static string ApplicationIdentifier
        {
            get { return applicationIdentifier; }
            internal set { applicationIdentifier = value; }
        }

        public static string DeviceID
        {
            get { return deviceID; }
            internal set { deviceID = value; }
        }

        public static string AppDeviceID
        {
            get
            {
                // The values are joined with no separator: "D" and "A" give "DA". Both start
                // empty, so the result stays empty until they are set.
                return string.Format("{0}{1}",DeviceID,ApplicationIdentifier);
            }
        }
        
        private static string applicationIdentifier = string.Empty;
        private static string deviceID = string.Empty;
    }
}
