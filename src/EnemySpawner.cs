/*
 * Every three seconds, spawns one random enemy prefab at the first child point whose Point reports
 * it is off screen, adding Enemy so its required components come with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {

	int counter;
	public GameObject[] EnemyPrefab;
	public List<GameObject> Points;
	private GameObject Player;
	private float timer=3.0f;
	public bool OnScreen;

	// Use this for initialization
	void Start () {
		counter=0;
		foreach(Transform tr in this.transform){
			Points.Add(tr.gameObject);
		}
	}

	void Update(){
		timer-=Time.deltaTime;
		SpawnZombie();
	}

	public void SpawnZombie(){
		if(timer<0){
			Spawn();		
		}
	}

	public void Spawn(){
		foreach(GameObject obj in Points){
			if(!obj.GetComponent<Point>().OnScreen){
				
				int index=Random.Range(0,EnemyPrefab.Length);
				GameObject personInstance = Instantiate(EnemyPrefab[index],obj.transform.position,Quaternion.identity) as GameObject;
				personInstance.AddComponent<Enemy>();
					
				counter++;
				timer=3.0f;
				// If every point is on screen nothing spawns and the timer stays negative, so
				// Spawn retries each frame.
				break;
			}
		}
	}
}
