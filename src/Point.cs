using UnityEngine;

public class Point : MonoBehaviour {

	public bool OnScreen;

	void Update () {
		Vector3 view=Camera.main.WorldToViewportPoint(transform.position);
		OnScreen=view.z>0 && view.x>=0 && view.x<=1 && view.y>=0 && view.y<=1;
	}
}
