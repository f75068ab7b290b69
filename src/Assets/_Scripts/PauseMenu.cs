/*
 * Toggles pause with Escape and pauses automatically when the window loses focus. It pauses by
 * setting Time.timeScale to 0 and showing the pause menu. The restart methods reload a level's
 * scene, zero that level's on-screen timer from the Timer or Level1Timer component on the same
 * GameObject, and then resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public Timer timer;
    public Level1Timer timer1;
    public bool isPaused;
    public bool pauseBool;
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public GameObject controls;

    // Start is called before the first frame update
    void Start()
    {
        timer = GetComponent<Timer>();
        timer1 = GetComponent<Level1Timer>();
        // timeScale is global and survives scene loads, so forcing it back to 1 here keeps a scene
        // entered while paused from starting frozen.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Clearing pauseBool after the first branch stops the second check from undoing the
            // pause on the same key press.
            pauseBool = true;
            if (!isPaused && pauseBool)
            {
                Pause();
                pauseBool = false;
            }
            if (isPaused && pauseBool)
            {
                Resume();
                pauseBool = false;
            }
        }
    }
    void OnApplicationFocus(bool hasFocus)
     {
         // This only pauses; regaining focus leaves the game paused until the player resumes it.
         if(!hasFocus)
         {
             Pause();
         }
     }

    public void Pause()
    {
        Time.timeScale = 0f;
        pauseMenu.SetActive(true);
        isPaused = true;
        
     }

    public void Resume()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        isPaused = false;
    }

    public void Restart1()
    {
        SceneManager.LoadScene(1);
        // This runs on the current scene's timer before the load takes effect at the end of the
        // frame, and Resume restores timeScale after the pause.
        timer.val = 0f;
        Resume();
    }

    public void Restart2()
    {
        SceneManager.LoadScene(4);
        timer1.val1 = 0f;
        Resume();
    }

    public void Quit()
    {
        SceneManager.LoadScene(0);
        // Restores normal time so the scene at index 0 does not open frozen.
        Time.timeScale = 1f;
    }
}
