/*
 * Shows a touch effect that follows the finger. While any touch is down, Update creates the effect
 * once and then moves it, and when touches end it schedules the effect's removal. Awake keeps the
 * parent root alive across scene loads as a single instance. The object needs a Camera component,
 * which CreateTouchGO aligns with the main camera.
 */
using System.Collections;
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    public GameObject effectTouch;
    private GameObject _touchGO;
    private static TouchEffect _instance;
    public bool dontDestroy = true;

    private void Awake()
    {
        // With dontDestroy off, the object is neither kept across loads nor registered as the
        // instance.
        if (!dontDestroy)
        {
            return;
        }

        GameObject root = gameObject.transform.parent.gameObject;
        // A later copy removes its whole parent root, leaving the first instance in place.
        if (_instance != null)
        {
            root.SetActive(false);
            Destroy(root);
        }
        else
        {
            DontDestroyOnLoad(root);
            _instance = this;
        }
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            if (_touchGO)
            {
                Vector3 position = gameObject.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                position = new Vector3(position.x, position.y, 5f);
                _touchGO.transform.position = position;
            }
            else
            {
                CreateTouchGO();
            }
        }

        // The reference is cleared at once, so a new touch creates a fresh effect while the old
        // one waits 0.5 s before it is destroyed.
        if (Input.touchCount <= 0 && _touchGO != null)
        {
            StartCoroutine(DestroyTouchGO(_touchGO, 0.5f));
            _touchGO = null;
        }
    }

    private void CreateTouchGO()
    {
        Camera touchCamera = gameObject.GetComponent<Camera>();
        touchCamera.orthographicSize = Camera.main.orthographicSize;
        touchCamera.depth = Camera.main.depth + 10f;
        // Clears the TransparentFX bit from the main camera's culling mask, so the main camera no
        // longer draws that layer.
        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("TransparentFX"));

        Vector3 position = touchCamera.ScreenToWorldPoint(Input.mousePosition);
        position = new Vector3(position.x, position.y, 5f);

        effectTouch.transform.position = position;
        _touchGO = Instantiate(effectTouch);
        _touchGO.transform.parent = gameObject.transform;
        _touchGO.transform.position = position;
        _touchGO.SetActive(true);
    }

    private IEnumerator DestroyTouchGO(GameObject go, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(go);
    }
}
