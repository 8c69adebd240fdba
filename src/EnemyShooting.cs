/*
 * Fires the enemy at the player. Update starts preAttack whenever NPC has set CanFire by distance,
 * the weapon is cooled and the eye component sees the player. preAttack turns to face the player,
 * sets the aiming pose and after one second broadcasts Attack, so Enemy.Attack deals the damage.
 */
using UnityEngine;
using System.Collections;

public class EnemyShooting : MonoBehaviour {

	public bool CanFire = false;

	private GameObject Player;
	private PlayerHealth playerHealth;
	private TPSA_AI_Eyes eyes;

	//Condition
	bool weaponCooled=true;

	private Animator animator;

	void Start(){
		Player=GameObject.Find("Player");
		playerHealth=Player.GetComponent<PlayerHealth>();
		eyes=GetComponentInChildren<TPSA_AI_Eyes>();
		animator=GetComponentInChildren<Animator>(); 
		CanFire=true;
		weaponCooled=true;
	}

	IEnumerator preAttack(){

		transform.LookAt(Player.transform);
		weaponCooled=false;

		//animation
		animator.SetBool("Shoot_b",true);
		animator.SetFloat("Head_Horizontal_f",-0.5f);
		animator.SetFloat("Body_Horizontal_f",0.5f);

		yield return new WaitForSeconds(1f);
		Shotting();
		// The aiming pose is cleared when firing is off or the player is out of sight.
		if(!CanFire || !eyes.PlayerInVision){
			animator.SetBool("Shoot_b",false);
			animator.SetFloat("Head_Horizontal_f",0);
			animator.SetFloat("Body_Horizontal_f",0);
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
			// An exception, such as a missing eye component, is logged with the object's name.
			Debug.Log(e.Message+" in "+gameObject.name);
		}	
	}

	public void Shotting(){
		BroadcastMessage("Attack");
	}
}
