/*
 * Drives a NavMesh enemy through three behaviours each frame. It patrols random reachable points
 * while the player is out of sight, chases when the player is inside sightRange, and stops and
 * fires projectiles inside attackRange. Range checks are sphere overlaps against the player layer.
 * alreadyAttacked together with Invoke rate-limits shots. TakeDamage lowers health and schedules
 * destruction once it reaches zero.
 */
using UnityEngine.AI;
using UnityEngine;

public class EnemyAiTutorial : MonoBehaviour
{
    public NavMeshAgent agent;
    public Transform player;
    public LayerMask whatIsGround, whatIsPlayer;
    public float health;
    public Vector3 walkPoint;
    bool walkPointSet;
    public float walkPointRange;
    public float timeBetweenAttacks;
    bool alreadyAttacked;
    public GameObject projectile;
    public float sightRange, attackRange;
    public bool playerInSightRange, playerInAttackRange;

    private void Awake()
    {
       // Requires a scene object named exactly PlayerObj; its transform becomes the chase and aim
       // target.
       player = GameObject.Find("PlayerObj").transform;
       agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    private void Update()
    {
        // These are only overlap tests on the whatIsPlayer layer, with no line-of-sight check, so
        // walls do not block detection.
        playerInSightRange = Physics.CheckSphere(transform.position, sightRange, whatIsPlayer);
        playerInAttackRange = Physics.CheckSphere(transform.position, attackRange, whatIsPlayer);

        if (!playerInSightRange) Patroling();
        if (playerInSightRange) ChasePlayer();
        // AttackPlayer runs last, so its SetDestination to the enemy's own position overrides the
        // chase destination set earlier in the same frame.
        if (playerInAttackRange) AttackPlayer();
    }

    private void Patroling()
    {
        // A failed search leaves walkPointSet false, so the next frame simply tries another random
        // point.
        if (!walkPointSet) SearchWalkPoint();

        if (walkPointSet)
            agent.SetDestination(walkPoint);

        Vector3 distanceToWalkPoint = transform.position - walkPoint;

        // The distance also counts the y difference, so the point must be within 1 unit in all
        // three axes combined before a new one is picked.
        if (distanceToWalkPoint.magnitude < 1f)
        {
            walkPointSet = false;
        }
    }

    private void SearchWalkPoint()
    {
        float randomZ = Random.Range(-walkPointRange, walkPointRange);
        float randomX = Random.Range(-walkPointRange, walkPointRange);

        walkPoint = new Vector3(transform.position.x + randomX, transform.position.y, transform.position.z + randomZ);

        // A point counts as valid only if ground lies within 2 units below it. For example, with
        // walkPointRange 10, an offset of (7, -3) is kept only if the ground layer is hit under
        // it.
        if (Physics.Raycast(walkPoint, -transform.up, 2f, whatIsGround))
            walkPointSet = true;
    }

    private void ChasePlayer()
    {
        agent.SetDestination(player.position);
    }

    private void AttackPlayer()
    {
        // make sure enemy does not move
        agent.SetDestination(transform.position);

        transform.LookAt(player);

        if (!alreadyAttacked)
        {
            // attack code
            Rigidbody rb = Instantiate(projectile, transform.position, Quaternion.identity).GetComponent<Rigidbody>();

            // The projectile prefab must carry a Rigidbody. Impulses of 32 forward and 8 up give
            // it an arcing launch along the enemy's facing, which was set by LookAt just before.
            rb.AddForce(transform.forward * 32f, ForceMode.Impulse);
            rb.AddForce(transform.up * 8f, ForceMode.Impulse);

            alreadyAttacked = true;
            // Shots are blocked until ResetAttack clears the flag; for example, timeBetweenAttacks
            // 2 allows at most one shot every 2 seconds.
            Invoke(nameof(ResetAttack), timeBetweenAttacks);
        }
    }
    private void ResetAttack()
    {
        alreadyAttacked = false;
    }

    public void TakeDamage(int damage)
    {
        health = health - damage;

        // Example: health 10 taking 4 three times goes 6, 2, -2, and the third hit schedules
        // removal 0.5 seconds later.
        if (health <= 0) Invoke(nameof(DestroyEnemy), 0.5f);
    }
    private void DestroyEnemy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows in the editor only: red marks the attack radius and yellow the sight radius.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, sightRange);
    }
}
