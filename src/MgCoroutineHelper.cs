/*
 * Coroutines that wait for seconds or frames, then call back; they run only when started with
 * StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MgCoroutineHelper
{
    public static IEnumerator WaitThenCallback(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }

    /// <summary>
    /// An int counts frames.
    /// </summary>
    public static IEnumerator WaitThenCallback(int frames, Action callback)
    {
        // With zero or fewer frames nothing is yielded and the callback runs at once.
        for (int i = 0; i < frames; i++)
            yield return null;
        callback();
    }
}
