/*
 * Shows the one of three language-specific objects that matches the app language. Awake applies
 * the current language and subscribes to the language-change event. Each change hides all three
 * before activating the match, so a language other than ru, en or zh leaves none visible.
 */
using UnityEngine;

public class Select_Lang_GObj : MonoBehaviour
{
    public GameObject ruGO;
    public GameObject enGO;
    public GameObject chGO;

    void Awake()
    {
        OnChangeLangUI(GlobalSingletonBehaviour<AppState>.instance.currentLang);
        Messenger.AddListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
    }


    private void OnChangeLangUI(CyreDorUILang lang)
    {
        bool langRU = (lang == CyreDorUILang.ru);
        bool langEN = (lang == CyreDorUILang.en);
        bool langZH = (lang == CyreDorUILang.zh);

        ruGO.SetActive(false);
        enGO.SetActive(false);
        chGO.SetActive(false);

        if (langRU)
            ruGO.SetActive(true);
        if (langEN)
            enGO.SetActive(true);
        if (langZH)
            chGO.SetActive(true);
    }

    void OnDestroy()
    {
        // Removal is attempted only while the event table still holds the key.
        if (Messenger.eventTable.ContainsKey("CyreDorUIViewEvent.LangUI"))
        {
            Messenger.RemoveListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
        }
    }
}
