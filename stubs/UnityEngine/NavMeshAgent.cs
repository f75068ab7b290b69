// Stand-in for Unity's NavMeshAgent: the physics step walks it straight to its destination; not Unity.
namespace UnityEngine.AI;

public class NavMeshAgent : Component
{
    public float speed = 3.5f;
    internal Vector3? destination;

    /// <summary>
    /// Returns nothing here; Unity's returns whether the request succeeded.
    /// </summary>
    public void SetDestination(Vector3 target) => destination = target;
}
