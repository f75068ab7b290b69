// Stand-in for Unity's physics, the plainest that lets the game run (boxes of each object's scale); not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine;

public enum RigidbodyType2D
{
    Dynamic, Kinematic, Static
}

public enum ForceMode
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public RigidbodyType2D bodyType;
}

// A body of unit mass: an impulse adds to its velocity.
public class Rigidbody : Component
{
    /// <summary>
    /// No gravity acts on this body, unlike Unity's Rigidbody, which uses gravity by default.
    /// </summary>
    public Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
}

public class Collider2D : Component
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
    {
        return Colliders().FirstOrDefault(c =>
        {
            Vector3 p = c.transform.position, s = c.transform.localScale;
            float dx = Math.Max(Math.Abs(point.x - p.x) - Math.Abs(s.x) / 2f, 0f);
            float dy = Math.Max(Math.Abs(point.y - p.y) - Math.Abs(s.y) / 2f, 0f);
            return (layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
        });
    }

    private static IEnumerable<Collider2D> Colliders() => Engine.Objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null);

    internal static void Step(GameObject o)
    {
        float dt = Time.deltaTime;
        Transform t = o.transform;
        NavMeshAgent agent = o.GetComponent<NavMeshAgent>();
        if (agent != null && agent.destination is Vector3 target)
        {
            Vector3 way = target - t.position;
            t.position = way.magnitude <= agent.speed * dt ? target : t.position + way.normalized * (agent.speed * dt);
        }
        Rigidbody body = o.GetComponent<Rigidbody>();
        if (body != null) t.position += body.velocity * dt;
        Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
        if (rb == null || rb.bodyType == RigidbodyType2D.Static) return;
        if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity.y -= 9.81f * dt;
        float half = Math.Abs(t.localScale.y) / 2f, bottom = t.position.y - half;
        t.position += (Vector3)rb.velocity * dt;
        // Only a dynamic body moving down is stopped, and only on a collider's top. Unity also
        // blocks sides and undersides, and sends OnCollisionEnter2D, which is never sent here.
        if (rb.bodyType != RigidbodyType2D.Dynamic || rb.velocity.y > 0f) return;
        foreach (Collider2D c in Colliders().Where(c => c.gameObject != o))
        {
            Vector3 p = c.transform.position, s = c.transform.localScale;
            float top = p.y + Math.Abs(s.y) / 2f;
            bool above = Math.Abs(t.position.x - p.x) < (Math.Abs(s.x) + Math.Abs(t.localScale.x)) / 2f;
            if (above && bottom >= top - 0.001f && t.position.y - half < top)
            {
                t.position = new Vector3(t.position.x, top + half, t.position.z);
                rb.velocity.y = 0f;
            }
        }
    }
}

public static class Physics
{
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Physics2D.OverlapCircle(position, radius, layerMask) != null;

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
    {
        for (float d = 0f; d <= maxDistance; d += 0.05f)
        {
            if (Physics2D.OverlapCircle(origin + direction * d, 0f, layerMask) != null) return true;
        }
        return false;
    }
}
