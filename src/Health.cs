using UnityEngine;

public class Health : MonoBehaviour {

	public bool isDead;
	public float health=100;
	 
	public virtual void ApplyDamage (float damage){

		// The hit that takes health to zero or below triggers Death.
		health-=damage;
		if(health<=0){
			Death();
		}
	}

	public virtual void Death(){
		isDead=true;
	}

	public virtual void GetHeal(float heal){
		if(!isDead){
			health+=heal;
		}
	}
}
