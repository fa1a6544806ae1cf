/// <summary>
/// A character with no behaviour of its own beyond CharacterBase; the scene gives it twice the
/// human's speed.
/// </summary>
public class Bird : CharacterBase
{
}
