using UnityEngine;
using UnityEngine.Analytics;
using FullInspector;

/// <summary>
/// Основные настроки конкретного проекта
/// </summary>
public partial class AppSettings {


}
