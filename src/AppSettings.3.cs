using UnityEngine;
using UnityEngine.Analytics;
using FullInspector;

/// <summary>
/// Основные настроки конкретного проекта
/// </summary>
public partial class AppSettings : GlobalScriptableObject<AppSettings> {
    private const string assetName = "AppSettings";

    private static AppSettings _instance;

    public static AppSettings instance
    {
      get
      {
        try
        {
          // Cached after the first successful load; when loading throws, a clone of the resource
          // template is used instead.
          if (_instance == null)
            _instance = GlobalScriptableObject<AppSettings>.Load(assetName);

        }
        catch
        {
          _instance = TplUnityHelper.GetResourceTemplateClone<AppSettings>(assetName);
        }
        return _instance;
      }
    }


}
