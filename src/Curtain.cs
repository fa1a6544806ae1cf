/*
 * Shows a browser's page as a scrolling curtain. Each new browser texture is set on this
 * renderer's property block, with its tiling fitted to the object's aspect. A coroutine adds speed
 * to a velocity at random intervals, FixedUpdate decays that velocity into a scroll offset, and
 * Update writes the offset, tiling and alpha to the renderer every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenFulcrum.EmbeddedBrowser;

public class Curtain : MonoBehaviour
{
    [SerializeField]
    protected Browser browser;

    [SerializeField]
    protected Texture2D texture;

    [SerializeField, Range(0.8f, 0.9999f)]
    protected float decay = 0.92f;
    [SerializeField]
    protected float velocity;
    [SerializeField]
    protected float speed = 0.1f;
    [SerializeField]
    protected float offset;

    [SerializeField, Range(0f, 1f)]
    protected float alpha = 1f;
    public float Alpha
    {
        get { return alpha; }
        set { alpha = value; }
    }

    [SerializeField]
    protected Vector4 st = new Vector4(1, 2, 0, 0);

    [SerializeField]
    protected Vector2 scrollDurationRange = new Vector2(1, 3);

    protected MaterialPropertyBlock block;
    protected Renderer rnd;

    protected void OnEnable()
    {
        block = new MaterialPropertyBlock();
        rnd = GetComponent<Renderer>();
        rnd.GetPropertyBlock(block);

        if(texture != null)
        {
            UpdateTexture(texture);
        }
        
        browser.onTextureUpdated += OnTextureUpdated;
    }

    protected void OnDisable()
    {
        browser.onTextureUpdated -= OnTextureUpdated;
    }

    protected void OnTextureUpdated()
    {
        texture = browser.Texture;
        UpdateTexture(texture);
    }

    protected void UpdateTexture(Texture2D tex)
    {
        Vector3 scale = transform.lossyScale;
        // The y tiling keeps the texture undistorted: on an object scaled 2 by 1 with a 1024 by
        // 512 texture, h is 0.5 and st.y becomes 0.5 × 2 = 1.
        float h = 1 * scale.y / scale.x;
        st.y = h * ((float)tex.width / tex.height);

        block.SetTexture("_MainTex", tex);
    }

    protected void Start()
    {
        StartCoroutine(IScroller());
    }

    protected void Update()
    {
        if (block == null)
            return;
        
        st.w = offset;
        block.SetFloat("_Alpha", alpha);
        block.SetVector("_MainTex_ST", st);
        rnd.SetPropertyBlock(block);
    }

    protected void FixedUpdate()
    {
        var fixedDeltaTime = Time.fixedDeltaTime;
        // With the default decay of 0.92 per physics step, a kick halves in about eight steps
        // (0.92^8 ≈ 0.51), so each kick scrolls a short way and then stops.
        velocity *= decay;
        offset += velocity * fixedDeltaTime;
    }

    protected IEnumerator IScroller()
    {
        yield return 0;
        while(true)
        {
            yield return new WaitForSeconds(Random.Range(scrollDurationRange.x, scrollDurationRange.y));
            velocity += speed;
        }
    }
}
