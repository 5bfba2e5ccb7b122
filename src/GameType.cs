/// <summary>
/// The game modes a room can have.
/// </summary>
public enum GameType
{
    Iniciante,
    DeathMatch,
    TeamMatch,
    Deuses,
    Vilao
}
