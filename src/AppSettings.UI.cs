using System;
using FullInspector;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class AppSettings
{
    [Serializable]
    public partial class UISettings
    {
        /// <summary>
        /// Expected number of CyreDorUILang values; supportedLang fills missing ones and the setter
        /// rejects other counts.
        /// </summary>
        private const int langCount = 19;

        [InspectorComment(CommentType.None, "Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2")]
        [InspectorRange(-2, 300)]
        public int sleepTimeout = -1;
    }
}
