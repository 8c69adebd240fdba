/*
 * Navigation and fire permission for an enemy. Start randomizes agent speed and avoidance
 * priority. FixedUpdate feeds the agent's speed to the animator and either chases the player or
 * wanders. It sets EnemyShooting.CanFire true only while the enemy is alive and closer than the
 * agent's stopping distance. Wandering picks a random point inside the box around all nav-mesh
 * vertices, computed once, and snaps it onto the mesh.
 */
using System;
using UnityEngine;

public class NPC : MonoBehaviour
{
    protected NavMeshAgent navMeshAgent;    
	private EnemyShooting enemyShooting;    
	private GameObject Player;
	private TPSA_AI_Eyes eyes;

    public bool follow_player;

    private float Distance;
    private float DistanceForAttack=15;

    private float boundsSize = float.NegativeInfinity;
    private Vector3 minBoundsPoint, maxBoundsPoint;
	private Animator animator;

    private Enemy enemy;
    private bool dead;

    protected virtual void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        navMeshAgent.speed = UnityEngine.Random.Range(4f, 7f);
        // Integer Range excludes the upper bound, so priorities run 0 to 99.
        navMeshAgent.avoidancePriority = UnityEngine.Random.Range(0, 100);
		Player=GameObject.Find("Player");
		eyes=GetComponent<TPSA_AI_Eyes>();
		animator=GetComponentInChildren<Animator>();
		enemyShooting=GetComponent<EnemyShooting>();
        enemy = GetComponent<Enemy>();
    }

    private void FollowPlayer()
    {
        follow_player = true;
    }

	protected virtual void FixedUpdate()
    {
		animator.SetFloat("Speed_f",navMeshAgent.velocity.magnitude);

        // While a path is still being computed the rest is skipped, including the CanFire update.
        if (navMeshAgent.pathPending) return;

        if (!follow_player)
        {
            MuckAbout();
        }
        else
        {
            // The path is rebuilt every physics step so the agent tracks the player's current
            // position.
            navMeshAgent.ResetPath();
            navMeshAgent.SetDestination(Player.transform.position);
            navMeshAgent.Resume();
        }
		
        if (enemy.isDead)
        {
            navMeshAgent.Stop();
            enemyShooting.CanFire = false;
        }
        else
        {
            Distance = Vector3.Distance(Player.transform.position, transform.position);
            if (Distance < navMeshAgent.stoppingDistance)
            {
                enemyShooting.CanFire = true;
            }
            else
            {
                enemyShooting.CanFire = false;
            }
        }
    }

	protected virtual void MuckAbout()
    {
        // Zero desired velocity means the agent has arrived or has no path, so a new wander target
        // is chosen.
        if (navMeshAgent.desiredVelocity.magnitude == 0)
        {
            navMeshAgent.SetDestination(GetRandomTargetPoint());
        }
    }
    
    private Vector3 GetRandomTargetPoint()
    {
        // boundsSize starts at negative infinity as a not-yet-computed marker, so the vertex scan
        // runs once.
        if (boundsSize < 0)
        {
            // initialize bounds so we can calculate a point on nav mesh to send to
            minBoundsPoint = Vector3.one*float.PositiveInfinity;
            // Starting min at positive and max at negative infinity makes the first vertex set
            // both.
            maxBoundsPoint = -minBoundsPoint;

            foreach (var v in NavMesh.CalculateTriangulation().vertices)
            {
                if (minBoundsPoint.x > v.x) minBoundsPoint = new Vector3(v.x, minBoundsPoint.y, minBoundsPoint.z);
                if (minBoundsPoint.y > v.y) minBoundsPoint = new Vector3(minBoundsPoint.x, v.y, minBoundsPoint.z);
                if (minBoundsPoint.z > v.z) minBoundsPoint = new Vector3(minBoundsPoint.x, minBoundsPoint.y, v.z);
                if (maxBoundsPoint.x < v.x) maxBoundsPoint = new Vector3(v.x, maxBoundsPoint.y, maxBoundsPoint.z);
                if (maxBoundsPoint.y < v.y) maxBoundsPoint = new Vector3(maxBoundsPoint.x, v.y, maxBoundsPoint.z);
                if (maxBoundsPoint.z < v.z) maxBoundsPoint = new Vector3(maxBoundsPoint.x, maxBoundsPoint.y, v.z);
            }
            boundsSize = Vector3.Distance(minBoundsPoint, maxBoundsPoint);
        }
        var randomPoint = new Vector3(UnityEngine.Random.Range(minBoundsPoint.x, maxBoundsPoint.x),
                                        UnityEngine.Random.Range(minBoundsPoint.y, maxBoundsPoint.y),
                                        UnityEngine.Random.Range(minBoundsPoint.z, maxBoundsPoint.z));
        NavMeshHit hit;
        // Search radius equals the box diagonal, e.g. min (0,0,0) and max (30,2,40) give about 50;
        // area mask 1 selects the first nav-mesh area.
        NavMesh.SamplePosition(randomPoint, out hit, boundsSize, 1);
        return hit.position;
    }
}
