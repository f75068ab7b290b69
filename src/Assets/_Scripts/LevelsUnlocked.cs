/*
 * Runs the level-select screen. Start reads the beaten flags from PlayerPrefs once, and Update
 * tints the Level2 and Level3 images each frame to show whether they are open. The start methods
 * load each level's scene and record its number in the "level" preference, which the win screen
 * later reads to replay or reset.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelsUnlocked : MonoBehaviour
{
    [SerializeField] public Image Level2;
    [SerializeField] public Image Level3;

    public int level;

    [SerializeField] public Color Unlocked;
    [SerializeField] public Color Locked;
    [SerializeField] public int levelOneBeat;
    [SerializeField] public int levelTwoBeat;

    private void Start()
    {
        
        // Missing keys read as 0, so on a fresh install both later levels show as locked.
        levelOneBeat = PlayerPrefs.GetInt("levelOneBeat");
        levelTwoBeat = PlayerPrefs.GetInt("levelTwoBeat");
    }

    private void Update()
    {
       
       // Only the values 1 and 0 change the tint; any other stored value leaves the image colour
       // as it was.
       if(levelOneBeat == 1)
        {
            Level2.color = Unlocked;
        }
        if (levelOneBeat == 0)
        {
            Level2.color = Locked;
        }
        if (levelTwoBeat == 1)
        {
            Level3.color = Unlocked;
        }
        if (levelTwoBeat == 0)
        {
            Level3.color = Locked;
        }
    }

    public void StartOriginalLevel()
    {
        SceneManager.LoadScene(1);
        // Saving after LoadScene still works, because the scene switch happens only at the end of
        // the frame.
        PlayerPrefs.SetInt("level", 0);
    }

    public void StartLevel1()
    {
        SceneManager.LoadScene(4);
        PlayerPrefs.SetInt("level", 1);
    }

    public void StartLevel2()
    {
        // Level 2 opens only after the first level's goal has stored levelOneBeat as 1; otherwise
        // the click does nothing.
        if(levelOneBeat == 1)
        {
            SceneManager.LoadScene(5);
            PlayerPrefs.SetInt("level", 2);
        } 
    }

    public void StartLevel3()
    {
        if(levelTwoBeat == 1)
        {
            SceneManager.LoadScene(6);
            PlayerPrefs.SetInt("level", 3);
        }
        
    }
}
