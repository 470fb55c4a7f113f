/*
 * Plain serializable record holding one character's name, required stars, prefab, avatar and
 * stats.
 */
using UnityEngine;

/// <summary>
/// Lets Unity save these fields and edit them in the Inspector.
/// </summary>
[System.Serializable]
public class CharacterDisplayData
{
    public string characterName;
    public int starNeeded;
    public GameObject character;
    public Sprite avatar;
    public int attack;
    public int defense;
    public int speed;
}
