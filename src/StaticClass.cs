/// <summary>
/// Values that outlive scene loads: the menu scene sets them and the game scene reads them.
/// </summary>
public static class StaticClass
{
    // 1-based; it starts at 1 so LevelNext before any level button plays level 1.
    public static int levelIndex = 1;
    public static int characterIndex;
    public static int carsdestroyed;
    public static float music;
    public static float sensitivity;
}
