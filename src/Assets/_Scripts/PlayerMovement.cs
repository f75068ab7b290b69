/*
 * Moves a 2D player with a Rigidbody2D. Pressing A or D sets a horizontal direction that stays
 * until a Stop-tagged collider clears it. FixedUpdate turns that direction into velocity every
 * physics step. Flip mirrors the sprite to face the current direction. Jump and the Up-tagged
 * bounce change only vertical velocity, and keys act on release through GetKeyUp.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float speed = 8f;
    private float jumpingPower = 24f;
    private bool isFacingRight = true;
    private float horizontal;
    public bool buttonClicked;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;


    void Update()
    {
        // The action fires when the key is let go, not when it is pressed.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Jump();
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            MoveLeft();
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            MoveRight();
        }

        Flip();

    }


    private void FixedUpdate()
    {
        // This keeps applying the held direction, for example -1 times 8 gives -8 units per second
        // to the left, while gravity keeps control of y.
        rb.velocity = new Vector2(horizontal * speed, rb.velocity.y);
    }

    private bool IsGrounded()
    {
        // The player counts as grounded when any groundLayer collider overlaps a 0.1-unit circle
        // at groundCheck.
        return Physics2D.OverlapCircle(groundCheck.position, 0.1f, groundLayer);
    }

    public void Flip()
    {
        // The mirror happens only when the direction disagrees with the facing, so repeated calls
        // while moving the same way change nothing.
        if (isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1f;
            transform.localScale = localScale;
        }
    }

    public void MoveLeft()
    {
        horizontal = -1f;
        Debug.Log(horizontal);
        Flip();
        rb.velocity = new Vector2(horizontal * speed, rb.velocity.y);
    }

    public void MoveRight()
    {
        rb.velocity = new Vector2(horizontal * speed, rb.velocity.y); 
        horizontal = 1f;
        Debug.Log(horizontal);
        Flip();
        
    }

    public void Jump()
    {
        if (IsGrounded())
        {
            // From the ground, y becomes 24, and the next check then halves it to 12 in the same
            // call.
            rb.velocity = new Vector2(rb.velocity.x, jumpingPower);
        }

        // When the player is airborne and still rising, each call halves the upward speed, for
        // example from 10 to 5.
        if (rb.velocity.y > 0f)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Stop"))
        {
           Stop();
        }

        if (collision.gameObject.CompareTag("Up"))
        {
            rb.velocity = new Vector2(rb.velocity.x, 30f);
        }
    }

    public void Stop()
    {
        // The direction is cleared as well, so FixedUpdate keeps the player stopped afterwards.
        rb.velocity = new Vector2(horizontal * 0f, rb.velocity.y);
        horizontal = 0;
        Debug.Log(horizontal);
    }
}
