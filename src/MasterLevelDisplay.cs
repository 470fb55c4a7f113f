/*
 * Shows one difficulty's levels at a time on the level menu and switches between difficulties. The
 * chosen difficulty index is saved in PlayerPrefs. Next and Previous wrap that index around the
 * pack list, start a swipe animation, and refresh the slots from PlayerPrefs halfway through the
 * swipe.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MasterLevelDisplay : MonoBehaviour
{
    public List<LevelDisplay> levelDisplay;
    public Image titleImage;
    public Text titleText;
    public Animator anim;
    public int activeDifficulty;
    public LevelPacker packer;
    // Use this for initialization
    void Start()
    {
        activeDifficulty = PlayerPrefs.GetInt("ActiveDifficulty");

        // Unlocks the first pack's first level when it has no stored value.
        if(PlayerPrefs.GetInt(packer.packs[0].difficultyName + "1") == 0)
        {
            PlayerPrefs.SetInt(packer.packs[0].difficultyName + "1", 1);
        }

        RefreshData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Next()
    {
        // A pending AnimationFinish call acts as a 0.5-second lock, so presses during a swipe are
        // ignored.
        if(!IsInvoking("AnimationFinish"))
        {
            activeDifficulty += 1;
            if(activeDifficulty >= packer.packs.Count)
            {
                activeDifficulty = 0;
            }
            PlayerPrefs.SetInt("ActiveDifficulty", activeDifficulty);
            anim.SetTrigger("swipe left");
            // Refreshing at 0.25 s swaps the slot contents mid-swipe.
            Invoke("RefreshData", 0.25f);
            Invoke("AnimationFinish", 0.5f);
        }
    }

    public void Previous()
    {
        if (!IsInvoking("AnimationFinish"))
        {
            activeDifficulty -= 1;
            if(activeDifficulty < 0)
            {
                activeDifficulty = packer.packs.Count - 1;
            }
            PlayerPrefs.SetInt("ActiveDifficulty", activeDifficulty);
            anim.SetTrigger("swipe right");
            Invoke("RefreshData", 0.25f);
            Invoke("AnimationFinish", 0.5f);
        }
    }

    public void RefreshData()
    {
        // Slot 0 is unused; each pack needs at least as many levels as there are display slots,
        // since levels[a] is read for every slot.
        for (int a = 1; a < levelDisplay.Count; a++)
        {
            string levelCode = packer.packs[activeDifficulty].difficultyName + a;

            int unlockValue = PlayerPrefs.GetInt(levelCode);
            bool unlocked = false;
            bool completed = false;
            if (unlockValue >= 1)
            {
                unlocked = true;
            }
            if (unlockValue >= 2)
            {
                completed = true;
            }
            int levelCount = 0;

            if(activeDifficulty > 0)
            {
                for(int b = 0; b < activeDifficulty; b++)
                {
                    // Offset from earlier packs' playable levels: with 6-level packs and
                    // activeDifficulty 2, levelCount is 10 and slot 1 shows 11.
                    levelCount += packer.packs[b].levels.Count - 1;
                }
            }

            levelDisplay[a].ChangeData((a + levelCount).ToString(), levelCode, packer.packs[activeDifficulty].difficultyName, (a + levelCount), unlocked, completed, packer.packs[activeDifficulty].levels[a]);
        }

        titleText.text = packer.packs[activeDifficulty].difficultyName;
        titleImage.color = packer.packs[activeDifficulty].themeColor;
    }

    private void AnimationFinish()
    {
    }
}
