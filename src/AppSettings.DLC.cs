/*
 * Exposes DLC settings whose only member is a fixed content URI suffix, which is read-only and
 * shown in the inspector.
 */
using System;
using FullInspector;
using UnityEngine;

public partial class AppSettings
{
    #region Downloadable Content (DLC)

    [Serializable]
    public class DLCSettings
    {
        [ShowInInspector]
        [InspectorOrder(2)]
        public string suffixContentUri
        {
            get
            {
                return "http://content.example/app";
            }
        }
    }

    #endregion
}
