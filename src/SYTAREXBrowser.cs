/*
 * Localizes the embedded browser by loading the English or Japanese page for the chosen language;
 * any other language leaves the current page as it is.
 */
using UnityEngine;
using ZenFulcrum.EmbeddedBrowser;

public class SYTAREXBrowser : MonoBehaviour, ILocalizer
{
    [SerializeField]
    protected Browser browser;

    [SerializeField]
    protected string enUrl = "https://news.example/en/news.html";
    [SerializeField]
    protected string jaUrl = "https://news.example/news.html";

    public void Localize(Language lang)
    {
        switch (lang)
        {
            case Language.English:
                browser.LoadURL(enUrl, true);
                break;
            case Language.Japanese:
                browser.LoadURL(jaUrl, true);
                break;
        }
    }
}
