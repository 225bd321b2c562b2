/// <summary>
/// Names of the room themes that CollectionThemesData groups collections by.
/// </summary>
public enum RoomThemeName
{
    Default,
    Storage
}
