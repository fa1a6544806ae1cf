/// <summary>
/// Supported languages; English is the enum's default zero value.
/// </summary>
public enum Language
{
    English,
    Japanese,
}
