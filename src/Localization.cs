/*
 * Shows one of two stored strings in a sibling TextMeshProUGUI. The last language is kept so that
 * UpdateText redraws in it, and any value other than English shows ja.
 */
using UnityEngine;
using TMPro;

public class Localization : MonoBehaviour, ILocalizer
{
	[SerializeField] protected string en;
	[SerializeField] protected string ja;
	protected Language lang;
	protected TextMeshProUGUI text;

	public void UpdateText(string en, string ja)
	{
		this.en = en;
		this.ja = ja;
		Localize(lang);
	}

	public void Localize(Language lang)
	{
		this.lang = lang;
		if (text == null)
		{
			text = GetComponent<TextMeshProUGUI>();
		}
		text.text = lang == Language.English ? en : ja;
	}
}
