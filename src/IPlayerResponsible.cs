/// <summary>
/// Contract exposing a settable character acting as the player.
/// </summary>
public interface IPlayerResponsible
{
    CharacterBase Player { get; set; }
}
