/*
 * Generates a garden patch on a flat quad. Generate builds the quad and renders a simplex noise
 * texture on the GPU. Noise cells at or above threshold are marked clear and Poisson-disk sampled
 * in UV space. Trees take random samples and are stored as instance matrices drawn each frame;
 * mobs become child objects placed on the remaining samples. Update forwards threshold and alpha
 * only after Generate has created gardenBlock, and Pulse needs Generate to have set unit and the
 * anchor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class Garden : MonoBehaviour
{
    [SerializeField]
    protected ComputeShader generator;

    [SerializeField, Range(64, 1024)]
    protected int width = 128;
    [SerializeField, Range(64, 1024)]
    protected int height = 128;
    [SerializeField]
    protected Texture2D seed;
    [SerializeField, Range(0, 1f)]
    protected float threshold = 0.5f;
    [SerializeField, Range(0, 1)]
    protected float thresholdAmplifier = 0.5f;
    [SerializeField, Range(1, 64)]
    protected float samplingRadius = 32f;

    [SerializeField]
    protected Vector2 noiseScale = new Vector2(1, 1);
    [SerializeField]
    protected float noiseOffset = 0;
    [SerializeField]
    protected float noiseIntensity = 1f;
    [SerializeField, Range(0, 1f)]
    protected float alpha = 1f;
    public float Alpha
    {
        get { return alpha; }
        set { alpha = value; }
    }

    // tree
    [Header("Tree")]
    [SerializeField]
    protected GameObject treePrefab;
    [SerializeField]
    protected Mesh treeMesh;
    [SerializeField]
    protected Material treeMaterial;

    // mesh
    [SerializeField]
    protected int minTreeCount = 16;
    [SerializeField]
    protected int maxTreeCount = 48;
    [SerializeField]
    protected float minArea = 0.2f;
    [SerializeField]
    protected float maxArea = 1f;
    [SerializeField]
    protected Vector2 treeScaleRange = new Vector2(0.2f, 0.4f);

    // mob
    [Header("Mob")]
    [SerializeField]
    protected GameObject mobPrefab;
    [SerializeField]
    protected int mobCount = 6;
    [SerializeField]
    protected List<Mob> mobs;
    [SerializeField]
    protected Vector2 mobScaleRange = new Vector2(0.1f, 0.12f);
    
    protected TowerUnit unit;

    protected Vector3 anchorLocalPosition;
    public Vector3 AnchorLocalPosition
    {
        get { return anchorLocalPosition; }
    }

    protected List<Vector2> samples;
    protected Renderer rnd;
    protected MaterialPropertyBlock gardenBlock;
    protected Matrix4x4[] treeMatrices;
    protected MaterialPropertyBlock treeBlock;

    protected void OnEnable()
    {
        treeBlock = new MaterialPropertyBlock();
    }

    protected void Start()
    {
    }

    protected void Update()
    {
        if (gardenBlock != null)
        {
            float th = threshold * thresholdAmplifier;
            gardenBlock.SetFloat("_Threshold", th);
            gardenBlock.SetFloat("_Alpha", alpha);
            rnd.SetPropertyBlock(gardenBlock);

            foreach(var mob in mobs)
            {
                mob.Alpha = alpha;
            }
            RenderTrees();
        }
    }

    public void Pulse(float x)
    {
        // gap points from the unit's position to the anchor. At x = 0 the patch sits at the anchor
        // with scale 1; at x = 0.5 it moves half the gap further out and is scaled 1.5.
        var gap = anchorLocalPosition - unit.position;
        transform.localPosition = anchorLocalPosition + gap * x;
        transform.localScale = Vector3.one * (1f + x);
        
    }

    public void Generate(TowerUnit unit, float sx = 1, float sy = 1)
    {
        this.unit = unit;
        anchorLocalPosition = transform.localPosition;
        var mesh = BuildQuad(sx, sy);
        GetComponent<MeshFilter>().sharedMesh = mesh;
        // The noise texture is owned here and destroyed in OnDestroy.
        seed = GenerateNoiseTexture(width, height);
        samples = new List<Vector2>();

        gardenBlock = new MaterialPropertyBlock();
        rnd = GetComponent<Renderer>();
        rnd.GetPropertyBlock(gardenBlock);
        gardenBlock.SetTexture("_NoiseTex", seed);
        rnd.SetPropertyBlock(gardenBlock);

        var gridSet = GenerateGrids(seed, threshold);
        var sampler = new PoissonDiskSampler(gridSet, samplingRadius);
        
        samples = sampler.Samples();
        // if in rect
        samples = samples.Where(uv => 0.05f <= uv.x && uv.x <= 0.95f && 0.05f <= uv.y && uv.y <= 0.95f).ToList();

        // tree
        float lerp = (sx * sy - minArea) / (maxArea - minArea);
        int treeCount = Mathf.Min((int)Mathf.Lerp(minTreeCount, maxTreeCount, Mathf.Clamp01(lerp)), samples.Count);
        // Clear cells have red in [threshold, 1], so subtracting threshold and multiplying by this
        // maps red to 0..1. With threshold 0.5, a red of 0.8 gives 0.6, which scales that tree.
        float alphaAmplifier = 1f / (1 - threshold);
        
        treeMatrices = new Matrix4x4[treeCount];
        for (int i = 0; i < treeCount && samples.Count > 0; i++)
        {
            // Each chosen sample is removed, so no two trees share a point.
            int sidx = Random.Range(0, samples.Count);
            var uv = samples[sidx];
            float v01 = (seed.GetPixel(Mathf.FloorToInt(uv.x * seed.width), Mathf.FloorToInt(uv.y * seed.height)).r - threshold) * alphaAmplifier;

            var mat = Emit(uv, sx, sy, v01);
            treeMatrices[i] = mat;

            samples.RemoveAt(sidx);
        }

        // mobs
        var mobRot = Quaternion.AngleAxis(-90f, Vector3.right);
        var mobLocalScale = transform.localRotation * transform.localScale;
        for (int i = 0; i < mobCount && samples.Count > 0; i++)
        {
            var mobScale = Random.Range(mobScaleRange.x, mobScaleRange.y);
            // Mobs pick from the samples left after the trees, repeats allowed; with none left, no
            // mob is placed.
            var uv = samples[Random.Range(0, samples.Count)];
            // UV maps to quad-local space: (0.5, 0.5) is the centre, and each axis spans the size
            // passed to Generate.
            Vector3 localPosition = new Vector3((uv.x - 0.5f) * sx, (uv.y - 0.5f) * sy, 0);

            var mobObject = Instantiate(mobPrefab);
            mobObject.transform.SetParent(this.transform, false);
            mobObject.transform.localPosition = localPosition;
            // Tipped -90° about x like the trees, then spun randomly about its own up axis.
            mobObject.transform.localRotation = mobRot * Quaternion.AngleAxis(Random.value * 360f, Vector3.up);
            mobObject.transform.localScale = Vector3.one * mobScale;
            var mob = mobObject.GetComponent<Mob>();
            // Update forwards alpha to every mob in this list.
            mobs.Add(mob);
        }
    }

    protected float Smooth(float min, float max, float inv, float t01)
    {
        if (t01 >= max)
            return 1f;
        if (t01 <= min)
            return 0f;
        float s = (t01 - min) * inv;
        return (min + Mathf.SmoothStep(min, max, s)) * inv;
    }

    /// <summary>
    /// Builds an sx by sy quad centred on the origin in the xy plane, with UVs 0..1 and normals
    /// along -z; its bounds are set directly with a depth of 1.
    /// </summary>
    protected Mesh BuildQuad(float sx, float sy)
    {
        var mesh = new Mesh();
        mesh.hideFlags = HideFlags.DontSave;
        float hw = sx * 0.5f;
        float hh = sy * 0.5f;
        var vs = new Vector3[]
        {
            new Vector3(-hw, -hh, 0),
            new Vector3(hw, -hh, 0),
            new Vector3(hw, hh, 0),
            new Vector3(-hw, hh, 0),
        };
        var uv = new Vector2[]
        {
            new Vector2(0, 0),
            new Vector2(1, 0),
            new Vector2(1, 1),
            new Vector2(0, 1),
        };
        var ts = new int[]
        {
            0,2,1,2,0,3
        };
        var ns = new Vector3[]
        {
            Vector3.back,
            Vector3.back,
            Vector3.back,
            Vector3.back,
        };
        mesh.vertices = vs;
        mesh.SetUVs(0, uv);
        mesh.SetIndices(ts, MeshTopology.Triangles, 0);
        mesh.SetNormals(ns);
        mesh.bounds = new Bounds(Vector3.zero, new Vector3(sx, sy, 1f));
        return mesh;
    }

    /// <summary>
    /// Scale is the random tree size times value01, so trees on weaker noise come out smaller, and
    /// a value01 of 0 gives a zero-size tree.
    /// </summary>
    protected Matrix4x4 Emit(Vector2 uv, float sx, float sy, float value01)
    {
        Vector3 localPosition = new Vector3((uv.x - 0.5f) * sx, (uv.y - 0.5f) * sy, 0);
        Matrix4x4 mat = new Matrix4x4();
        var rot = Quaternion.AngleAxis(-90f, Vector3.right);
        var treeScale = Random.Range(treeScaleRange.x, treeScaleRange.y);
        Vector3 scale = Vector3.one * treeScale * value01;
        mat.SetTRS(localPosition, rot, scale);
        return mat;
    }

    protected void RenderTrees()
    {
        if (treeMatrices == null || treeBlock == null)
            return;

        treeBlock.SetFloat("_Alpha", alpha);
        // The matrices are local to the garden. Multiplying by localToWorldMatrix each frame makes
        // the trees follow Pulse's moves and scaling.
        var mats = treeMatrices.Select(mat => transform.localToWorldMatrix * mat).ToArray();
        Graphics.DrawMeshInstanced(treeMesh, 0, treeMaterial, mats, treeMatrices.Length, treeBlock);
    }

    protected void OnDrawGizmosSelected()
    {
        if (samples == null)
            return;
        Gizmos.matrix = transform.localToWorldMatrix;
        var center = new Vector2(0.5f, 0.5f);
        foreach (var s in samples)
        {
            // Samples are in UV space, so they line up with the quad only when sx and sy are 1.
            Gizmos.DrawWireSphere(s - center, 0.025f);
        }
    }

    protected void OnGUI()
    {
        if (seed == null)
            return;
    }

    protected void OnDestroy()
    {
        if(seed != null)
        {
            Destroy(seed);
        }
    }

    /// <summary>
    /// One grid cell per texture pixel, clear where red ≥ threshold; grid size comes from the
    /// texture.
    /// </summary>
    protected PoissonDiskGrid2D[,] GenerateGrids(Texture2D seed, float threshold = 0.2f)
    {
        int w = seed.width;
        int h = seed.height;
        var grids = new PoissonDiskGrid2D[w, h];
        float xd = 1f / w;
        float yd = 1f / h;
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                bool isClear = seed.GetPixel(x, y).r >= threshold;
                grids[x, y] = new PoissonDiskGrid2D(isClear);
            }
        }
        return grids;
    }

    protected Texture2D GenerateNoiseTexture(int w, int h)
    {
        // The compute kernel writes into this, so random write must be enabled before Create.
        RenderTexture result = new RenderTexture(w, h, 0);
        result.enableRandomWrite = true;
        result.Create();

        int kernel = generator.FindKernel("SimplexNoise");
        generator.SetTexture(kernel, "_Result", result);
        generator.SetInt("_Width", w);
        generator.SetInt("_Height", h);
        generator.SetVector("_NoiseScale", noiseScale);
        // A random shift of up to 1000 gives each generation a different noise field.
        generator.SetFloat("_NoiseOffset", noiseOffset + Random.value * 1000f);
        generator.SetFloat("_NoiseIntensity", noiseIntensity);

        GPUHelper.Dispatch2D(generator, kernel, w, h);

        Texture2D tex = new Texture2D(w, h, TextureFormat.RGB24, false);
        tex.wrapMode = TextureWrapMode.Clamp;
        // ReadPixels copies from the active render texture, so the result is made active and the
        // previous one is restored afterwards.
        var tmp = RenderTexture.active;
        RenderTexture.active = result;
        tex.ReadPixels(new Rect(0, 0, result.width, result.height), 0, 0);
        tex.Apply();
        RenderTexture.active = tmp;
        GameObject.DestroyImmediate(result);
        return tex;
    }
}
