using UnityEngine;
using FullInspector;

/// <summary>
/// Базовый класс для объектов зависящих от языка интерфейса
/// </summary>
public class BaseLangSwitcher : MonoBehaviour
{


  /// <summary>
  /// Callback DefLang, OnChangeLang
  /// Этот метод не переопределён - тут Message
  /// </summary>
  protected virtual void OnChangeLangUI(CyreDorUILang newLang)
  {
    
  }

  protected virtual void DoInitAwake()
  {
  }

  void Awake()
  {
    // Subclasses initialise first, so the initial language callback already finds their state in
    // place.
    DoInitAwake();
    // The current language is applied immediately, and later changes arrive through the Messenger
    // event.
    OnChangeLangUI(GlobalSingletonBehaviour<AppState>.instance.currentLang);
    Messenger.AddListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
  }


  void OnDestroy()
  {
    // The listener is removed only if the event key still exists, which avoids errors when the
    // Messenger table was cleared before this object.
    if (Messenger.eventTable.ContainsKey("CyreDorUIViewEvent.LangUI"))
      Messenger.RemoveListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
  }
}
