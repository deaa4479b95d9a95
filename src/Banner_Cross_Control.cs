/*
 * Tracks whether the object's combined renderer bounds overlap the main camera's horizontal view,
 * and reports it in isVisible. Awake records the camera's left and right edges once and takes a
 * first reading. LateUpdate measures again every frame and flips isVisible when the overlap
 * changes. The bounds and edges are static, so all instances share them and overwrite each other's
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Banner_Cross_Control : MonoBehaviour
{
	
    static Bounds b;
    public bool isVisible = false;
    static float minX, maxX, camMinX, camMaxX;
    void Awake()
    {
        //takes the camera
        Camera cam = Camera.main;
        // Half the width is orthographicSize times aspect: size 5, aspect 1.6 and the camera at x
        // 0 give edges -8 and 8.
        camMinX = cam.transform.position.x - cam.orthographicSize * cam.aspect;
        camMaxX = cam.transform.position.x + cam.orthographicSize * cam.aspect;
        getBounds(this.transform);//sets bounds to current transform
        // Both comparisons are strict, so bounds that only touch a camera edge count as not
        // visible.
        isVisible = ((minX < camMaxX) && (maxX > camMinX));
        if(isVisible)
            StartCoroutine(LateHide());
    }
    IEnumerator LateHide()
    {
        for(int i = 0; i<5;i++)
        yield return  new WaitForEndOfFrame();
    }
    void LateUpdate()
    {
        getBounds(this.transform);//resets new bounds at each turn due to movement
        if (isVisible != ((minX < camMaxX) && (maxX > camMinX)))
            isVisible = !isVisible;
    }
    /// <summary>
    /// Takes the Bounds of transform
    /// </summary>
    /// <param name="t"></param>
    static void getBounds(Transform t)
    {
        Renderer[] renders;
        renders = t.GetComponentsInChildren<Renderer>();
        // With no renderers, the bounds shrink to a zero-size box at the object's position.
        if (renders.Length > 0) { b = renders[0].bounds; }
        else b = new Bounds(t.position, Vector3.zero); 
        if (renders.Length > 0) {
        foreach (Renderer r in renders)
        { b = Add(b, r.bounds); }
        minX = b.min.x;
        maxX = b.max.x;
        }
        else { minX = b.min.x; maxX = b.max.x; }
    }
    //adds new bounds
    static Bounds Add(Bounds b1, Bounds b2)
    {
        Vector3 min = new Vector3(Mathf.Min(b1.min.x, b2.min.x), Mathf.Min(b1.min.y, b2.min.y), Mathf.Min(b1.min.z, b2.min.z));
        Vector3 max = new Vector3(Mathf.Max(b1.max.x, b2.max.x), Mathf.Max(b1.max.y, b2.max.y), Mathf.Max(b1.max.z, b2.max.z));
        return new Bounds((max + min) / 2, max - min);
    }
	

	
}
