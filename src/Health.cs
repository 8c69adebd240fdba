using UnityEngine;

public class Health : MonoBehaviour {

	public bool isDead;
	public float health=100;
	 
	public virtual void ApplyDamage (float damage){

		// Damage taken at zero or below triggers Death and subtracts nothing, so the hit that
		// takes health to zero does not kill yet.
		if(health<=0){
			Death();
			return;
		}
		health-=damage;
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
