/// <summary>
/// One stage of a level, listed in LevelData.stages.
/// </summary>
[System.Serializable]
public class StageData
{
}
