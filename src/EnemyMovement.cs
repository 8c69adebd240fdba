/*
 * Distance-triggered attacks and hit reactions. Update measures the distance to the Player-tagged
 * object each frame. When the enemy is closer than DistanceForAttack and not already attacking,
 * Update starts preAttack, which halts the agent, waits one second, shoots through EnemyShooting
 * and resumes. GotDamage halts the agent for the length of the default animation clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EnemyMovement : MonoBehaviour {

	//nav Targets
	private GameObject Player;
	public float DistanceForAttack;
	private float Distance;
	private NavMeshAgent navAgent;
	private EnemyShooting enemyShooting;
	private Animation animation;

	//WayPoints
	public List<Vector3> WayPoints;
	int CurrentWaypoint;

	//Condition
	bool move=true;
	bool weaponCooled=true;
	

	void Start () {
		WayPoints = new List<Vector3>();
		Player=GameObject.FindGameObjectWithTag("Player");
		navAgent=GetComponent<NavMeshAgent>();
		animation=gameObject.GetComponentInChildren<Animation>();
		enemyShooting=GetComponent<EnemyShooting>();
	}

	public string GetDistance(){
		return Distance.ToString();
	}
		
	void Update () {
		Distance=Vector3.Distance(Player.transform.position, transform.position);
		if(Distance<DistanceForAttack && weaponCooled){
			// preAttack clears weaponCooled before its first yield, so only one attack runs at a
			// time.
			StartCoroutine(preAttack());
		}
		if(move){
		}
	}
	

	IEnumerator preAttack(){
		move=false;
		navAgent.Stop();
		weaponCooled=false;
		yield return new WaitForSeconds(1f);
		enemyShooting.Shotting();
		move=true;
		navAgent.Resume();
		weaponCooled=true;
	}

	public void GotDamage(){
		StartCoroutine(GetDamage());
	}

	IEnumerator GetDamage(){
		move=false;
		navAgent.Stop();
		animation.Play("hit");
		yield return new WaitForSeconds(animation.clip.length);
		move=true;
		navAgent.Resume();
	}

	void PrepareForDie(){
		Destroy(gameObject);
		
		// Destroy takes effect at frame end, so the name is still readable; a name like
		// Walker(Clone) loads Prefabs/Zombie_dead/Walker.
		string prefabName=gameObject.name.Replace("(Clone)",string.Empty);
		Instantiate
			(Resources.Load("Prefabs/Zombie_dead/"+prefabName), transform.position, transform.rotation);
	}

}
