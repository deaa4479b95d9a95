/*
 * Event arguments that add no members to EventArgs.
 */
using System;

public class LanguageChangedEventArgs : EventArgs
{
}
