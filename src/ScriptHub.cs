/// <summary>
/// Lists three timer states; stop comes first, so the default zero value is stop.
/// </summary>
public enum GameTimer
{
    stop,
    play,
    playOption
}
