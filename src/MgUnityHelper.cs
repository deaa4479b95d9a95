using UnityEngine;

public static class MgUnityHelper
{
    /// <summary>
    /// The running platform; any other player or editor counts as unityeditor.
    /// </summary>
    public static CyreDorPlatform platform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return CyreDorPlatform.android;
                case RuntimePlatform.IPhonePlayer:
                    return CyreDorPlatform.ios;
                default:
                    return CyreDorPlatform.unityeditor;
            }
        }
    }

    /// <summary>
    /// Loads Resources/subPath + assetName; ext names the file's extension, which Resources resolves
    /// by itself.
    /// </summary>
    public static T CreateFromResources<T>(string subPath, string assetName, string ext) where T : Object
    {
        return Resources.Load<T>(subPath + assetName);
    }
}
