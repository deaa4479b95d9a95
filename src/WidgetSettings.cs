using System;

[Serializable]
public class WidgetSettings
{
    public bool canExecute = true;

    /// <summary>
    /// The touch passes the parental gate first.
    /// </summary>
    public bool parentalGate;
}
