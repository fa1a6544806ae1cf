/*
 * Builds the floor mesh used for both rendering and mesh collision, and adds left, right and back
 * box walls around a width by depth area shifted along z by wallZOffset. The mesh is a rectangle
 * with a round hole of the given radius at the local origin. Wedges of the circle are joined by
 * strips to the front or back edge, and two side quads fill the rest. Initialize runs on every
 * OnEnable and adds three new child wall objects per call. The gizmos draw the same layout.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshCollider), typeof(MeshRenderer))]
public class FloorCollider : MonoBehaviour
{
    [SerializeField]
    protected float wallZOffset = 0f;

    [SerializeField]
    protected float radius = 14f;
    [SerializeField]
    protected float width = 30f;
    [SerializeField]
    protected float depth = 30f;
    [SerializeField]
    protected float height = 5f;
    [SerializeField]
    protected int resolution = 12;

    protected Renderer rnd;
    protected MaterialPropertyBlock block;

    protected void OnEnable()
    {
        Initialize();
    }

    public Mesh Initialize()
    {
        Mesh mesh = Build();
        GetComponent<MeshFilter>().sharedMesh = mesh;
        GetComponent<MeshCollider>().sharedMesh = mesh;

        // box collider
        float halfW = width * 0.5f;
        // Walls are unit-thick boxes centred on the area's edges: side walls at x = ±halfW span
        // the full depth, and the back wall at z = -halfD spans the width; no front wall is made.
        float halfD = depth * 0.5f;

        // left
        var leftCollider = CreateBoxCollider("Left");
        leftCollider.transform.localPosition = new Vector3(-halfW, 0f, wallZOffset);
        leftCollider.transform.localScale = new Vector3(1, height, depth);

        // right
        var rightCollider = CreateBoxCollider("Right");
        rightCollider.transform.localPosition = new Vector3(halfW, 0f, wallZOffset);
        rightCollider.transform.localScale = new Vector3(1, height, depth);
        
        // back
        var backCollider = CreateBoxCollider("Back");
        backCollider.transform.localPosition = new Vector3(0, 0f, -halfD + wallZOffset);
        backCollider.transform.localScale = new Vector3(width, height, 1);

        return mesh;
    }

    protected BoxCollider CreateBoxCollider(string name)
    {
        var wall = new GameObject(name);
        // Passing false keeps the local position and scale set next relative to this floor.
        wall.transform.SetParent(this.transform, false);
        return wall.AddComponent<BoxCollider>();
    }

    protected void Update()
    {
    }

    protected Mesh Build()
    {
        // With resolution 12, step is 1/12 of a turn (30°) and half is 6. Wedges 0–5 then cover
        // 0°–180° and join the front edge, while wedges 6–11 cover 180°–360° and join the back
        // edge. With an odd resolution the back gets one more wedge and the split leaves 180°.
        float step = 1f / resolution;
        float p2 = 2 * Mathf.PI;
        int half = Mathf.FloorToInt(resolution * 0.5f);

        float halfW = width * 0.5f;
        float halfD = depth * 0.5f;

        var ps = new System.Collections.Generic.List<Vector3>();
        var ts = new System.Collections.Generic.List<int>();
        for (int i = 0; i < half; i++)
        {
            float start = i * step * p2;
            float end = (i + 1) * step * p2;

            // The circle is centred on the local origin and is not shifted by wallZOffset. pv0 and
            // pv1 carry the same x out to the edge line, so each wedge adds a four-vertex strip
            // between the arc and the edge.
            Vector3 v0 = new Vector3(Mathf.Cos(start) * radius, 0f, Mathf.Sin(start) * radius);
            Vector3 v1 = new Vector3(Mathf.Cos(end) * radius, 0f, Mathf.Sin(end) * radius);
            Vector3 pv0 = new Vector3(v0.x, v0.y, halfD + wallZOffset);
            Vector3 pv1 = new Vector3(v1.x, v1.y, halfD + wallZOffset);

            int idx0 = ps.Count;

            ps.Add(v0);
            ps.Add(pv0);
            ps.Add(v1);
            ps.Add(pv1);

            ts.Add(idx0);
            ts.Add(idx0 + 2);
            ts.Add(idx0 + 1);
            ts.Add(idx0 + 3);
            ts.Add(idx0 + 1);
            ts.Add(idx0 + 2);
        }

        for (int i = half; i < resolution; i++)
        {
            float start = i * step * p2;
            float end = (i + 1) * step * p2;

            Vector3 v0 = new Vector3(Mathf.Cos(start) * radius, 0f, Mathf.Sin(start) * radius);
            Vector3 v1 = new Vector3(Mathf.Cos(end) * radius, 0f, Mathf.Sin(end) * radius);
            Vector3 pv0 = new Vector3(v0.x, v0.y, -halfD + wallZOffset);
            Vector3 pv1 = new Vector3(v1.x, v1.y, -halfD + wallZOffset);

            int idx0 = ps.Count;

            ps.Add(v0);
            ps.Add(pv0);
            ps.Add(v1);
            ps.Add(pv1);

            ts.Add(idx0);
            ts.Add(idx0 + 2);
            ts.Add(idx0 + 1);
            ts.Add(idx0 + 3);
            ts.Add(idx0 + 1);
            ts.Add(idx0 + 2);
        }

        // The strips only reach x = ±radius. These corners, with the circle's points at angle 0
        // and π, make one full-depth quad per side out to ±halfW. With the defaults radius 14 and
        // width 30, each side quad is 1 unit wide.
        Vector3 rightFront = new Vector3(halfW, 0f, halfD + wallZOffset);
        Vector3 leftFront = new Vector3(-halfW, 0f, halfD + wallZOffset);
        Vector3 leftBack = new Vector3(-halfW, 0f, -halfD + wallZOffset);
        Vector3 rightBack = new Vector3(halfW, 0f, -halfD + wallZOffset);

        Vector3 start1 = new Vector3(Mathf.Cos(0) * radius, 0f, Mathf.Sin(0) * radius);
        Vector3 end1 = new Vector3(Mathf.Cos(Mathf.PI) * radius, 0f, Mathf.Sin(Mathf.PI) * radius);

        Vector3 pStart1 = new Vector3(start1.x, start1.y, +halfD + wallZOffset);
        Vector3 pStart2 = new Vector3(start1.x, start1.y, -halfD + wallZOffset);
        Vector3 pEnd1 = new Vector3(end1.x, end1.y, +halfD + wallZOffset);
        Vector3 pEnd2 = new Vector3(end1.x, end1.y, -halfD + wallZOffset);

        int rightIdx0 = ps.Count;
        ps.Add(rightFront);
        ps.Add(pStart1);
        ps.Add(pStart2);
        ps.Add(rightBack);

        ts.Add(rightIdx0);
        ts.Add(rightIdx0 + 2);
        ts.Add(rightIdx0 + 1);
        ts.Add(rightIdx0 + 2);
        ts.Add(rightIdx0);
        ts.Add(rightIdx0 + 3);

        int leftIdx0 = ps.Count;
        ps.Add(leftFront);
        ps.Add(pEnd1);
        ps.Add(pEnd2);
        ps.Add(leftBack);

        // The order differs from the right quad because this quad is mirrored in x; both first
        // triangles get the same facing.
        ts.Add(leftIdx0);
        ts.Add(leftIdx0 + 2);
        ts.Add(leftIdx0 + 3);
        ts.Add(leftIdx0 + 2);
        ts.Add(leftIdx0);       
        ts.Add(leftIdx0 + 1);

        var mesh = new Mesh();
        // DontSave keeps the generated mesh out of saved scenes; a new one is built on each
        // enable.
        mesh.hideFlags = HideFlags.DontSave;
        mesh.SetVertices(ps);
        mesh.SetIndices(ts, MeshTopology.Triangles, 0, true, 0);
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        return mesh;
    }

    protected void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(new Vector3(0f, 0f, wallZOffset), new Vector3(width, 0.0001f, depth));
        float halfW = width * 0.5f;
        float halfD = depth * 0.5f;
        Gizmos.DrawWireCube(new Vector3(-halfW, 0f, wallZOffset), new Vector3(1, height, depth));
        Gizmos.DrawWireCube(new Vector3(halfW, 0f, wallZOffset), new Vector3(1, height, depth));
        Gizmos.DrawWireCube(new Vector3(0f, 0f, -halfD + wallZOffset), new Vector3(width, height, 1));

        float step = 1f / resolution;
        float p2 = 2 * Mathf.PI;

        // Marks the start angle of every wedge on the circle, matching the vertices Build places.
        for (int i = 0; i < resolution; i++)
        {
            float radian = i * step * p2;
            Gizmos.DrawWireSphere(new Vector3(Mathf.Cos(radian), 0f, Mathf.Sin(radian)) * radius, 0.1f);
        }
    }
}
