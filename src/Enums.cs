/// <summary>
/// Kinds that the scenes and scripts tell apart by value; Scenes relies on member order and names,
/// such as CharactorType order for avatar indexes and ArticleType.None coming first.
/// </summary>
public enum ArticleType
{
    None,
    Adrenaline,
    PropranololHydrochlorideTablets,
    SmallKey,
    Pliers,
    GroDoorKey
}

public enum ItemType
{
    None,
    uncle,
    GroDoor,
    Painting,
    OpenDoor,
    CounterIn,
    SafePositive,
    GroceryLibrary,
    WorkTable,
    Gro2Cabinet,
    clinic_counter,
    eating,
    stairs1,
    stairs2,
    stairs3,
    stairs4,
    MountainPoint,
    RoofPoint,
    GroDoor2
}

public enum CharactorType
{
    Uncle,
    Gril,
    Sir,
    select,
    Animator
}

public enum CharactorAniType
{
    LeftMove,
    RightMove,
    UpMove,
    DownMove
}

public enum AisleStay
{
    normal,
    AisleNotRight,
    AisleNotNot,
    MoveInAisle
}

public enum Model
{
    iphone,
    ipad,
    iphoneX,
    Android1,
    Android2
}
