/*
 * Holds one level's number, its list of stages and its background object.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public float levelNumber;
    public List<StageData> stages;
    public GameObject background;
}
