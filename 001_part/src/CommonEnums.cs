/// <summary>
/// Declares enumerations for death kinds, alignment, map pieces, pickups, screens and stroke
/// directions, each marked serializable so fields of these types can be serialized.
/// </summary>
[System.Serializable]
public enum DeadType
{
    None,
    Crash,
    DropDown,
    FallDown
}

[System.Serializable]
public enum GUIAlign
{
    None,
    Top,
    Center,
    Bottom,
    Left,
    Right
}

[System.Serializable]
public enum MapType
{
    LineOne,
    LineTwo,
    LineThree,
    LineFour,
    LeftOne,
    RightOne,
    LeftTwo,
    RightTwo,
    LineFive,
    TShapeOne,
    LineSix,
    RightThree,
    LeftThree,
    TShapeTwo,
    /// <summary>
    /// MaxCount follows the last map value, so its integer value, 14, equals the number of map
    /// kinds before it.
    /// </summary>
    MaxCount
}

[System.Serializable]
public enum PickupType
{
    None,
    Coin,
    Magnet,
    Rocket
}

[System.Serializable]
public enum ScreenState
{
    STATION,
    OPTIONS,
    STATS,
    FULLVER
}

[System.Serializable]
public enum StrokeDir
{
    None,
    Up,
    Down,
    Right,
    Left,
    URight,
    ULeft,
    DRight,
    DLeft,
    /// <summary>
    /// All is the last value, 9, after None and the eight straight and diagonal directions.
    /// </summary>
    All
}
