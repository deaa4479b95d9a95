namespace MTK.Services.CrossPromotion
{
    public static class CrossConstants
    {
        /// <summary>
        /// Remote Settings keys that override the promo delays of AppSettings.
        /// </summary>
        public const string loadNewLangDelayRSKey = "cp_load_new_lang_delay";
        public const string unloadUnusedPromoDelayRSKey = "cp_unload_unused_promo_delay";

        public const bool defaultAnimAutoIntro = true;
        public const bool defaultAnimAutoBackground = true;
        public const float defaultAnimMinDelay = 3f;
        public const float defaultAnimMaxDelay = 6f;
    }
}
