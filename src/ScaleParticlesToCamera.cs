/*
 * Scales the start size of every child ParticleSystem by the camera's orthographic size divided by
 * baseOrthoSize. This runs in Start, or after delayInFrames through a helper coroutine.
 */
using UnityEngine;

public class ScaleParticlesToCamera : MonoBehaviour {

    public float baseOrthoSize = 768 ;

    public Camera baseCamComp;

    public int delayInFrames;

    void ScaleIfNeeded() {
        if(baseCamComp == null) {
            baseCamComp = Camera.main;
        }

        if(baseCamComp == null) {
            return;
        }

        var particlesArr = GetComponentsInChildren<ParticleSystem>();

        if(particlesArr == null || particlesArr.Length == 0) {
            return;
        }

        // With the default 768 and a camera size of 384, the factor is 0.5 and each start size
        // halves; the multiply compounds if the method runs again.
        var sizeScale = baseCamComp.orthographicSize / baseOrthoSize;

        foreach(var ps in particlesArr) {
            ps.startSize *= sizeScale;
        }
    }

    void Start() {
        if(delayInFrames > 0) {
            StartCoroutine(MgCoroutineHelper.WaitThenCallback(delayInFrames, ScaleIfNeeded));
        } else {
            ScaleIfNeeded();
        }
        
    }
}
