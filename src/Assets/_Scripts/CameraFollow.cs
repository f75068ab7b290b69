/*
 * Eases the camera every frame toward the target's position plus a fixed offset, using SmoothDamp
 * to soften the motion.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform target;
    /// <summary>
    /// The -10 on z keeps the camera behind the 2D play plane.
    /// </summary>
    private Vector3 offset = new Vector3(0f, 0f, -10f);
    private float smoothTime = 0.25f;
    /// <summary>
    /// SmoothDamp reads and updates this through ref, so it must persist between frames.
    /// </summary>
    private Vector3 velocity = Vector3.zero;


    void Update()
    {
        Vector3 targetPosition = target.position + offset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
    }
}
