/// <summary>
/// Declares void callback delegates taking zero to four generic arguments, plus handlers for a
/// metrica config update and a language change.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, W>(T arg1, U arg2, V arg3, W arg4);

public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

public delegate void LanguageChangedEventHandler(LanguageChangedEventArgs args);
