using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches a package of uris, one after another, on an object of its own that it removes when done.
/// </summary>
public abstract class DLCLoader : MonoBehaviour
{
    // Set by DoAfterLoadingItem when the item must be fetched again.
    protected bool _isRetryLoad;
    // Set when the package cannot be completed (an item still failing after its last retry); the
    // remaining items are skipped.
    protected bool _isBreakPackRequest;

    protected static void RunLoader<T>(Dictionary<string, string> uris, float startDelay, int retryCount,
                                       float retryDelay, float itemDelay, float removeDelay) where T : DLCLoader
    {
        var loader = new GameObject(typeof(T).Name).AddComponent<T>();
        DontDestroyOnLoad(loader.gameObject);
        loader.StartCoroutine(loader.Load(uris, startDelay, retryCount, retryDelay, itemDelay, removeDelay));
    }

    IEnumerator Load(Dictionary<string, string> uris, float startDelay, int retryCount,
                     float retryDelay, float itemDelay, float removeDelay)
    {
        yield return new WaitForSeconds(startDelay);
        foreach (var item in uris)
        {
            for (int retry = 0; ; retry++)
            {
                _isRetryLoad = false;
                var www = new WWW(item.Value);
                yield return www;
                DoAfterLoadingItem(item.Key, www);
                if (!_isRetryLoad || _isBreakPackRequest)
                    break;
                if (retry == retryCount)
                {
                    _isBreakPackRequest = true;
                    break;
                }
                yield return new WaitForSeconds(retryDelay);
            }
            if (_isBreakPackRequest)
                break;
            yield return new WaitForSeconds(itemDelay);
        }
        DoAfterLoadingPackage();
        Destroy(gameObject, removeDelay);
    }

    protected abstract void DoAfterLoadingItem(string key, WWW www);

    protected abstract void DoAfterLoadingPackage();
}
