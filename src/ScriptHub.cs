/// <summary>
/// Values number from zero in declaration order; inserting a member renumbers later ones.
/// </summary>
public enum GameState
{
    home,
    stop,
    playing,
    gameOver,
    gameClear,    
    optionOpen,
    skinOpen,
    diffOpen, 
    helpOpen,
    gameShutdown,
    setting,
}

public enum GameTimer
{
    stop,
    play,
    playOption
}
