/*
 * When the player lands on the platform, a coroutine waits fallDelay seconds, then turns the
 * Rigidbody2D dynamic so gravity pulls it down. The object is destroyed destroyDelay seconds after
 * that, so with the defaults it falls at 1 second and disappears at 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatforms : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;

    private float fallDelay = 1f;
    private float destroyDelay = 2f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            StartCoroutine(Fall());
        }
    }

    private IEnumerator Fall()
     {
        yield return new WaitForSeconds(fallDelay);
        // The body must start non-dynamic in the scene; switching it to Dynamic is what makes it
        // begin to fall.
        rb.bodyType = RigidbodyType2D.Dynamic;
        Destroy(gameObject, destroyDelay);
     }
}
