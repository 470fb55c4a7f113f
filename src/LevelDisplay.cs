/*
 * Drives one level button in the level menu. ChangeData stores a level's code, difficulty, number
 * and data, and sets the button, star and animation from its unlocked and completed flags.
 * PlayLevel hands what ChangeData last stored to LevelSelector's static fields, then loads
 * character selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDisplay : MonoBehaviour
{
    public string displayName;
    public string levelCode;
    public string difficulty;
    public int level;
    public bool unlocked;
    public bool completed;
    public GameObject levelObject;
    public Text levelDisplayTxt;
    public GameObject levelCompleteStar;
    public Button levelButton;
    public Animator anim;
    public LevelData levelData;
    public SceneMover mover;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeData(string displayName, string levelCode, string difficulty, int level, bool unlocked, bool completed, LevelData levelData)
    {
        this.displayName = displayName;
        this.unlocked = unlocked;
        this.completed = completed;
        this.level = level;
        this.levelCode = levelCode;
        this.difficulty = difficulty;
        this.levelData = levelData;

        levelDisplayTxt.text = displayName;

        // A locked level's button can't be pressed, so PlayLevel can't be reached through it.
        if (unlocked == true)
        {
            levelButton.interactable = true;
        }
        else
        {
            levelButton.interactable = false;
        }

        if(completed == true)
        {
            levelCompleteStar.SetActive(true);
        }
        else
        {
            levelCompleteStar.SetActive(false);
        }

        // Only the unlocked-and-not-completed state turns on the enlarge animation; locked or
        // completed levels turn it off.
        if(unlocked == true && completed == false)
        {
            anim.SetBool("play enlarge", true);
        }
        else
        {
            anim.SetBool("play enlarge", false);
        }
    }

    public void PlayLevel()
    {
        // The static fields carry the choice across the scene change.
        LevelSelector.selectedLevel = levelData;
        LevelSelector.selectedLevelCode = levelCode;
        LevelSelector.difficultyName = difficulty;
        LevelSelector.currentLevel = level;
        mover.MoveToScene("Character Selection");
    }
}
