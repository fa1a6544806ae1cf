/// <summary>
/// Contract for objects that update themselves for a given language.
/// </summary>
public interface ILocalizer
{
    void Localize(Language lang);
}
