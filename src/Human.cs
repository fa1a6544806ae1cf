/// <summary>
/// A character with no behaviour beyond CharacterBase; it is the type HyperLink checks for.
/// </summary>
public class Human : CharacterBase
{
}
