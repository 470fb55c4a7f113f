/// <summary>
/// The chosen level, kept in static fields so that it outlives a scene load.
/// </summary>
public static class LevelSelector
{
    public static LevelData selectedLevel;
    public static string selectedLevelCode;
    public static string difficultyName;
    public static int currentLevel;
}
