/*
 * Hitscan rifle driven by GameController's fire button. Fire casts a ray from the main camera up
 * to 10000 units, and Attack, gated by a cooldown timer, plays the shot, spends a round and deals
 * 40 damage to the Enemy above any Enemy-tagged collider. Update reloads automatically at zero
 * ammo and sends the count to the AmmoLabel object each frame. A reload blocks firing for 1.9
 * seconds, then refills to MaxAmmo.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour 
{
    private Animator animator;
	int Ammo=30;
	public int MaxAmmo=30;
    bool weaponCooled=true;
    private Transform cam;
    private GameObject AmmoLabel;

    private bool isReloading;
    private AudioSource audioSource;
    public AudioClip fireClip;
    public AudioClip ClipRemove;
    public AudioClip InsertMag;

    float timer=0.3f;
    private bool CanFire=true;

    void Start(){
		Ammo=MaxAmmo;
        animator=GameObject.Find("Player").GetComponent<Animator>();
        AmmoLabel=GameObject.Find("AmmoLabel");
        audioSource=GetComponent<AudioSource>();
        cam = Camera.main.transform;

    }



    public void Fire(){
        if(!isReloading && CanFire)
        {
            if(Ammo > 0 && CanFire)
            {
                RaycastHit hit;
                if(Physics.Raycast(cam.position, cam.TransformDirection(Vector3.forward),
                                   out hit,10000))
                {
                    Attack(hit);
                }
            }
        }
    }

    public void FireBtnUp(){
        animator.SetBool("FullAuto_b",false);
        animator.SetBool("Shoot_b",false);
    }

    void Update(){
        timer-=Time.deltaTime;
        if(Ammo<=0 && !isReloading){
            Reload();
        }

        AmmoLabel.SendMessage("AmmoInfo",Ammo.ToString());
    }

    IEnumerator DelayedShot(float delay) {
        animator.SetBool("FullAuto_b",true);
        animator.SetBool("Shoot_b",true);
        audioSource.PlayOneShot(fireClip);
        Ammo--;
        yield return new WaitForSeconds(delay);
    }

    void Attack(RaycastHit hit){
        // Cooldown starts at 0.3 seconds and resets to 0.1 after each shot; only ray hits reach
        // here, so a shot needs something in front of the camera.
        if(timer<0){
            StartCoroutine("DelayedShot", 0f);
            
            if(hit.collider.tag=="Enemy"){
                Debug.DrawRay(cam.position, cam.TransformDirection(Vector3.forward) * 10000, Color.red);
                Debug.Log(hit.collider.name);
                // 40 damage against the default 100 health kills in three hits: 60, 20, then -20.
                hit.collider.GetComponentInParent<Enemy>().ApplyDamage(40);
                StartCoroutine(AnimateHit(hit.collider.gameObject));
            }
            timer=0.1f;
        }
    }

    IEnumerator AnimateHit(GameObject enemy){
        HitAnimateMaterial(enemy,Color.red);
        yield return new WaitForSeconds(0.1f);
        HitAnimateMaterial(enemy,Color.white);
    }

    void HitAnimateMaterial(GameObject target, Color color){
        Renderer[] allChildren = target.transform.parent.GetComponentsInChildren<Renderer>();
        foreach (Renderer child in allChildren){
            // Renderer.material gives each renderer its own material instance, so only this enemy
            // is tinted.
            child.material.color =color;
        }
    }

    public void Reload(){
        if(Ammo!=MaxAmmo)
            StartCoroutine(Reloading());
    }

    IEnumerator Reloading()
    {
        audioSource.PlayOneShot(ClipRemove);
        isReloading=true;
        animator.SetBool("Reload_b",true);
        animator.SetBool("FullAuto_b",false);
        animator.SetBool("Shoot_b",false);
        CanFire=false;
        yield return new WaitForSeconds(1.9f);
        audioSource.PlayOneShot(InsertMag);
        animator.SetBool("Reload_b",false);
        isReloading=false;
        CanFire=true;
        Ammo=MaxAmmo;
    }
}
