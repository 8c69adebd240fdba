// A replacement for the eyes script of the AI asset that the game uses, written from its callers.
using UnityEngine;

public class TPSA_AI_Eyes : MonoBehaviour {

	public bool debugRaysEnabled;
	public bool PlayerInVision;
	public float viewAngle=120;
	public float viewRange=40;

	private GameObject player;
	private bool seen;

	void Start(){
		player=GameObject.Find("Player");
	}

	/// <summary>
	/// The player is in vision while he stands in front within the view angle and range and no
	/// collider stands between; the first sight sends FollowPlayer up the hierarchy.
	/// </summary>
	void Update(){
		Vector3 toPlayer=player.transform.position-transform.position;
		RaycastHit hit;
		PlayerInVision=toPlayer.magnitude<=viewRange && Vector3.Angle(transform.forward,toPlayer)<=viewAngle/2
			&& !Physics.Raycast(transform.position,toPlayer,out hit,toPlayer.magnitude);
		if(debugRaysEnabled){
			Debug.DrawRay(transform.position,toPlayer,PlayerInVision ? Color.red : Color.white);
		}
		if(PlayerInVision && !seen){
			seen=true;
			SendMessageUpwards("FollowPlayer");
		}
	}
}
