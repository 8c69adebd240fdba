/*
 * Runs a level's flow and its touch controls. It counts Enemy objects, declares the win when none
 * remain, and shows the pause, lose and win screens by toggling UI objects and Time.timeScale. It
 * forwards the fire, reload and weapon-change buttons to the Gun and the weapon selector. Holding
 * fire sets isFire, so Update calls Gun.Fire every frame and Gun's timer limits the rate.
 * timeScale doubles as the state: 1 while playing, 0 on any overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameController : MonoBehaviour {

    public Text youWinText;
    public Text pauseText;
    public Text pauseTextShadow;
    public Text youLoseText;
    public Text youLoseShadowText;
    public Text EnemyStatusText;
    public Text EnemyStatusShadowText;
    public GameObject ReplayButton;
    public GameObject MenuButton;
    public GameObject PausePanel;
    public GameObject BackButton;
    public GameObject PauseButton;
    public GameObject NextButton;

    private GameObject Player;
    public GameObject target; 
    private bool isFire;
    private bool isDown;
    private bool isUp;
    private ShowAd AdHelper;
    private int EnemyInLevel;
    private int CurrentLevel;
   
    public GameObject WeaponSelector;
    private int WeaponCount;
    private int WeaponNumber;
    public Gun gun;
    private PlayerHealth playerHealth;

    private void Awake()
    {
        gun= GameObject.Find("Weapon_AssultRifle01").GetComponent<Gun>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Counts enemies already in the scene; spawned ones are picked up by the recount in
        // Update.
        EnemyInLevel=FindObjectsOfType(typeof(Enemy)).Length;
        Time.timeScale = 1;
        AdHelper = GetComponent<ShowAd>();
        Player=GameObject.Find("Player");
        playerHealth=Player.GetComponent<PlayerHealth>();
        CurrentLevel=Application.loadedLevel;
         
    }

    public void EnemyWasDead(){
        EnemyInLevel-=1;
    }

    void Update()
    {
        if(isFire){
            FireBtn();
        }
        // The check and label use the previous frame's recount, minus any EnemyWasDead calls
        // since; a dying enemy stays counted until its delayed Destroy.
        if(EnemyInLevel <= 0){
            Finish();
        }
        EnemyStatusShadowText.text=EnemyStatusText.text="Enemy Left: "+EnemyInLevel;
        EnemyInLevel = FindObjectsOfType(typeof(Enemy)).Length;
        
    }

    public void FireBtn(){
        gun.Fire();
    }

    //weapons
    public void SetWeapons(int number){
        WeaponCount=number;
    }

    public void ChangeWeapon(){
        WeaponNumber++;
        // Cycles the index: with three weapons it goes 0, 1, 2, 0; with a count of zero it stays
        // 0.
        if(WeaponNumber>=WeaponCount){
            WeaponNumber=0;
        }
        target.SendMessage("GetSelectBtn",true);
        WeaponSelector.SendMessage("SetWeapon",WeaponNumber);
    }


    public void ClickUp(){
        gun.FireBtnUp();
        isFire=false;
    }

    public void ClickDown(){
        isFire=true;
        StartCoroutine(Shoot());
    }


    IEnumerator Shoot(){
         yield return new WaitForSeconds(0.001f);
    }


    public void Reload(){
        gun.Reload();
    }

    //Ad
    public void ShowRVideo(){
        bool isShow=AdHelper.PlayUnityVideoAd();
        Debug.Log("RewardedVideo is show:"+isShow);
        if(isShow){
            Pause();
            // Pause toggles, so called during play it pauses, and called from a paused screen it
            // resumes.
            playerHealth.health=100;
        }
    }

    //GameMenu
    public void Finish()
    {
        if(Time.timeScale==1)
        {
            youWinText.enabled = true;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            // Build indexes up to 2 get a Next button and unlock a menu entry: finishing scene 2
            // sets the key Level1 to 1, which MenuController reads to hide PanelLevel1.
            if(CurrentLevel<=2)
            {
                NextButton.SetActive(true);
                if (PlayerPrefs.GetInt("Level" + (CurrentLevel-1)) == 0)
                {
                    PlayerPrefs.SetInt("Level" + (CurrentLevel-1), 1);
                }
            }
            // Setting timeScale to 0 makes the guard fail on later frames, so Update's repeated
            // calls finish only once.
            Time.timeScale=0f;
            PlayerPrefs.Save();

            AdHelper.ShowUnityInterstitial();
        } 
    }

    public void NextLevel()
    {
        Time.timeScale=1;
        Application.LoadLevel(CurrentLevel+1);
    }

    public void Pause()
    {
        Debug.Log("Pause");
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            PausePanel.SetActive(false);
            pauseText.enabled = false;
            pauseTextShadow.enabled=false;
            ReplayButton.SetActive(false);
            MenuButton.SetActive(false);
            BackButton.SetActive(false);
            PauseButton.SetActive(true);

        }
        else
        {
            Time.timeScale = 0;
            PausePanel.SetActive(true);
            pauseText.enabled = true;
            pauseTextShadow.enabled = true;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            BackButton.SetActive(true);
            PauseButton.SetActive(false);
            // Integer Range excludes 2, so an interstitial shows on about half of the pauses.
            if(Random.Range(0,2)==0)
                AdHelper.ShowUnityInterstitial();
        }
    }

    public void Lose()
    {
       if (Time.timeScale == 1) {
            PausePanel.SetActive(true);
            PauseButton.SetActive(false);
            youLoseText.enabled = true;
            youLoseShadowText.enabled=true;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            Time.timeScale = 0;
            AdHelper.ShowUnityInterstitial();
        }
    }

    public void Menu()
    {
        // timeScale persists across scene loads, so it is reset before leaving a paused or
        // finished level.
        Time.timeScale=1;
        Application.LoadLevel("Menu");
    }

    public void Replay()
    {
        Application.LoadLevel(CurrentLevel);
    }
}
