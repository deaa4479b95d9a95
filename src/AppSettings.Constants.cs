/*
 * Declares the base type of AppSettings, a FullInspector scriptable object serialized with
 * FullSerializer, plus a config folder path and a version-format pattern.
 */
using FullInspector;
using MTK.Services.CrossPromotion;
using MTK.FileStorage;
using UnityEngine;

public partial class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
    private const string appConfigFolderPath = "Assets/AppConfig/";
    /// <summary>
    /// Matches a string made only of digits and dots: "1.2.3" matches, while "1.2a" and the empty
    /// string do not.
    /// </summary>
    private const string bundleVersionPattern = @"^([\d\.]+)$";
}
