/*
 * Builds the installation's whole object graph in code and then drives its first frame. Every
 * top-level object is created inactive through Root. Components are wired with Add, which writes
 * serialized fields by name through Host.Set. Build then activates all roots together, so no
 * component starts before every reference it holds is in place. Files in the chosen folder supply
 * the texture pack and the timeline's CSV assets, and the timeline's event years set the year
 * slider's limits. The public fields expose the built components so the command loop can drive and
 * inspect them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MinMaxSlider;
using SurfaceSampler;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using ZenFulcrum.EmbeddedBrowser;

/// <summary>
/// The installation's scene, built in code as the scene file would hold it: the objects are made
/// inactive, their serialized fields set, then they are activated and Start runs.
/// </summary>
public class InstallationScene
{
	/// <summary>
	/// Japanese category labels, matched to SYTAREXEventCategory values by position in Create. The
	/// array needs at least as many entries as the enum has values, in the enum's order.
	/// </summary>
	static readonly string[] japanese = { "展覧会", "特別展", "オープン・スペース", "ワークショップ", "アーティスト・トーク", "レクチャー", "シンポジウム", "コンサート", "ライヴ・パフォーマンス", "上映会", "ウェブ・プロジェクト", "キッズ・プログラム", "ギャラリーツアー", "研究会", "緊急", "カタログ", "書籍", "インターコミュニケーション" };

	public MasterController Master;
	public PlayerController Player;
	public PlayerInput Input;
	public PlayerCamera Camera;
	public PointCloudController PointCloud;
	public List<SurfacePointRenderer> Clouds = new List<SurfacePointRenderer>();
	public GradientSkybox Skybox;
	public Material SkyboxMaterial;
	public Portal Portal;
	public GameObject Opening;
	public Pedestal Pedestal;
	public Tower Tower;
	public Title Title;
	public SYTAREXTimelineMenu Menu;
	public SYTAREXTimeline Timeline;
	public MinMaxSlider.MinMaxSlider Slider;
	public TextMeshProUGUI Count;
	public Button Confirm;
	public CanvasGroupFader SunkenGarden, Galleria, HyperLinkSuggestion, SearchSuggestion, Map;
	public Tag Tag;
	public Transform PedestalAnchor;
	public DepthOfField DoF;
	public Browser Browser;
	public Curtain Curtain;

	/// <summary>
	/// Every top-level object made by Root, kept inactive until Build switches them all on.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Builds the scene from the data files in folder (the start's own folder by default) and runs
	/// its first frame.
	/// </summary>
	public static InstallationScene Build(string folder = null)
	{
		var s = new InstallationScene();
		s.Create(folder ?? AppContext.BaseDirectory);
		// Objects made by Child are not in this list; they become active with their root.
		s.roots.ForEach(r => r.SetActive(true));
		// Asks for every event of every category (~0 sets all flag bits) over the whole int range
		// and keeps only its year. Min and Max throw if the timeline yields no events.
		var years = s.Timeline.GetActiveEvents(int.MinValue, int.MaxValue, (SYTAREXEventCategory)~0).Select(e => e.Date.Year).ToList();
		Host.Set(s.Slider, "minLimit", years.Min());
		Host.Set(s.Slider, "maxLimit", years.Max());
		// The limits are set first so that the initial values fall inside them, and the slider
		// starts out covering every year.
		s.Slider.SetValues(years.Min(), years.Max());
		Host.Frame();
		return s;
	}

	/// <summary>
	/// Top-level objects start inactive so that components added to them don't wake up until Build
	/// activates every root at once.
	/// </summary>
	GameObject Root(string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// The parent can be any component, usually a transform. Passing worldPositionStays false keeps
	/// the child at its parent's origin, and children are not registered as roots.
	/// </summary>
	static GameObject Child(string name, Component parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// fields alternates a serialized field's name with its value, e.g. ("speed", 3f) makes one
	/// Host.Set call. An odd count throws on the missing value.
	/// </summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		var c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			Host.Set(c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	/// <summary>
	/// The CanvasGroup is added before the fader so the fader finds it when it looks it up. An
	/// alpha of 0 starts the element hidden.
	/// </summary>
	public static T Fader<T>(GameObject go, float alpha = 1f) where T : CanvasGroupFader
	{
		go.AddComponent<CanvasGroup>().alpha = alpha;
		return go.AddComponent<T>();
	}

	static Button Button(string name, Component parent, Action onClick)
	{
		var button = Child(name, parent).AddComponent<Button>();
		button.onClick.AddListener(() => onClick());
		return button;
	}

	/// <summary>
	/// A two-key gradient running from `from` at 0 to `to` at 1, fully opaque throughout.
	/// </summary>
	public static Gradient Gradient(Color from, Color to)
	{
		var g = new Gradient();
		g.SetKeys(new[] { new GradientColorKey(from, 0f), new GradientColorKey(to, 1f) }, new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
		return g;
	}

	/// <summary>
	/// The order follows references: each Add receives components already created. MasterController
	/// takes almost all of them, so its component is added last, although its root is first in
	/// roots.
	/// </summary>
	void Create(string folder)
	{
		// Layout: the human starts at the origin in the sunken garden, facing +Z; the portal lies
		// ahead, the pedestal to the right, the hyperlinks to the left and the galleria behind.
		var master = Root("MasterController", Vector3.zero);

		// The camera starts 1.6 units up and 4 units behind the human's starting point.
		var cam = Root("Main Camera", new Vector3(0f, 1.6f, -4f));
		cam.AddComponent<UnityEngine.Camera>();
		Camera = cam.AddComponent<PlayerCamera>();
		// The anchor sits 2 units above and 3 behind the pedestal at (6, 0, 0), and is handed to
		// MasterController as pedestalAnchor.
		PedestalAnchor = Root("PedestalAnchor", new Vector3(6f, 2f, -3f)).transform;

		// The human walks at 3 units per second; the bird moves at 6 and starts 1 unit higher.
		var human = Add<Human>(Root("Human", Vector3.zero), "speed", 3f);
		var bird = Add<Bird>(Root("Bird", new Vector3(0f, 1f, 0f)), "speed", 6f);
		Input = Root("PlayerInput", Vector3.zero).AddComponent<PlayerInput>();
		var generator = Root("GeneratorController", Vector3.zero).AddComponent<GeneratorController>();

		var pointCloud = Root("PointCloudController", Vector3.zero);
		for (int i = 0; i < 2; i++)
		{
			// i = 0 gives alpha 1 and i = 1 gives alpha 0, so only the first cloud shows, matching
			// PointCloudController's starting index of zero.
			Clouds.Add(Add<SurfacePointRenderer>(Child("PointCloud" + i, pointCloud.transform), "material", new Material(), "alpha", 1f - i));
		}
		PointCloud = Add<PointCloudController>(pointCloud, "clouds", Clouds);

		var area = Root("AreaController", Vector3.zero);
		SunkenGarden = Fader<CanvasGroupFader>(Child("sunken garden title", area.transform));
		Galleria = Fader<CanvasGroupFader>(Child("galleria title", area.transform));
		// Bounds are centred on each root. The sunken garden spans x and z from -4 to 4, and the
		// galleria, centred at z = -12, spans z from -16 to -8, so the two never overlap.
		var sunkenArea = Add<Area>(Root("sunken garden", Vector3.zero), "size", new Vector3(8f, 4f, 8f));
		var galleriaArea = Add<Area>(Root("galleria", new Vector3(0f, 0f, -12f)), "size", new Vector3(8f, 4f, 8f));
		var areaController = Add<AreaController>(area, "sunkenGarden", SunkenGarden, "galleria", Galleria, "sunkenGardenArea", sunkenArea, "galleriaArea", galleriaArea);

		SkyboxMaterial = new Material();
		Skybox = Add<GradientSkybox>(Root("GradientSkybox", Vector3.zero), "material", SkyboxMaterial,
			"mainGradient", Gradient(new Color(0.1f, 0.2f, 0.5f), new Color(0.6f, 0.8f, 1f)),
			"subGradient", Gradient(new Color(0.5f, 0.1f, 0.2f), new Color(1f, 0.8f, 0.6f)),
			"subGradient2", Gradient(new Color(0f, 0f, 0f), Color.white));

		var portal = Root("Portal", new Vector3(0f, 0f, 6f));
		Opening = Child("Opening", portal.transform);
		// The opening starts hidden; Portal.Open shows it.
		Opening.SetActive(false);
		Portal = Add<Portal>(portal, "radius", 2f, "opening", Opening);

		var timeline = Root("SYTAREXTimeline", Vector3.zero);
		var pack = ScriptableObject.CreateInstance<TexturePack>();
		var textures = new List<Texture2D>();
		// Each non-empty line is "name,ratio". The ratio is parsed with the invariant culture so
		// "1.5" reads the same everywhere, and a line without a comma throws.
		foreach (var line in File.ReadAllLines(System.IO.Path.Combine(folder, "texturepack.txt")).Where(l => l.Length > 0))
		{
			var cells = line.Split(',');
			float ratio = float.Parse(cells[1], CultureInfo.InvariantCulture);
			pack.Add(new TextureInfo(cells[0], ratio));
			// Creates a blank texture 64 high and 64 × ratio wide, truncated, e.g. a ratio of 1.5
			// gives 96 × 64. The list stays in the pack's order.
			textures.Add(new Texture2D((int)(64 * ratio), 64));
		}
		// Reads the whole named file from the folder into a TextAsset; a missing file throws.
		Func<string, TextAsset> csv = name => new TextAsset(File.ReadAllText(System.IO.Path.Combine(folder, name)));
		Timeline = Add<SYTAREXTimeline>(timeline, "eventCSV", csv("events.csv"), "catalogCSV", csv("catalog.csv"),
			"booksCSV", csv("books.csv"), "interCommunicationCSV", csv("intercommunication.csv"), "pack", pack);

		// The tower stands 20 units ahead, and its category flags select exhibitions, concerts and
		// workshops.
		Tower = Add<Tower>(Root("Tower", new Vector3(0f, 0f, 20f)), "timeline", Timeline, "textures", textures,
			"category", SYTAREXEventCategory.Exhibition | SYTAREXEventCategory.Concert | SYTAREXEventCategory.Workshop,
			"mesh", new Mesh(), "material", new Material());

		// The pedestal's cubes come from an object made through Host.Prefab, which is given a
		// renderer and the PedestalCube component passed to the pedestal.
		var cube = Host.Prefab("PedestalCube");
		cube.AddComponent<MeshRenderer>();
		var cubePrefab = cube.AddComponent<PedestalCube>();
		Pedestal = Add<Pedestal>(Root("Pedestal", new Vector3(6f, 0f, 0f)), "tower", Tower, "prefab", cubePrefab, "radius", 1.5f);
		// Two hyperlinks on the left side at z = 0 and z = 6, each reached within 1.5 units.
		var links = new List<HyperLink>
		{
			Add<HyperLink>(Root("HyperLink0", new Vector3(-6f, 0f, 0f)), "radius", 1.5f),
			Add<HyperLink>(Root("HyperLink1", new Vector3(-6f, 0f, 6f)), "radius", 1.5f),
		};

		var gui = Root("GUI", Vector3.zero);
		Title = Fader<Title>(Child("Title", gui.transform));
		// Master is assigned near the end of Create; the lambda reads the field when clicked, not
		// now.
		Button("title", Title, () => Master.ToggleMenu());

		var menu = Child("Timeline", gui.transform);
		Slider = Child("YearRange", menu.transform).AddComponent<MinMaxSlider.MinMaxSlider>();
		var buttonPrefab = Host.Prefab("ToggleButton");
		// Each toggle prefab is 160 by 40. Its label is a child carrying the text and the
		// Localization that the toggle component is given.
		buttonPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(160f, 40f);
		var labelObject = Child("Label", buttonPrefab.transform);
		var text = labelObject.AddComponent<TextMeshProUGUI>();
		var localization = labelObject.AddComponent<Localization>();
		var toggle = Add<SYTAREXEventToggleButton>(buttonPrefab, "text", text, "image", buttonPrefab.AddComponent<Image>(),
			"button", buttonPrefab.AddComponent<Button>(), "localization", localization);
		var categories = (SYTAREXEventCategory[])Enum.GetValues(typeof(SYTAREXEventCategory));
		// The colour moves from red-orange toward blue by i / count, so the last category stops
		// short of the end colour; with 18 values it gets 17/18 of the way. en is the enum name,
		// and ja comes from the array at the same index.
		var info = categories.Select((c, i) => new SYTAREXEventColorLabel { category = c, color = Color.Lerp(new Color(0.9f, 0.3f, 0.2f), new Color(0.2f, 0.4f, 0.9f), 1f * i / categories.Length), en = c.ToString(), ja = japanese[i] }).ToList();
		var group = Add<SYTAREXEventToggleButtonGroup>(Child("Categories", menu.transform), "prefab", toggle, "info", info, "padding", new Vector2(8f, 8f));
		Count = Child("Count", menu.transform).AddComponent<TextMeshProUGUI>();
		Confirm = Button("confirm", menu.transform, () => Menu.Confirm());
		Button("cancel", menu.transform, () => Menu.Cancel());
		// The menu's CanvasGroup is added before the menu component, as Fader does.
		menu.AddComponent<CanvasGroup>();
		Menu = Add<SYTAREXTimelineMenu>(menu, "tower", Tower, "timeline", Timeline, "yearRangeSlider", Slider,
			"eventCategoryGroup", group, "numberOfEventsGUI", Count, "confirmButton", Confirm);

		// The suggestions start invisible at alpha 0, while the map and area titles start at full
		// alpha.
		HyperLinkSuggestion = Fader<CanvasGroupFader>(Child("HyperLinkSuggestion", gui.transform), 0f);
		SearchSuggestion = Fader<CanvasGroupFader>(Child("SearchSuggestion", gui.transform), 0f);
		Map = Fader<CanvasGroupFader>(Child("Map", gui.transform));
		// Passing RectTransform to the constructor makes the transform a RectTransform, which the
		// cast below needs.
		var tag = Child("Tag", gui.transform, typeof(RectTransform));
		((RectTransform)tag.transform).sizeDelta = new Vector2(320f, 80f);
		Tag = Add<Tag>(tag, "tower", Tower, "line", new Material(), "image", tag.AddComponent<Image>(), "tm", tag.AddComponent<TextMeshProUGUI>());
		Button("en", gui.transform, () => Master.Localize(0));
		Button("ja", gui.transform, () => Master.Localize(1));

		var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
		// DoF exposes the depth-of-field settings object held by the profile that MasterController
		// receives.
		DoF = profile.AddSettings<DepthOfField>();

		Player = Add<PlayerController>(Root("PlayerController", Vector3.zero), "playerCamera", Camera, "generator", generator,
			"portal", Portal, "human", human, "bird", bird);

		// The two DoF values differ by character: the human gets aperture 5.6 focused at 5 units,
		// the bird aperture 1.4 focused at 30.
		Master = Add<MasterController>(master,
			"player", Player, "input", Input,
			"cam", Camera, "generator", generator,
			"pointCloud", PointCloud, "area", areaController,
			"skybox", Skybox, "portal", Portal,
			"pedestral", Pedestal, "links", links,
			"tower", Tower, "title", Title,
			"timeline", Menu, "hyperLinkSuggestion", HyperLinkSuggestion,
			"searchSuggestion", SearchSuggestion, "map", Map,
			"uiTag", Tag, "pedestalAnchor", PedestalAnchor,
			"profile", profile, "humanDoF", new MasterController.DoF { aperture = 5.6f, foculLength = 50f, focusDistance = 5f },
			"birdDoF", new MasterController.DoF { aperture = 1.4f, foculLength = 85f, focusDistance = 30f });

		var web = Root("SYTAREXBrowser", Vector3.zero);
		Browser = web.AddComponent<Browser>();
		Add<SYTAREXBrowser>(web, "browser", Browser);
		// The curtain sits 30 units ahead and 3 up, scaled 4 by 2, and gets the browser created
		// just above.
		var curtain = Root("Curtain", new Vector3(0f, 3f, 30f));
		curtain.transform.localScale = new Vector3(4f, 2f, 1f);
		curtain.AddComponent<MeshRenderer>();
		Curtain = Add<Curtain>(curtain, "browser", Browser);
	}
}
