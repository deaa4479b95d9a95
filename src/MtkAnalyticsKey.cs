/*
 * An analytics key whose module slot is always "mtk". Callers supply only topic and action.
 */
using UnityEngine;

public class MtkAnalyticsKey : AnalyticsKey
{
    public MtkAnalyticsKey(string topic, string action) : base("mtk", topic, action) 
    {
    }
}
