/*
 * Holds all level packs and counts completed levels from PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelPacker : MonoBehaviour
{
    public List<LevelPack> packs;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public int GetTotalStars()
    {
        int starCount = 0;

        for (int a = 0; a < packs.Count; a++)
        {
            // Starts at 1 like the level codes; a stored value of 2 marks a completed level and
            // earns one star.
            for (int c = 1; c < packs[a].levels.Count; c++)
            {
                string levelCode = packs[a].difficultyName + c;
                if (PlayerPrefs.GetInt(levelCode) == 2)
                {
                    starCount += 1;
                }
            }
        }

        return starCount;
    }
}
