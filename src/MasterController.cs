/*
 * Coordinates the scene. It gates player input while the title or timeline menu is up, eases depth
 * of field and hint fades toward the active character each frame, and routes the E key to the
 * portal, the pedestal or a hyperlink. OnEnable wires the events and fetches the depth-of-field
 * settings. Start gathers the localizers. Confirming or cancelling the timeline gives the camera
 * back.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Events;
using System.Linq;
using System.Collections.Generic;

public class MasterController : MonoBehaviour, IPlayerInputResponsible
{
	public WorldMode Mode
	{
		get
		{
			return mode;
		}
	}

	[SerializeField] protected WorldMode mode;
	public Language Lang
	{
		get
		{
			return lang;
		}
	}
	[Header("Localization")]
	[SerializeField] protected Language lang;
	/// <summary>
	/// Filled in Start by scanning every MonoBehaviour for ILocalizer, so Localize reaches only
	/// localizers that exist at that moment.
	/// </summary>
	[SerializeField] protected List<ILocalizer> localizations;
	[Header("Controller")]
	[SerializeField] protected PlayerController player;
	[SerializeField] protected PlayerInput input;
	[SerializeField] protected PlayerCamera cam;
	[SerializeField] protected GeneratorController generator;
	[SerializeField] protected PointCloudController pointCloud;
	[SerializeField] protected AreaController area;
	[Header("Objects")]
	[SerializeField] protected GradientSkybox skybox;
	[SerializeField] protected Portal portal;
	[SerializeField] protected Pedestal pedestral;
	[SerializeField] protected List<HyperLink> links;
	[SerializeField] protected Tower tower;
	[Header("GUI")]
	[SerializeField] protected Title title;
	[SerializeField] protected SYTAREXTimelineMenu timeline;
	[SerializeField] protected CanvasGroupFader hyperLinkSuggestion;
	[SerializeField] protected CanvasGroupFader searchSuggestion;
	[SerializeField] protected CanvasGroupFader map;
	[SerializeField] protected Tag uiTag;
	[Header("Anchors")]
	[SerializeField] protected Transform pedestalAnchor;
	[Header("Rendering")]
	[SerializeField] protected PostProcessProfile profile;
	/// <summary>
	/// Replaced in OnEnable by the profile's DepthOfField settings, which Update writes into each
	/// frame, so the profile needs that effect.
	/// </summary>
	[SerializeField] protected DepthOfField dofSettings;
	[SerializeField] protected DoF humanDoF;
	[SerializeField] protected DoF birdDoF;

	[System.Serializable]
	public class DoF
	{
		public float aperture;
		public float foculLength;
		public float focusDistance = 5.0f;
	}

	/// <summary>
	/// Pending camera-unlock coroutine from OnConfirm, kept so a later confirm can stop it.
	/// </summary>
	protected Coroutine iDelay;

	protected void OnEnable()
	{
		portal.onExit.AddListener(OnExit);
		title.ShowImmediate();
		title.onHide.AddListener(area.Show);
		timeline.OnConfirm.AddListener(OnConfirm);
		timeline.OnCancel.AddListener(OnCancel);
		profile.TryGetSettings<DepthOfField>(out dofSettings);
	}

	protected void Start()
	{
		localizations = FindObjectsOfType<MonoBehaviour>().OfType<ILocalizer>().ToList();
		Localize(lang);
		timeline.Hide();
		Cursor.visible = false;
		input.Valid = true;
		// Locks the camera on the pedestal anchor while the timeline is shown; OnConfirm or
		// OnCancel restore control.
		timeline.OnShown.AddListener(
			() =>
			{
				cam.Anchor = pedestalAnchor;
				cam.Controllable = false;
			}
		);
	}

	/// <summary>
	/// Int overload for UI events; the index is cast straight to Language.
	/// </summary>
	public void Localize(int index)
	{
		Localize((Language)index);
	}

	public void Localize(Language lang)
	{
		this.lang = lang;
		localizations.ForEach(
			l =>
			{
				l.Localize(lang);
			}
		);

		uiTag.language = lang;
	}

	protected void Update()
	{
		float delta = Time.deltaTime;
		// Input is off while either menu is open, and the cursor is shown exactly then.
		bool inputValid = (!title.On) && (!timeline.On);
		Cursor.visible = !inputValid;
		input.Valid = inputValid;
		DoF doF = player.Current is Bird ? birdDoF : humanDoF;
		// Using Time.deltaTime as the lerp factor eases toward the target: at 60 fps about 1.7% of
		// the remaining gap closes per frame.
		dofSettings.focusDistance.value = Mathf.Lerp(dofSettings.focusDistance.value, doF.focusDistance, delta);
		dofSettings.aperture.value = Mathf.Lerp(dofSettings.aperture.value, doF.aperture, delta);
		dofSettings.focalLength.value = Mathf.Lerp(dofSettings.focalLength.value, doF.foculLength, delta);

		bool flag = links.Any(
			link =>
			{
				return link.Enter;
			}
		);
		flag = flag || (player.Current is Bird && uiTag.HasUrl);
		// Alpha changes by 3 per second, so a full 0-to-1 fade takes about a third of a second.
		hyperLinkSuggestion.Alpha += 3.0f * delta * ((flag) ? 1.0f : -1.0f);

		searchSuggestion.Alpha += 3.0f * delta * ((GetPedestalFlag()) ? 1.0f : -1.0f);
	}

	protected bool GetPedestalFlag()
	{
		return tower.IsChangable && pedestral.Enter;
	}

	protected void OnTransform(Portal portal, CharacterBase current)
	{
		// The toggle runs first, so the branch below tests the character active before the switch:
		// leaving Human opens the portal, fades the map out and hides the area.
		player.ToggleCharacter();
		pointCloud.Next(1.0f);
		skybox.Toggle(1.0f);

		if (current is Human)
		{
			portal.Open();
			map.FadeOut(1.0f);
			area.Hide();
		}
		else
		{
			map.FadeIn(1.0f);
			area.Show();
		}
	}

	protected void OnExit(Portal portal, CharacterBase current)
	{
		if (current is Human)
		{
			portal.Close();
		}
	}

	public void OnKeyDown(KeyCode keycode)
	{
		if (keycode == KeyCode.Escape)
		{
			Application.Quit();
		}
		else if (keycode == KeyCode.E)
		{
			// While the title is up, E does nothing; Escape above still quits.
			if (title.On)
			{
				return;
			}

			// Only the first match acts: portal, then pedestal, then a link, then the tag's URL.
			if (portal.Enter)
			{
				OnTransform(portal, player.Current);
			}
			else if (GetPedestalFlag())
			{
				timeline.Show();
			}
			else if (links.Any(
				link =>
				{
					return link.Enter;
				}
			))
			{
				// English picks the English URL; any other value picks the Japanese one.
				OpenLink(lang == Language.English ? tower.AdEvent.EnUrl : tower.AdEvent.JaUrl);
			}
			else if (player.Current is Bird && uiTag.HasUrl)
			{
				OpenLink(lang == Language.English ? uiTag.Closest.EnUrl : uiTag.Closest.JaUrl);
			}
		}
	}

	public void OnKeyUp(KeyCode keycode)
	{
	}

	protected void ChangeMode(WorldMode m)
	{
		mode = m;
	}

	public void ToggleMenu()
	{
		title.Toggle();
	}

	protected void OnConfirm(int min, int max, SYTAREXEventCategory flag)
	{
		tower.Rebuild(min, max, flag);

		// Stops an earlier pending unlock so only the latest confirm's timer frees the camera.
		if (iDelay != null)
		{
			StopCoroutine(iDelay);
		}

		// The wait is hide + interval + half of show, e.g. 1 + 0.5 + 2 * 0.5 = 2.5 seconds.
		iDelay = StartCoroutine(
			IDelay(
				tower.HideDuration + tower.IntervalDuration + tower.ShowDuration * 0.5f,
				() =>
				{
					cam.Controllable = true;
				}
			)
		);
	}

	protected void OnCancel()
	{
		cam.Controllable = true;
	}

	protected void OpenLink(string url)
	{
		Application.OpenURL(url);
	}

	protected System.Collections.IEnumerator IDelay(float delay, System.Action callback)
	{
		yield return new WaitForSeconds(delay);
		callback();
	}
}
