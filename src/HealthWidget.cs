/*
 * Player health display: each frame it maps PlayerHealth.health onto the slider as a 0–1 fraction
 * and, below 70, enables the shadow and the live icon's animator as a warning.
 */
using UnityEngine;

public class HealthWidget : MonoBehaviour {

	private GameObject player;
	public UnityEngine.UI.Slider hp_bar;
	private float _health;
	public UnityEngine.UI.Image shadow;
    public GameObject Live_icon;
    private Animator animator;

    PlayerHealth playerHealth;

	void Start(){
		player=GameObject.Find ("Player");
		playerHealth=player.GetComponent<PlayerHealth>();
		shadow.enabled = false;
        animator=Live_icon.GetComponent<Animator>();
	}

	void GetHP(float health){
		_health = health;
	}

	void GoAnimation(){
		shadow.enabled = true;
        animator.enabled=true;

	}

	void TurnOffAnimation(){
		shadow.enabled = false;
        animator.enabled=false;

        RectTransform rt=Live_icon.GetComponent<RectTransform>();
        // Resets whatever scale the icon's animation left behind.
        rt.localScale=Vector3.one;
	}

	void Update () {
		// Assumes a 100-point scale: health 45 gives 0.45.
		hp_bar.value=playerHealth.health/100;
		if(playerHealth.health<70){
            GoAnimation();   
		}
		else{
			TurnOffAnimation();   
		}
	}
}
