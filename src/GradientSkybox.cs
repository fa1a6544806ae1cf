/*
 * Drives a skybox material that blends two vertical gradient textures. OnEnable bakes the main and
 * sub gradients into 32×32 textures, and Update sends t as _T every frame. Toggle animates t
 * toward 0 for main or 1 for sub. Switch rebakes the sub texture from the third gradient.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GradientSkybox : MonoBehaviour
{
    [SerializeField]
    protected bool isMain = true;

    [SerializeField, GradientUsage(true)]
    protected Gradient mainGradient;
    public Gradient MainGradient
    {
        get { return mainGradient; }
    }

    [SerializeField, GradientUsage(true)]
    protected Gradient subGradient;
    public Gradient SubGradient
    {
        get { return subGradient; }
    }

    [SerializeField, GradientUsage(true)]
    protected Gradient subGradient2;

    [SerializeField]
    protected Material material;

    [SerializeField, Range(0, 1)]
    protected float t;

    protected Coroutine iAnimator;

    protected void OnEnable()
    {
        var mainTex = CreateVertical(mainGradient, 32, 32, TextureWrapMode.Clamp);
        material.SetTexture("_MainTex", mainTex);
        var subTex = CreateVertical(subGradient, 32, 32, TextureWrapMode.Clamp);
        material.SetTexture("_SubTex", subTex);
    }

    protected void Update()
    {   
        material.SetFloat("_T", t);
    }

    public void Toggle(float duration = 1f)
    {
        // Any running animation is stopped first, so only the new one drives t.
        isMain = !isMain;
        if(iAnimator != null)
        {
            StopCoroutine(iAnimator);
        }
        iAnimator = StartCoroutine(IAnimator(isMain ? 0f : 1f, duration));
    }

    protected IEnumerator IAnimator(float to, float duration)
    {
        yield return 0;
        float time = 0;
        // Starting from the current t keeps a reversed toggle smooth: from 0.4 to 0 it covers only
        // 0.4, but still takes the full duration.
        float from = t;
        while (time < duration)
        {
            yield return 0;
            time += Time.deltaTime;
            float s = time / duration;
            t = Mathf.Lerp(from, to, s);
        }
        // With a duration of 0 or less the loop is skipped, and t jumps straight to the target.
        t = to;
    }

    /// <summary>
    /// Fills every pixel with the gradient's colour at 1; CreateDown does the same at 0.
    /// </summary>
    public Texture2D CreateUp(Gradient gradient, int w = 2, int h = 2)
    {
        var tex = new Texture2D(w, h);
        tex.wrapMode = TextureWrapMode.Clamp;
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                tex.SetPixel(x, y, gradient.Evaluate(1f));
            }
        }
        tex.Apply();
        return tex;
    }

    public Texture2D CreateDown(Gradient gradient, int w = 2, int h = 2)
    {
        var tex = new Texture2D(w, h);
        tex.wrapMode = TextureWrapMode.Clamp;
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                tex.SetPixel(x, y, gradient.Evaluate(0f));
            }
        }
        tex.Apply();
        return tex;
    }

    public Texture2D CreateVertical(Gradient gradient, int w = 64, int h = 64, TextureWrapMode mode = TextureWrapMode.Clamp)
    {
        // The HDR format keeps gradient colours above 1, which GradientUsage(true) lets the
        // gradient hold.
        var tex = new Texture2D(w, h, UnityEngine.Experimental.Rendering.DefaultFormat.HDR, UnityEngine.Experimental.Rendering.TextureCreationFlags.None);
        tex.wrapMode = mode;
        tex.filterMode = FilterMode.Bilinear;
        for (int y = 0; y < h; y++)
        {
            // Row y samples at y / h, so with h = 32 the top row reads 31/32.
            float v = ((float)y) / h;
            for (int x = 0; x < w; x++)
            {
                tex.SetPixel(x, y, gradient.Evaluate(v));
            }
        }
        tex.Apply();
        return tex;
    }

    public void Switch()
    {
        var subTex = CreateVertical(subGradient2, 32, 32, TextureWrapMode.Clamp);
        material.SetTexture("_SubTex", subTex);
    }
}
