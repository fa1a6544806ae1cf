/*
 * Places a UI label next to the screen position of the tower's closest point and shows the title
 * of the closest event in it. The tower's onUpdateClosest event supplies that event. Each frame
 * Update projects the target, moves the label toward a spot that stays on screen, and fades the
 * label by visibility and the tower's alpha. OnRenderObject then draws the label's outline and a
 * line from its nearest corner to the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class Tag : MonoBehaviour {
  [SerializeField] protected Tower tower;
  [SerializeField] protected Material line;
  [SerializeField] protected Image image;
  [SerializeField] protected TextMeshProUGUI tm;
  
  [SerializeField][Range(0f, 1f)] protected float alpha;
  [SerializeField] protected float dx = 100f;
  [SerializeField] protected float dy = 50f;
  [SerializeField][Range(64f, 512f)] protected int limit = 128;
  [SerializeField] protected float speed = 3f;

  protected Camera cam;
  protected RectTransform rectTransform;

  protected Vector3 targetScreen;
  protected bool isVisible;

  protected Color imageColor;
  protected Color textColor;

  protected SYTAREXEventData closest;

  public Language language;

  /// <summary>
  /// Hit is true while the tower has given a non-null closest event.
  /// </summary>
  public bool Hit {
    get {
      return closest != null;
    }
  }

  public bool HasUrl {
    get {
      // Also needs the target in front of the camera and a non-empty English URL.
      return closest != null && isVisible && closest.EnUrl != null && closest.EnUrl.Length > 0;
    }
  }

  public SYTAREXEventData Closest {
    get {
      return closest;
    }
  }

  protected void OnEnable() {
    cam = Camera.main;
    rectTransform = GetComponent<RectTransform>();

    imageColor = image.color;
    textColor = tm.color;

    tower.onUpdate.AddListener((SYTAREXEventData evt, TowerUnit unit)=>{
    });

    tower.onUpdateClosest.AddListener((SYTAREXEventData evt, TowerUnit unit)=>{
      closest = evt;
      if (Hit) {
        var title = language == Language.English ? evt.EnTitle : evt.JaTitle;
        // Titles longer than limit characters are cut to limit characters and get "..." added.
        if (title.Length > limit) {
          title = title.Substring(0, Mathf.Min(title.Length, limit));
          title += "...";
          tm.text = title;
        } else {
          tm.text = title;
        }
      }
    });
  }

  protected void Update() {
    float delta = Time.deltaTime;

    if (Hit) {
      var worldTarget = tower.GetClosestPoint();
      targetScreen = cam.WorldToScreenPoint(worldTarget);
      // A positive z means the point is in front of the camera, and only then is the label shown.
      isVisible = targetScreen.z > 0f;
    } else {
      isVisible = false;
    }

    Translate(delta * speed);

    // The fade approaches its target at a rate of 5 per second and is multiplied by the tower's
    // alpha each frame.
    alpha = Mathf.Lerp(alpha, isVisible ? 1f : 0f, delta * 5f) * tower.Alpha;
    image.color = new Color(imageColor.r, imageColor.g, imageColor.b, imageColor.a * alpha);
    tm.color = new Color(textColor.r, textColor.g, textColor.b, textColor.a * alpha);
  }

  protected bool IsVisible() {
    return targetScreen.z >= 0f && 0f <= targetScreen.x && targetScreen.x <= Screen.width && 0f <= targetScreen.y && targetScreen.y <= Screen.height;
  }

  /// <summary>
  /// Sets the target to dx right and dy up of the point, and changes sides when the label would
  /// leave the screen. Example: with a screen 1920 wide, target x 1850, dx 100 and half-width 150,
  /// maxx is 2100, so to.x becomes 1700. The label then eases toward this target at rate dt.
  /// </summary>
  protected void Translate(float dt) {
    var dim = rectTransform.sizeDelta * 0.5f;

    Vector3 to = targetScreen;

    float maxx = targetScreen.x + dx + dim.x;
    float minx = targetScreen.x - dx - dim.x;
    if(maxx > Screen.width) {
      to.x = targetScreen.x - dim.x;
    } else if(minx < 0f) {
      to.x = dx + dim.x;
    } else {
      to.x = targetScreen.x + dx;
    }

    
    float maxy = targetScreen.y + dy + dim.y;
    float miny = targetScreen.y - dy - dim.y;
    if (maxy > Screen.height) {
      to.y = targetScreen.y - dy - dim.y;
    } else if(miny < 0f) {
      to.y = dy + dim.y;
    } else {
      to.y = targetScreen.y + dy;
    }

    var from = rectTransform.position;
    rectTransform.position = Vector3.Lerp(from, new Vector3(to.x, to.y, from.z), dt);
  }

  protected IEnumerator ITranslater() {
    yield return 0;
  }

  protected void OnRenderObject() {
    if (!isVisible) {
      return;
    }

    line.SetFloat("_Alpha", alpha);
    line.SetPass(0);

    GL.PushMatrix();
    // LoadOrtho makes coordinates run from 0 to 1, so screen pixels are divided by the screen
    // size.
    GL.LoadOrtho();

    Vector2 invSize = new Vector2(1f / Screen.width, 1f / Screen.height);
    Vector3 dst = new Vector3(targetScreen.x * invSize.x, targetScreen.y * invSize.y, -1f);
    // The rectangle's size is scaled to the screen using 1920 as the reference width.
    var scale = 1f * Screen.width / 1920f;

    var center = Vector2.Scale(rectTransform.position, invSize);
    var half = Vector2.Scale(rectTransform.sizeDelta * 0.5f * scale, invSize);

    Vector2 lb = center - half;
    Vector2 lt = center + new Vector2(-half.x, half.y);
    Vector2 rt = center + half;
    Vector2 rb = center + new Vector2(half.x, -half.y);

    var points = new Vector2[]{ lb, lt, rt, rb };

    GL.Begin(GL.LINES);

    for(int i = 0, n = 4; i < n; i++) {
      GL.Vertex(points[i]);
      GL.Vertex(points[(i + 1) % n]);
    }

    // The leader line goes from the target to whichever of the four corners is closest to it.
    Vector2 nearest = points[0];
    var minDist = Vector2.Distance(dst, nearest);
    for(int i = 1; i < 4; i++) {
      var d = Vector2.Distance(dst, points[i]);
      if(d < minDist) {
        minDist = d;
        nearest = points[i];
      }
    }

    GL.Vertex(dst);
    GL.Vertex(nearest);

    GL.End();
    GL.PopMatrix();
  }

}
