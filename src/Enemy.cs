/*
 * Turns a character into a damageable enemy. Awake gets or adds its navigation, NPC and shooting
 * components, attaches the eye component to a fixed child, tags the hierarchy, picks the visible
 * weapon and loads sound clips from Resources. Start looks up the GameController and the player.
 * EnemyShooting's broadcast of Attack lands here to hurt the player, Gun hits arrive through
 * ApplyDamage, and Health calls Death when health reaches zero or below.
 */
using UnityEngine;

[RequireComponent(typeof ( NPC))]
[RequireComponent(typeof ( EnemyShooting))]
[RequireComponent(typeof ( AudioSource))]
[RequireComponent(typeof ( NavMeshAgent))]
public class Enemy : Health {

	/// <summary>
	/// Must equal the name of a child under the SimpleMilitary_Weapons object; WeaponInit activates
	/// only that child.
	/// </summary>
	public EnemyWeaponType Weapon = EnemyWeaponType.Weapon_AssultRifle02;

    private NavMeshAgent navMeshAgent;
    private NPC npc;
    private EnemyShooting enemyShooting;
    private TPSA_AI_Eyes _TPSA_AI_Eyes;
    private Transform Hat;
	private GameObject Body;
	private BoxCollider BodyCol;
	private Transform EnemyWeaponsParent;
	private Transform[] EnemyWeapons;

    public float hitPoints = 100.0f;

    private GameController gameC;
	private GameObject Player;
	private PlayerHealth playerHealth;

	public AudioClip[] shots;
	public AudioClip[] voice;
	public AudioClip[] soundAttack;
	private AudioSource audioSource;

	private Animator animator;

	private void Init(){


		//if exist NavMeshAgent
		if(this.gameObject.GetComponent<NavMeshAgent>()==null){
			//add
			navMeshAgent=this.gameObject.AddComponent<NavMeshAgent>();
		}
		else{
			navMeshAgent=this.gameObject.GetComponent<NavMeshAgent>();
		}

		//set stopingDistance from player
		navMeshAgent.stoppingDistance=7;

		//if exit component NPC 
		if(this.gameObject.GetComponent<NPC>()==null){
			//add
			 npc=this.gameObject.AddComponent<NPC>();
		}
		else{
			npc=this.gameObject.GetComponent<NPC>();
		}

		//if exit component EnemyShooting
		if(this.gameObject.GetComponent<EnemyShooting>() ==null){
			//ad
			enemyShooting=this.gameObject.AddComponent<EnemyShooting>();
		}
		else{
			enemyShooting=this.gameObject.GetComponent<EnemyShooting>();
		}
			
		// Fixed child-index path seven levels down; any change in the model hierarchy makes
		// GetChild throw.
		Hat=transform.GetChild(0).GetChild(10).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0);

		if(Hat.GetComponent<TPSA_AI_Eyes>()==null){
			_TPSA_AI_Eyes=Hat.gameObject.AddComponent<TPSA_AI_Eyes>();
		}
		else{
			_TPSA_AI_Eyes=Hat.GetComponent<TPSA_AI_Eyes>();
		}
		_TPSA_AI_Eyes.debugRaysEnabled=true;
		Body=transform.GetChild(0).GetChild(0).gameObject;
		Body.tag="Enemy";
		if(Body.GetComponent<BoxCollider>()==null){
			BodyCol=Body.AddComponent<BoxCollider>();

		}
		else{
			BodyCol=Body.GetComponent<BoxCollider>();
		}
		// Only the X size is forced to 1; Y and Z keep the collider's current values.
		BodyCol.size=new Vector3(1,BodyCol.size.y,BodyCol.size.z);
	}

	private void SoundInit(){
		shots = new AudioClip[3];
		for (int i=0; i<=2; i++){
			// {0:00} pads the index to two digits, so i = 1 loads the clip ending in _01.
			shots[i] = Resources.Load("Horror Sfx/Mp3/Stab_Knife_"+string.Format("{0:00}", i)) as AudioClip;
		}

		voice = new AudioClip[5];
		for (int i=0; i<=4; i++){
			voice[i] = Resources.Load("Horror Sfx/Mp3/Scream_Male_"+string.Format("{0:00}", i)) as AudioClip;
		}
	}

	private void WeaponInit(){
		//get Transform component in all children 
		Transform[] tr=gameObject.GetComponentsInChildren<Transform>();
		//for each 
		foreach(Transform t in tr){
			//set tag
			t.tag="Enemy";

			//find SimpleMilitary_Weapons
			if(t.name=="SimpleMilitary_Weapons"){
				//set
				EnemyWeaponsParent=t;
			}
		}

		//if weapons parent exist
		if(EnemyWeaponsParent!=null){
			//for each
			foreach(Transform t in EnemyWeaponsParent.transform){
				//if is need one
				if(t.name==Weapon.ToString()){
					//enabled that
					t.gameObject.SetActive(true);
				}
				else{
					//disabled other
					t.gameObject.SetActive(false);
				}

			}
		}
	}

    void Awake()
    {
        // Init runs first so the agent, NPC and EnemyShooting exist before any Start method reads
        // them.
        Init();
		WeaponInit();
		SoundInit();
    }

	void Start () {
		gameC=GameObject.Find("GameController").GetComponent<GameController>();
		Player=GameObject.Find("Player");
		playerHealth=Player.GetComponent<PlayerHealth>();
		animator=GetComponentInChildren<Animator>();
		audioSource=GetComponent<AudioSource>();
	}

	void SayHello(){
		audioSource.PlayOneShot(voice[Random.Range(0,voice.Length)]);
	}

	public void Attack(){
		if(isDead) return;
		// Reached through EnemyShooting's BroadcastMessage; each call costs the player 10 health.
		playerHealth.ApplyDamage(10f);
		audioSource.PlayOneShot(shots[Random.Range(0,shots.Length)]);
	}

	public override void ApplyDamage(float damage){
		base.ApplyDamage(damage);

		if(audioSource.enabled)
			audioSource.PlayOneShot(shots[Random.Range(0,shots.Length)]);
	}

	/// <summary>
	/// The isDead guard makes the death sequence run once, even though Health calls Death on every
	/// hit that leaves health at zero or below.
	/// </summary>
	public override void Death(){
		if(!isDead){
			isDead=true;
			animator.SetBool("Death_b",true);
			SayHello();
			// The two-second delay lets the death pose and scream play, and the object stays
			// counted by GameController's recount until it is destroyed.
			Destroy(gameObject,2.0f);
			gameC.EnemyWasDead();
		}
	}

	void Update () {
	
	}
}
