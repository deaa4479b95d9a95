/*
 * EventArgs subclass that nests the UserAdsType enumeration.
 */
using System;

public class UserAdsTypeEventArgs : EventArgs
{
    public enum UserAdsType
    {
    }
}
