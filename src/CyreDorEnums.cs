/*
 * Declares serializable enums for actions, aspect ratios, brands, countries, platforms, stores,
 * languages, and view events and modes. Most members carry explicit numbers, so a stored value
 * does not depend on declaration order.
 */
using System;

[Serializable]
public enum FVTAction
{
    None = 0,
    CreateUIView = 1,
    CloseUIView = 2,
    OpenApp = 3,
}

[Serializable]
public enum IAPAction
{
    None = 0,
    Close = 1,
    Restore = 2,
    Purchase = 3,
    PurchaseFull = 4,
    PurchasePick = 6,
}

[Serializable]
public enum CyreDorAspectRatio
{
    AspectOthers = -2,
    Aspect5by4 = -1,
    Aspect4by3 = 0,
    Aspect3by2 = 1,
    Aspect16by10 = 2,
    Aspect16by9 = 3,
}

[Serializable]
public enum CyreDorBrand
{
    MAGE = 1,
    BELDERO = 2,
    TALNETOR = 3,
    PUBLISHER = 6,
}

[Serializable]
public enum CyreDorCountryCode
{
    UN = 0,
    AU = 36,
    AT = 40,
    BR = 76,
    BE = 56,
    BY = 112,
    CA = 124,
    CN = 156,
    TW = 158,
    FR = 250,
    DE = 276,
    HK = 344,
    IL = 376,
    IN = 356,
    ID = 360,
    IT = 380,
    JP = 392,
    KZ = 398,
    KR = 410,
    MY = 458,
    MX = 484,
    PT = 620,
    RU = 643,
    SG = 702,
    ES = 724,
    CH = 756,
    TH = 764,
    TR = 792,
    UA = 804,
    US = 840,
    GB = 826,
    UZ = 860,
}

[Serializable]
public enum CyreDorPlatform
{
    unityeditor = 0,
    ios = 8,
    android = 11,
    wsa = 18,
    tvos = 31,
}

[Serializable]
public enum CyreDorReferalsSource
{
    PUSH = 0,
    CROSS = 1,
    OTHER = 5,
}

[Serializable]
public enum CyreDorStore
{
    std = 1,
    apple = 2,
    google = 3,
    amazon = 5,
    appletv = 4,
}

[Serializable]
public enum CyreDorType
{
    freemium = 0,
    paid = 1,
    free = 2,
    paywall = 4,
}

[Serializable]
public enum CyreDorUILang
{
    none = 0,
    en = 1,
    ru = 2,
    ja = 3,
    fr = 4,
    es = 5,
    it = 6,
    pt = 7,
    de = 8,
    zh = 9,
    ko = 10,
    tr = 11,
    uk = 12,
    hi = 13,
    id = 14,
    ms = 15,
    /// <summary>
    /// A regional variant takes its base language value times 100 plus a suffix: en is 1, so enGB
    /// is 101 and enAU is 102; ms is 15, so msMY is 1501.
    /// </summary>
    enGB = 101,
    enAU = 102,
    esMX = 501,
    ptBR = 701,
    deAT = 801,
    zh_tw = 901,
    msMY = 1501,
}

[Serializable]
public enum CyreDorUIViewEvent
{
    /// <summary>
    /// Values follow each event's number, not its position: BeforeCreateUIView is 5 even though it
    /// is listed before CreateUIView at 2.
    /// </summary>
    None = 0,
    LangUI = 1,
    BeforeCreateUIView = 5,
    CancelCreateUIView = 6,
    CreateUIView = 2,
    ShowUIView = 3,
    CloseUIView = 4,
    AfterCloseUIView = 7,
}

[Serializable]
[Flags]
public enum CyreDorUIViewMode
{
    /// <summary>
    /// Each view is one bit, so modes combine: InfoView | HelpView is 1 + 2 = 3, and None (0) means
    /// no view.
    /// </summary>
    None = 0,
    InfoView = 1 << 0,
    HelpView = 1 << 1,
    SettingsView = 1 << 2,
    CrossPromotionView = 1 << 3,
    ParentalGateView = 1 << 4,
    BuyFullVersionView = 1 << 5,
    FadingView = 1 << 6,
    ReviewView = 1 << 7,
    InfoWithInAppView = 1 << 8,
    InAppView = 1 << 9,
    InAppActionView = 1 << 10,
    SceneObjectView = 1 << 11,
    PlayMakerView = 1 << 12,
    DummyView = 1 << 13,
    AppLinksView = 1 << 14,
}

[Serializable]
public enum CyreDorVideoAdsResult
{
    /// <summary>
    /// reject sits below failed at -1, and finished is highest at 2.
    /// </summary>
    reject = -1,
    failed = 0,
    skipped = 1,
    finished = 2,
}
