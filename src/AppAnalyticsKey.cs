/*
 * An analytics key whose module slot is always "app". Callers supply only topic and action.
 */
using UnityEngine;


public class AppAnalyticsKey : AnalyticsKey
{
    public AppAnalyticsKey(string topic, string action) : base("app", topic, action) 
    {
    }
}
