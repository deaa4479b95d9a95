/*
 * Fades a full-screen tinted quad drawn with immediate-mode GL at the end of each frame. A
 * negative direction ramps the tint from opaque to clear, and a positive one ramps it from clear
 * to opaque, repeating direction times. Other code starts a fade by writing the static dir, which
 * Update copies into direction before restarting the clock and the coroutine. Start frees memory,
 * finds the shader by name if none is assigned, and, when direction is left at 0, plays one fade
 * from the flash color to clear.
 */
using System;
using System.Collections;
using UnityEngine;
using Beldero.Utils;

public class ScreenFader : MonoBehaviour
{
	public int direction;
    /// <summary>
    /// A nonzero value is consumed by the first ScreenFader to run Update, which resets it to 0.
    /// </summary>
    public static int dir = 0;
	public bool fade_sounds;
    public static float FD;
	public float flash_duration = 0.5f;
	public AudioClip flash_sound;
	public Color flash_color = Color.white;
	public Shader flash_shader;
	private Material flash_material;
	private float flash_time_start = -1f;

	private void Start()
	{
        FD = flash_duration;
        GC.Collect();
        Resources.UnloadUnusedAssets();
		if (flash_material == null)
		{
			if (flash_shader == null)
			{
				flash_shader = Shader.Find("Unlit/TintedTextureShader");
			}
			flash_material = new Material(flash_shader).MarkGC();
		}
		if (direction == 0)
		{
			direction = -1;
			flash_time_start = Time.time;
			StartCoroutine(FadeUpdate());
		}
	}

	private System.Collections.IEnumerator FadeUpdate()
	{
		while (direction != 0)
		{
			// Waiting for the end of the frame draws the quad over the already rendered image.
			yield return new WaitForEndOfFrame();
			float flash_time = Time.time - flash_time_start;
			// With a 0.5s duration, 0.2s in gives 0.4, or 0.6 after the inversion for a negative
			// direction.
			float alpha = Mathf.Clamp01(flash_time / flash_duration);
			if (direction < 0)
			{
				alpha = 1f - alpha;
			}
			if (flash_time < flash_duration && alpha > 0f)
			{
				if (flash_material == null)
				{
					if (flash_shader == null)
					{
						flash_shader = Shader.Find("Unlit/TintedTextureShader");
					}
					flash_material = new Material(flash_shader).MarkGC();
				}
				flash_material.color = flash_color.SetA(flash_color.a * alpha);
				flash_material.SetPass(0);
				GL.PushMatrix();
				GL.LoadOrtho();
				GL.Begin(GL.QUADS);
				GL.TexCoord2(0f, 0f);
				GL.Vertex3(0f, 0f, 0f);
				GL.TexCoord2(0f, 1f);
				GL.Vertex3(0f, 1f, 0f);
				GL.TexCoord2(1f, 1f);
				GL.Vertex3(1f, 1f, 0f);
				GL.TexCoord2(1f, 0f);
				GL.Vertex3(1f, 0f, 0f);
				GL.End();
				GL.PopMatrix();
			}
			if (flash_time > flash_duration)
			{
				// For example, direction 3 plays three ramps, restarting the clock each time; at 1
				// or any negative value the loop ends.
				if (direction > 1)
				{
					direction--;
					flash_time_start = Time.time;
				}
				else
				{
					direction = 0;
				}
			}
		}
	}
	private void Update()
	{
        if(dir != 0)
        {
            direction = dir;
            dir = 0;
            flash_time_start = Time.time;

            StartCoroutine(FadeUpdate());
        }
    }
}
