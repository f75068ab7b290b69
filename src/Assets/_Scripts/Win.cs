/*
 * Handles the win screen's buttons. It uses the stored "level" number to reload the right scene
 * and to clear that level's saved timer and death count. Level 0 maps to scene 1 and level 1 to
 * scene 4; any other number loads nothing and clears nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Win : MonoBehaviour
{
    public int level;

    public void Again()
    {
        if(PlayerPrefs.GetInt("level") == 0)
        {
            SceneManager.LoadScene(1);
        }
        if (PlayerPrefs.GetInt("level") == 1)
        {
            SceneManager.LoadScene(4);
        }
        // Reset still runs after the LoadScene call, because the scene changes only at the end of
        // the frame.
        Reset();
    }

    public void Levels()
    {
        Reset();
        SceneManager.LoadScene(3);
    }

    public void Quit()
    {
        Reset();
        Application.Quit();
    }

    /// <summary>
    /// Each level keeps its time and deaths under separate keys, so only the finished level's
    /// progress is cleared.
    /// </summary>
    public void Reset()
    {
        if (PlayerPrefs.GetInt("level") == 0)
        {
            PlayerPrefs.SetFloat("Timer", 0f);
            PlayerPrefs.SetInt("Player Deaths", 0);
        }
        if (PlayerPrefs.GetInt("level") == 1)
        {
            PlayerPrefs.SetFloat("Timer1", 0f);
            PlayerPrefs.SetInt("Player Deaths1", 0);
        }
    }
}
