/*
 * Finds the level after LevelSelector's selected code by walking every pack in order, and can
 * unlock that level in PlayerPrefs, select it, or both.
 */
using UnityEngine;

public class LevelForwarder : MonoBehaviour
{
    public LevelPacker packer;
    // Use this for initialization
    void Start()
    {
    }

    public void NextLevel(bool unlockNextLevel, bool gotoNextLevel)
    {
        bool foundSelected = false;
        bool done = false;
        // Running 1-based count across packs, matching the level numbers MasterLevelDisplay shows.
        int levelIndex = 0;
        for(int a = 0; a < packer.packs.Count; a++)
        {
            // Index 0 of each pack is skipped, so codes run from difficultyName+1 to
            // difficultyName+(Count-1); after Easy3 in a four-level Easy pack comes the next
            // pack's first code.
            for(int c = 1; c < packer.packs[a].levels.Count; c++)
            {
                levelIndex += 1;
                if (done == false)
                {
                    string levelCode = packer.packs[a].difficultyName + c;
                    if (foundSelected == true)
                    {
                        if (unlockNextLevel == true)
                        {
                            // Values below 1 mean locked; a completed level (2) is left as is.
                            if (PlayerPrefs.GetInt(levelCode) < 1)
                            {
                                PlayerPrefs.SetInt(levelCode, 1);
                            }
                        }

                        if (gotoNextLevel == true)
                        {
                            LevelSelector.selectedLevel = packer.packs[a].levels[c];
                            LevelSelector.selectedLevelCode = levelCode;
                            LevelSelector.currentLevel = levelIndex;
                            LevelSelector.difficultyName = packer.packs[a].difficultyName;
                        }

                        // Only the first level past the selected one is handled; if the selected
                        // code is the last overall, nothing changes.
                        done = true;
                    }
                    else if (levelCode == LevelSelector.selectedLevelCode)
                    {
                        foundSelected = true;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
