/*
 * A difficulty's name, theme color and ordered list of levels.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelPack
{
    public string difficultyName;
    public Color themeColor;
    public List<LevelData> levels;
}
