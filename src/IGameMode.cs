/// <summary>
/// A game mode: takes its config, then listens to the game events while it is hooked.
/// </summary>
public interface IGameMode
{
    void Excute(GameModeInfo info);

    void AddHandler();

    void RemoveHandler();
}
