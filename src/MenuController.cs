/*
 * Main menu: Start shows PanelLevel1 until GameController.Finish sets the Level1 key, and buttons
 * load scenes by index or by "Level" plus an id, e.g. 2 gives Level2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public GameObject PanelLevel1;
    public GameObject PanelLevel2;

    void Start()
    {
        LevelSceneSettings();
    }
    private void LevelSceneSettings()
    {
        if (PlayerPrefs.GetInt("Level1") == 0)
        {
            PanelLevel1.SetActive(true);
        }
        else
        {
            PanelLevel1.SetActive(false);
        }
    }

    public void Game()
    {
        Application.LoadLevel(1);
    }

    

    public void LoadLevel(int LevelID)
    {
        Application.LoadLevel("Level" + LevelID);
    }
}
