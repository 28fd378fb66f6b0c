/// <summary>
/// Equip slots: a slot is the It.type of what it holds, so the weapon is 0 and the tool 6.
/// </summary>
public enum kind
{
    kind_weapon = 0,
    kind_item = 6
}

/// <summary>
/// Outcome of a run, as ResultMgr numbers it.
/// </summary>
public enum RunRes
{
    Over = 0,
    Clear = 1,
    Return = 2
}

public enum YNMes
{
    mes0 = 0
}

public enum Alert
{
    noStamina = 0
}

public enum Faderate
{
    out5
}

//炎 水 土 風 雷 氷
public enum ELEMENT
{
    FIRE,
    WATERN,
    EARTH,
    WIND,
    THUD,
    ICE
}

public enum SKILL
{
    HEAL,
    DULL,
    MANAH,
    DARK,
    POISON,
    ILL,
    SWAMP,
    ICE,
    NEBULA,
    HAUNTED
}

/// <summary>
/// Child indexes under a character's sprite; the battle icon bar is child 5.
/// </summary>
public enum spriteLayerOrder
{
    icons = 5
}
