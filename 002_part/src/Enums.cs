/// <summary>
/// EMPTY must stay first: a Tile that was never laid reads as EMPTY.
/// </summary>
[System.Serializable]
public enum TileType
{
    EMPTY,
    ROAD,
    TROAD,
    CROSSROAD
}

/// <summary>
/// The value is the PlayerStatus inventory slot, so COIN must stay 1 and every type PickItem
/// hands over must stay below 7.
/// </summary>
[System.Serializable]
public enum ITEMTYPE
{
    PROP,
    COIN,
    BAMBOOCOPTER,
    MEDICINE,
    POSTPONE,
    MUSHROOM,
    FOUNTAIN,
    OBSTACLE
}

[System.Serializable]
public enum DIRECTION
{
    LEFT,
    RIGHT
}

[System.Serializable]
public enum GameStatus
{
    RUN,
    PAUSE,
    OVER,
    EXIT
}

/// <summary>
/// Each name is the clip's file name under Resources/sound/ui.
/// </summary>
[System.Serializable]
public enum Sounds
{
    BgmTitle,
    BgmGame,
    Select5,
    Close
}
