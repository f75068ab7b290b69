/*
 * Handles the player's collisions in the original level. Touching a Death-tagged object may add
 * one to the saved death count and then reloads scene 1. Touching a Win-tagged object loads scene
 * 2. The count lives in PlayerPrefs, so it survives the reload and the label shows it every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Death : MonoBehaviour
{
    public Text deaths;
    public int Deaths;
    public int Checkpoint;
    public GameObject platformsPrefab1;
    public GameObject fallingPlatforms;
    public void Update()
    {
        deaths.text = "Deaths: " + PlayerPrefs.GetInt("Player Deaths").ToString();
    }

    private void OnCollisionEnter2D(Collision2D collision)
        {

        if(collision.gameObject.CompareTag("Death"))
            {
                // Deaths are counted only while the settings toggle has stored saveDeaths as 1;
                // otherwise the scene still reloads but nothing is saved.
                if(PlayerPrefs.GetInt("saveDeaths") == 1)
                {
                    // This reads from PlayerPrefs rather than trusting the field, because the
                    // scene reload recreates this component with its serialized value.
                    Deaths = PlayerPrefs.GetInt("Player Deaths");
                    Deaths++;
                    Debug.Log(Deaths.ToString() + " Deaths UnSaved");
                    PlayerPrefs.SetInt("Player Deaths", Deaths);
                    Debug.Log(PlayerPrefs.GetInt("Player Deaths").ToString() + " Deaths Saved");
                }
                
                SceneManager.LoadScene(1);
            }

            if (collision.gameObject.CompareTag("Win"))
            {
                SceneManager.LoadScene(2);
            }
        }

   
}
