using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuAnimation : MonoBehaviour
{
    public Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = new Vector2(6f, rb.velocity.y);
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = new Vector2(6f, rb.velocity.y);

        // Passing x=19 wraps back to (-20, 2), so the run loops across the menu.
        if (transform.position.x > 19f)
        {
            transform.position = new Vector2(-20, 2);
        }

        // The jump fires only on a frame where x equals -1 exactly.
        if(transform.position.x == -1)
        {
            rb.velocity = new Vector2(rb.velocity.x, 24f);
        }
    }

    public void StartGame()
    {
        SceneManager.LoadScene(3);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
