/*
 * Holds scene indices: the logo scene is fixed at 0, the main scene defaults to 1, and the banner
 * scene defaults to -1.
 */
using FullInspector;
using MTK;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class AppSettings
{
    [Serializable]
    public class SceneSettings
    {
        [InspectorHidePrimary]
        [SerializeField]
        int _mainIndex = 1;

        [InspectorHidePrimary]
        [SerializeField]
        int _bannerIndex = -1;

        [ShowInInspector]
        public int logoIndex
        {
            // A constant; it is not serialized and cannot be changed.
            get { return 0; }
        }

        [ShowInInspector]
        public int mainIndex { get { return _mainIndex; } set { _mainIndex = value; } }

        [InspectorMargin(16)]
        [InspectorHeader("It is index for scene with banner to Push-Cross Service")]
        [ShowInInspector]
        public int bannerIndex { get { return _bannerIndex; } private set { } }
    }
}
