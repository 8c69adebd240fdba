using UnityEngine;

public class WeaponSelector : MonoBehaviour {

	private GameController gameC;

	// The children of this object are the player's weapons.
	void Start () {
		gameC=GameObject.Find("GameController").GetComponent<GameController>();
		gameC.SetWeapons(transform.childCount);
	}

	/// <summary>
	/// Sent by GameController.ChangeWeapon: shows that weapon, hides the others and makes it the one that fires.
	/// </summary>
	void SetWeapon(int number){
		for(int i=0; i<transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(i==number);
		}
		gameC.gun=transform.GetChild(number).GetComponent<Gun>();
	}
}
