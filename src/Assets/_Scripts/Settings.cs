/*
 * Runs the settings panel. Its two toggles flip the saveTime and saveDeaths flags in PlayerPrefs.
 * Update redraws the check labels from those stored values every frame, so PlayerPrefs is the
 * source of truth. openSettings and closeSettings swap which of the panel and its button is
 * visible. Other scripts read these same keys to decide whether to keep time and death counts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Settings : MonoBehaviour
{
    public GameObject settingsMenu;
    public GameObject settingsButton;

    public TMP_Text saveTimeCheck;
    public TMP_Text saveDeathsCheck;
    /// <summary>
    /// These static copies are shared by every Settings instance and outlive scene loads, unlike
    /// the per-instance fields.
    /// </summary>
    public static bool saveTimeBool;
    public static bool saveDeathsBool;

    public bool clicked;

    // Update is called once per frame
    public void Update()
    {
        // Only stored values of 1 or 0 change the labels; a missing key reads as 0 and shows an
        // empty label.
        if (PlayerPrefs.GetInt("saveTime") == 1)
        {
            saveTimeCheck.text = "X";
        }

        if (PlayerPrefs.GetInt("saveTime") == 0)
        {
            saveTimeCheck.text = "";
        }

        if (PlayerPrefs.GetInt("saveDeaths") == 1)
        {
            saveDeathsCheck.text = "X";
        }

        if (PlayerPrefs.GetInt("saveDeaths") == 0)
        {
            saveDeathsCheck.text = "";
        }
    }

    public void openSettings()
    {
        settingsButton.SetActive(false);
        settingsMenu.SetActive(true);

    }

    public void closeSettings()
    {
        settingsButton.SetActive(true);
        settingsMenu.SetActive(false);
    }

    public void SaveTimeOn()
    {
        clicked = true;
        // clicked keeps each press to a single flip: the branch that runs clears it, so the next
        // check cannot flip the value back.
        if (PlayerPrefs.GetInt("saveTime") == 1 && clicked)
        {
            PlayerPrefs.SetInt("saveTime", 0);
            saveTimeCheck.text = "X";
            saveTimeBool = true;
            // The label set here lasts only until the next Update redraws it from the stored
            // value.
            clicked = false;
        }
        if (PlayerPrefs.GetInt("saveTime") == 0 && clicked)
        {
            PlayerPrefs.SetInt("saveTime", 1);
            saveTimeCheck.text = "";
            saveTimeBool = false;
            clicked = false;
        }
    }

    public void SaveDeaths()
    {
        clicked = true;
        if (PlayerPrefs.GetInt("saveDeaths") == 1 && clicked)
        {
            PlayerPrefs.SetInt("saveDeaths", 0);
            // Turning death saving off also zeroes both levels' saved death counts.
            PlayerPrefs.SetInt("Player Deaths", 0);
            PlayerPrefs.SetInt("Player Deaths1", 0);
            saveDeathsCheck.text = "X";
            saveDeathsBool = true;
            clicked = false;
        }
        if (PlayerPrefs.GetInt("saveDeaths") == 0 && clicked)
        {
            PlayerPrefs.SetInt("saveDeaths", 1);
            saveDeathsCheck.text = "";
            saveDeathsBool = false;
            clicked = false;
        }
    }
} 
