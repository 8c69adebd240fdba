/*
 * Shows the ammo text: Gun sends the count through AmmoInfo each frame and Update prefixes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAmmo : MonoBehaviour {

private Text AmmoLabel;

private string _text=string.Empty;

	void Start () {
		AmmoLabel=GetComponent<Text>();
	}


	void AmmoInfo(string text){
		_text=text;
	}

	void Update () {
		AmmoLabel.text="Ammo: "+_text;
	}
}
