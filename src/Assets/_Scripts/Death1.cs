/*
 * Does the same collision handling as the original level's script, but keeps its own count under
 * "Player Deaths1" and reloads scene 4 on death. The Win tag still leads to scene 2. Keeping a
 * separate key lets each level track its deaths on its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Death1 : MonoBehaviour
{
    public Text deaths;
    public int Deaths1;
    public int Checkpoint;
    public GameObject platformsPrefab1;
    public GameObject fallingPlatforms;
    public void Update()
    {
        deaths.text = "Deaths: " + PlayerPrefs.GetInt("Player Deaths1").ToString();
    }

    private void OnCollisionEnter2D(Collision2D collision)
        {

        if(collision.gameObject.CompareTag("Death"))
            {
                // This uses the same saveDeaths switch as the other level, so one setting controls
                // both counters.
                if(PlayerPrefs.GetInt("saveDeaths") == 1)
                {
                    // The stored value is the source of truth, since the reload to scene 4
                    // rebuilds this object. For example, a stored 3 becomes 4 here before the
                    // reload.
                    Deaths1 = PlayerPrefs.GetInt("Player Deaths1");
                    Deaths1++;
                    Debug.Log(Deaths1.ToString() + " Deaths UnSaved");
                    PlayerPrefs.SetInt("Player Deaths1", Deaths1);
                    Debug.Log(PlayerPrefs.GetInt("Player Deaths1").ToString() + " Deaths Saved");
                }
                SceneManager.LoadScene(4);
            }

            if (collision.gameObject.CompareTag("Win"))
            {
                SceneManager.LoadScene(2);
            }
        }

   
}
