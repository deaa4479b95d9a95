/*
 * Holds the Get Full Version and in-app purchase settings in the nested IAPSettings block of the
 * partial AppSettings class. GFVController reads three of them from here when it opens and closes
 * the view: the view mode, the per-language prefab paths and the close delay.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Analytics;
using FullInspector;

public partial class AppSettings
{
  #region IAP Settings
  public partial class IAPSettings
  {
    [InspectorOrder(13.31), InspectorHeader("Settings uri for GetFullVersion protopype")]
    [InspectorMargin(8)]
    public CyreDorUIViewMode getFullVersionViewMode = CyreDorUIViewMode.BuyFullVersionView;

    /// <summary>
    /// Resources paths of the view prefab for each interface language. GFVController looks up the
    /// current language and passes the configured default language as the second key, so a language
    /// missing here depends on that default having an entry.
    /// </summary>
    [InspectorOrder(13.32)]
    [InspectorShowIf("isGetFullVersionUIView")]

    public Dictionary<CyreDorUILang, string> getFullVersionUriPrefabs = new Dictionary<CyreDorUILang, string>(MgUnityExtension.DefDictComp) {
              { CyreDorUILang.en, "UI/GetFullVersion_EN" },
              { CyreDorUILang.zh, "UI/GetFullVersion_CN" },
              { CyreDorUILang.zh_tw, "UI/GetFullVersion_TW" },
              { CyreDorUILang.ru, "UI/GetFullVersion_RU" }
    };


    [InspectorMargin(8)]
    [InspectorOrder(20)]
    [InspectorTooltip("sec. пауза между вызовом GfvAfterCloseUIView и RealaseUIView")]
    public float timeWaitBeforeClose = 0.2f;

    #region Settings Mage.IAP  
    [InspectorMargin(8)]
    [InspectorOrder(23)]
    public float iapPriceMultiplayer = 3.0f;

    [InspectorOrder(24)]
    [InspectorTooltip("IAP/In-App Storage: Message <from> - <subject> nameId")]
    public string inAppStorageMessageSubjectNameId = "in-app-msg";
    #endregion


    #region DownloalContent via VOD assets
    [InspectorOrder(25), InspectorName("Storage.Debug.MemoryOutMultipler")]
    [InspectorTooltip("Умножитель для проверки размера свободной памяти")]
    public float storageDebugMemoryOutMultipler = 1.2f;
    #endregion
  }
  #endregion
}
