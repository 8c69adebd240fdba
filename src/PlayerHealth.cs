using UnityEngine;

public class PlayerHealth : Health {

	/// <summary>
	/// The player's death ends the level through GameController.Lose.
	/// </summary>
	public override void Death(){
		base.Death();
		GameObject.Find("GameController").GetComponent<GameController>().Lose();
	}
}
