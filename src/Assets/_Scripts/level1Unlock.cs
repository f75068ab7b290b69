using UnityEngine;
using UnityEngine.SceneManagement;

public class level1Unlock : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any Player contact stores level one as beaten, which unlocks Level 2 in LevelsUnlocked.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerPrefs.SetInt("levelOneBeat", 1);
        }
    }
}
