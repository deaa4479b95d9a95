using UnityEngine;
using FullInspector;

/// <summary>
/// Базовый класс для объектов зависящих от языка интерфейса
/// </summary>
public class BaseLangSwitcherFI : BaseBehavior<FullInspector.FullSerializerSerializer>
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

  protected override void Awake()
  {
    // The FullInspector base Awake runs first, so serialized values are restored before subclass
    // initialisation reads them.
    base.Awake();
    DoInitAwake();
    // Same order as BaseLangSwitcher: initialise, apply the current language, then subscribe to
    // changes.
    OnChangeLangUI(GlobalSingletonBehaviour<AppState>.instance.currentLang);
    Messenger.AddListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
  }


  void OnDestroy()
  {
    if (Messenger.eventTable.ContainsKey("CyreDorUIViewEvent.LangUI"))
      Messenger.RemoveListener<CyreDorUILang>("CyreDorUIViewEvent.LangUI", OnChangeLangUI);
  }
}
