/*
 * Draws a ribbon that travels through a set of boxes and a texture that scrolls along it. Setup
 * turns tower units and cubes into boxes, traces a path of Sections through them with Route and
 * FindClosest, and meshes the path with Build. BuildTexture joins random images into one strip and
 * writes the shader properties. Update then moves a visible window along the path and restarts it
 * through Reset. Update does nothing until both Setup and BuildTexture have run, because it needs
 * the path and the property block.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Ribbon : MonoBehaviour {
  [SerializeField][Range(0f, 1f)] protected float alpha = 1f;
  [SerializeField] protected float width = 0.2f;
  [SerializeField] protected float speed = 1f;
  [SerializeField][Range(0f, 1f)] protected float lengthMin = 0.1f;
  [SerializeField][Range(0f, 1f)] protected float lengthMax = 0.3f;
  [SerializeField] protected float offset;
  [SerializeField] protected Texture2D texture;

  [Header("Generated properties")]
  [SerializeField] protected float distance;
  /// <summary>
  /// Length of the visible window, chosen by Reset as a random fraction of distance.
  /// </summary>
  [SerializeField] protected float length;

  protected List<Section> path = null;
  protected MeshRenderer meshRenderer;
  protected MaterialPropertyBlock block;

  /// <summary>
  /// Scale and offset for _MainTex. BuildTexture sets x and y, and Update lowers z over time so the
  /// image scrolls.
  /// </summary>
  [SerializeField] protected Vector4 st;

  public float Alpha {
    get {
      return alpha;
    } set {
      alpha = value;
    }
  }

  protected static float uOffset = 1.5f;

  /// <summary>
  /// Ray tested against axis-aligned boxes with the slab method. inv and sign are computed once so
  /// that each test only multiplies. A zero direction component gives an infinite inv value under
  /// float rules.
  /// </summary>
  protected class Ray {
    private Vector3 origin;
    private Vector3 direction;
    private Vector3 inv;
    private int[] sign;

    public Ray(Vector3 origin, Vector3 direction) {
      this.origin = origin;
      this.direction = direction;
      this.inv = new Vector3(1f / direction.x, 1f / direction.y, 1f / direction.z);
      this.sign = new int[3];
      this.sign[0] = (inv.x < 0) ? 1 : 0;
      this.sign[1] = (inv.y < 0) ? 1 : 0;
      this.sign[2] = (inv.z < 0) ? 1 : 0;
    }

    /// <summary>
    /// bounds must be {min, max}; sign picks which corner is the near slab on each axis. It returns
    /// true only when the whole hit interval lies ahead of the origin, so a box that contains the
    /// origin gives false.
    /// </summary>
    public bool Intersects(Vector3[] bounds, out float tmin, out float tmax) {
      tmin = (bounds[sign[0]].x - origin.x) * inv.x;
      tmax = (bounds[1-sign[0]].x - origin.x) * inv.x;

      var tymin = (bounds[sign[1]].y - origin.y) * inv.y;
      var tymax = (bounds[1 - sign[1]].y - origin.y) * inv.y;

      if(tmin > tymax || tymin > tmax) {
        return false;
      }

      if(tymin > tmin) {
        tmin = tymin;
      }

      if(tymax < tmax) {
        tmax = tymax;
      }

      var tzmin = (bounds[sign[2]].z - origin.z) * inv.z;
      var tzmax = (bounds[1 - sign[2]].z - origin.z) * inv.z;

      if(tmin > tzmax || tzmin > tmax) {
        return false;
      }

      if(tzmin > tmin) {
        tmin = tzmin;
      }
      
      if(tzmax < tmax) {
        tmax = tzmax;
      }

      return (0 <= tmin) && (0 <= tmax);
    }
  }

  public class Section {
    public Vector3 position;
    public Frame frame;

    public Section(Vector3 position, Frame frame) {
      this.position = position;
      this.frame = frame;
    }

    /// <summary>
    /// Two frames count as parallel when their normals are less than 60 degrees apart, since a dot
    /// product above 0.5 means an angle below 60 degrees for unit normals.
    /// </summary>
    public bool Parallel(Section other) {
      return Vector3.Dot(frame.Normal, other.frame.Normal) > 0.5f;
    }
  }

  protected void OnEnable() {

  }

  protected void Start() {
  }

  protected void Update() {
    if (path == null || block == null) {
      return;
    }

    float delta = Time.deltaTime;

    // Scrolls the texture at 0.02 texture widths per second, on top of the window's own movement.
    st.z -= delta * 0.02f;
    block.SetVector("_MainTex_ST", st);

    // The window spans [offset, offset + length] along the path distance, and the shader reads it
    // as _Start and _End.
    offset += delta * speed;
    block.SetFloat("_Start", offset);
    block.SetFloat("_End", offset + length);

    // A new window starts once the previous one has passed the end of the path entirely.
    if(offset > distance) {
      Reset();
    }

    block.SetFloat("_Alpha", alpha);
    meshRenderer.SetPropertyBlock(block);
  }

  /// <summary>
  /// Picks a new window length and places the window just before the path start, so it enters from
  /// outside. Speed is tied to length so that short windows move faster. Example: distance 10 and
  /// lerp 0.2 give length 2, offset -2 and speed 1.25, and the window needs 12 / 1.25 = 9.6 seconds
  /// to leave the path.
  /// </summary>
  protected void Reset() {
    float lerp = Random.Range(lengthMin, lengthMax);
    length = distance * lerp;
    offset = -length;
    speed = 1f / length * 2.5f;
  }

  /// <summary>
  /// Returns the index of each box the route hit, in the order it hit them. Indices below
  /// units.Count refer to units, and higher ones to cubes offset by units.Count. Cubes use local
  /// position and scale, so the path lies in this object's local space, the space the gizmos draw
  /// in.
  /// </summary>
  public List<int> Setup(List<TowerUnit> units, Transform[] cubes, Vector3 origin, Vector3 dir, float padding = 10f) {
    //setup ribbon path
    var indices = new List<int>();

    var normal = Vector3.Cross(dir, Vector3.up);

    var m = units.Count;
    var bounds = new Bounds[units.Count + cubes.Length];
    for (var i = 0; i < m; i++) {
      var center = units[i].position;
      var size = units[i].scale;
      bounds[i] = new Bounds(center, size);
    }
    for(int i = 0, cnt = cubes.Length; i < cnt; i++) {
      var cube = cubes[i];
      var center = cube.localPosition;
      bounds[i + m] = new Bounds(center, cube.localScale);
    }

    path = Route(origin, dir, normal, bounds, padding, indices);

    Mesh mesh;
    Build(path, out mesh, out distance);
    // Reset must come after Build, because it uses the distance Build has just measured. It also
    // replaces the serialized speed.
    Reset();

    GetComponent<MeshFilter>().sharedMesh = mesh;

    return indices;
  }

  /// <summary>
  /// views must be non-empty, and so must the textures of every picked view, because each index
  /// comes from Random.Range(0, Count). The same image can be picked more than once.
  /// </summary>
  public void BuildTexture(List<InstallationView> views) {
    var selected = new List<Texture2D>();

    int totalWidth = 0;
    int height = 0;
    for (int i = 0, n = 16; i < n; i++) {
      var view = views[Random.Range(0, views.Count)];

      var texs = view.textures;
      var tex = texs[Random.Range(0, texs.Count)];

      totalWidth += tex.width;
      height = Mathf.Max(height, tex.height);
      selected.Add(tex);
    }
      
    // All 16 images are copied into one texture that uses the format of the first image.
    var format = selected.First().format;
    
    texture = new Texture2D(totalWidth, height, format, false);
    texture.wrapMode = TextureWrapMode.Repeat;
    // HideAndDontSave keeps Unity from unloading the texture on its own, so OnDestroy frees it.
    texture.hideFlags = HideFlags.HideAndDontSave;

    int x = 0;
    // Images are placed side by side; x advances by each source width.
    selected.ForEach((Texture2D src)=>{
      Graphics.CopyTexture(src, 0, 0, 0, 0, src.width, src.height, texture, 0, 0, x, 0);
      x += src.width;
    });

    float uOff = 1f * texture.width;
    float vOff = 1f * texture.height;
    // no matter what path should be map
    st = new Vector4(vOff / uOff / width, 1f, 0f, 0f);
    st.x *= 0.5f;
    st.y *= 0.5f;

    meshRenderer = GetComponent<MeshRenderer>();
    block = new MaterialPropertyBlock();
    meshRenderer.GetPropertyBlock(block);
    block.SetTexture("_MainTex", texture);
    block.SetVector("_MainTex_ST", st);
    // _Distance takes whatever distance holds now, so it only matches the built path when Setup
    // has run first.
    block.SetFloat("_Distance", distance);
    meshRenderer.SetPropertyBlock(block);
  }

  /// <summary>
  /// Walks forward from origin along the current tangent for up to 8 hits. At each hit it stops 0.1
  /// short of the box, turns using the frame's bitangent, normal and negated tangent, moves to the
  /// box's far face, and then resumes the earlier heading.
  /// </summary>
  protected List<Section> Route(Vector3 origin, Vector3 tangent, Vector3 normal,
                                Bounds[] bounds, float padding, List<int> indices) {
    var route = new List<Section>();
    route.Add(new Section(origin, new Frame(tangent, normal)));

    int cnt = 0;
    while (cnt++ < 8) {
      int index;
      Vector3 point;
      if (!FindClosest(route.Last().position, route.Last().frame.Tangent, bounds, 0.1f, out index, out point)) {
        break;
      }
      indices.Add(index);

      var b = bounds[index];
      // A 0.1 margin on every side keeps the ribbon from touching the box faces.
      var size = b.size + Vector3.one * 0.1f;

      var a = route.Last();

      route.Add(new Section(point, new Frame(a.frame.Bitangent,
                                             a.frame.Normal,
                                             -a.frame.Tangent)));

      // t1 is the far face's coordinate along the new tangent, and a1 slides the point along that
      // tangent until it reaches t1. Example: a center projection of 5 and an extent of 2.1 give
      // t1 = 6.05, so a point at 3 moves 3.05.
      var l1 = Vector3.Dot(size, route.Last().frame.Tangent);
      var t1 = Vector3.Dot(b.center, route.Last().frame.Tangent) + Mathf.Abs(l1) * 0.5f;
      var p1 = Vector3.Dot(route.Last().position, route.Last().frame.Tangent);
      var a1 = route.Last().position + route.Last().frame.Tangent * (t1 - p1);

      route.Add(new Section(a1, a.frame));

      // This extra loop runs only when the box is at least one ribbon width across, along both the
      // tangent and the normal. It adds a step to the box center and then two turns, each ending
      // at the far face.
      if (Mathf.Abs(Vector3.Dot(route.Last().frame.Tangent, b.size)) >= width && Mathf.Abs(Vector3.Dot(route.Last().frame.Normal, b.size)) >= width) {
        var d = route.Last();

        var t = Vector3.Dot(b.center, d.frame.Tangent);
        var p = Vector3.Dot(d.position, d.frame.Tangent);
        var a0 = d.position + d.frame.Tangent * (t - p);

        route.Add(new Section(a0, new Frame(d.frame.Normal, -d.frame.Tangent)));

        var l0 = Vector3.Dot(size, route.Last().frame.Tangent);
        var t0 = Vector3.Dot(b.center, route.Last().frame.Tangent) + Mathf.Abs(l0) * 0.5f;
        var p0 = Vector3.Dot(route.Last().position, route.Last().frame.Tangent);
        var a00 = route.Last().position + route.Last().frame.Tangent * (t0 - p0);

        route.Add(new Section(a00, new Frame(-route.Last().frame.Bitangent, route.Last().frame.Normal, route.Last().frame.Tangent)));

        var l10 = Vector3.Dot(size, route.Last().frame.Tangent);
        var t10 = Vector3.Dot(b.center, route.Last().frame.Tangent) + Mathf.Abs(l10) * 0.5f;
        var p10 = Vector3.Dot(route.Last().position, route.Last().frame.Tangent);
        var a10 = route.Last().position + route.Last().frame.Tangent * (t10 - p10);

        route.Add(new Section(a10, route.Last().frame));
      }
    }

    var last = route.Last();
    // A final straight section of length padding leads the ribbon out past the last box.
    route.Add(new Section(last.position + last.frame.Tangent * padding, last.frame));
    return route;
  }

  /// <summary>
  /// Picks the box with the smallest entry distance along the ray. On a tie the box found first is
  /// kept, because the test uses a strict less-than. The point is pulled back by clearance,
  /// measured in multiples of the direction's length.
  /// </summary>
  protected bool FindClosest(Vector3 origin, Vector3 direction, Bounds[] bounds, float clearance,
                             out int index, out Vector3 point) {
    //find intersection          
    float tmin, tmax;
    index = -1;
    point = new Vector3();
    bool found = false;
    float closest = float.MaxValue;

    var ray = new Ray(origin, direction);
    for (int i = 0, n = bounds.Length; i < n; i++) {
      var bound = bounds[i];
      if (ray.Intersects(new Vector3[]{ bound.min, bound.max }, out tmin, out tmax) && tmin < closest) {
        index = i;
        found = true;
        closest = Mathf.Min(closest, tmin);
      }
    }

    if (found) {
      point = origin + direction * (closest - clearance);
      return true;
    }

    return false;
  }

  protected void Build(List<Section> sections, out Mesh mesh, out float distance) {
    mesh = new Mesh();
    mesh.hideFlags = HideFlags.DontSave;

    var vertices = new List<Vector3>();
    var uvs = new List<Vector2>();
    var indices = new List<int>();

    distance = 0f;

    float half = width * 0.5f;
    // Builds one quad for each pair of neighbouring sections, offset by half the width on each
    // side along the first section's normal.
    for (int i = 0, j = sections.Count-1; i < j; i++) {
      var a = sections[i];
      var b = sections[i + 1];

      Vector3 vs1, ve1;
      // At a corner, meaning the previous section is not parallel, the start is pulled back half a
      // width along the tangent. This lets the quads meet at the turn without a gap.
      if (i > 0 && !sections[i-1].Parallel(a)) {
        vs1 = a.position - a.frame.Normal * half - a.frame.Tangent * half;
        ve1 = a.position + a.frame.Normal * half - a.frame.Tangent * half;
      } else {
        vs1 = a.position - a.frame.Normal * half;
        ve1 = a.position + a.frame.Normal * half;
      }

      Vector3 vs2, ve2;
      if (a.Parallel(b)) {
        vs2 = b.position - a.frame.Normal * half;
        ve2 = b.position + a.frame.Normal * half;
      } else {
        vs2 = b.position - a.frame.Normal * half - a.frame.Tangent * half;
        ve2 = b.position + a.frame.Normal * half - a.frame.Tangent * half;
      }

      int offset = vertices.Count;
      float dist = Vector3.Distance(vs1, vs2);

      vertices.Add(vs1);
      vertices.Add(ve1);
      vertices.Add(vs2);
      vertices.Add(ve2);

      // Two triangles per quad: (o, o+1, o+2) and (o+3, o+2, o+1).
      indices.Add(offset);
      indices.Add(offset + 1);
      indices.Add(offset + 2);
      indices.Add(offset + 3);
      indices.Add(offset + 2);
      indices.Add(offset + 1);

      // u goes across the ribbon from 0 to 1, and v holds the distance travelled along the start
      // edge, which matches distance, _Start and _End.
      uvs.Add(new Vector2(0f, distance));
      uvs.Add(new Vector2(1f, distance));
      uvs.Add(new Vector2(0f, distance + dist));
      uvs.Add(new Vector2(1f, distance + dist));

      distance += dist;
    }

    mesh.SetVertices(vertices);
    mesh.SetUVs(0, uvs);
    mesh.SetIndices(indices, MeshTopology.Triangles, 0, true, 0);
  }

  protected void OnDestroy() {
    if(texture != null) {
      Destroy(texture);
    }
  }

  protected void OnDrawGizmosSelected() {
    if (path == null) {
      return;
    }

    // Gizmos are drawn in local space, the space of the path. Tangent is green, normal red and
    // bitangent blue.
    Gizmos.matrix = transform.localToWorldMatrix;

    int cnt = path.Count; 
    for(int i = 0; i < cnt; i++) {
      var position = path[i].position;
      var frame = path[i].frame;

      Gizmos.color = Color.white;
      Gizmos.DrawSphere(position, 0.05f);

      if(i < cnt - 1) {
        Gizmos.DrawLine(path[i].position, path[i + 1].position);
      }

      Gizmos.color = Color.green;
      Gizmos.DrawLine(position, position + frame.Tangent * 0.05f);

      Gizmos.color = Color.red;
      Gizmos.DrawLine(position, position + frame.Normal * 0.05f);

      Gizmos.color = Color.blue;
      Gizmos.DrawLine(position, position + frame.Bitangent * 0.05f);
    }
  }
}
