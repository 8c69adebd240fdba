using UnityEngine;
using System.Collections;

public class EnemyShooting : MonoBehaviour {

	public bool CanFire = false;

	private GameObject Player;
	private PlayerHealth playerHealth;
	private TPSA_AI_Eyes eyes;

	//Condition
	bool weaponCooled=true;

	private Animator animation;

	void Start(){
		Player=GameObject.Find("Player");
		playerHealth=Player.GetComponent<PlayerHealth>();
		eyes=GetComponentInChildren<TPSA_AI_Eyes>();
		animation=GetComponentInChildren<Animator>(); 
		CanFire=true;
		weaponCooled=true;
	}

	/// <summary>
	/// The shot fires after a fixed 1 second windup, and weaponCooled blocks any overlapping
	/// windup.
	/// </summary>
	IEnumerator preAttack(){

		transform.LookAt(Player.transform);
		weaponCooled=false;

		//animation
		animation.SetBool("Shoot_b",true);
		animation.SetFloat("Head_Horizontal_f",-0.5f);
		animation.SetFloat("Body_Horizontal_f",0.5f);

		yield return new WaitForSeconds(1f);
		Shotting();
		// The aiming pose is cleared when firing is off or the player is out of sight.
		if(!CanFire || !eyes.PlayerInVision){
			animation.SetBool("Shoot_b",false);
			animation.SetFloat("Head_Horizontal_f",0);
			animation.SetFloat("Body_Horizontal_f",0);
		}
		weaponCooled=true;
	}

	void Update(){
		try{
			if(weaponCooled && eyes.PlayerInVision && CanFire){	
				StartCoroutine(preAttack());
			}
		}
		catch(System.Exception e){
			Debug.Log(e.Message+" in "+gameObject.name);
		}	
	}

	public void Shotting(){
		// BroadcastMessage reaches Enemy.Attack on this object and on any child that has an Attack
		// method.
		BroadcastMessage("Attack");
	}
}
