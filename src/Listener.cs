/*
 * Raises the static OnEnemySpawned event with this object when it starts, if anything has
 * subscribed.
 */
using UnityEngine;

public class Listener : MonoBehaviour {
	
	//event
	public delegate void EnemySpawnedEvent(GameObject enemy);
	public static event EnemySpawnedEvent OnEnemySpawned;
	
	void Start () {
		if(OnEnemySpawned!=null)
				OnEnemySpawned(this.gameObject);
	}

	public void Hey(){
	}

	void Update () {
	
	}
}
