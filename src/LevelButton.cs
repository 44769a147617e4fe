/*
 * Shows one level's button on a chapter screen and starts that level. UpdateButtonState reads the
 * saved star count for levelID under a key whose prefix depends on SC_Global.gameModel, shows the
 * locked or unlocked face, and turns on that many star icons. PlayLevel checks the shared strength
 * value in SC_Global, may request an ad on two channels, and loads the scene that matches the
 * current mode and level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
    [SerializeField]
    private GameObject unlocked;
    [SerializeField]
    private GameObject locked;
    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private Text levelText;

    /// <summary>
    /// Serves as the label text, the suffix of the save key, and the scene index or scene-name
    /// suffix, so it has to match the build's scene list.
    /// </summary>
    public int levelID;

    public void UpdateButtonState()
    {
        levelText.text = levelID.ToString();
        // A value of -1 means no saved entry, which marks the level as locked; 0 and above is the
        // number of stars earned.
        int stars;

        if (SC_Global.gameModel == SC_Global.GameModel.Normal)
        {
            stars = PlayerPrefs.GetInt("Level " + levelID, -1);
        }
        else if(SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
        {
            stars = PlayerPrefs.GetInt("GoodPeopleLevel " + levelID, -1);
            // In the four extra modes, level 1 counts as unlocked with 0 stars even before
            // anything is saved, so each of those modes has a playable first level; Normal mode
            // gets no such default.
            if(levelID == 1 && stars == -1)
            {
                stars = 0;
            }
        }
        else if(SC_Global.gameModel == SC_Global.GameModel.Grenade)
        {
            stars = PlayerPrefs.GetInt("GrenadeLevel " + levelID, -1);
            if (levelID == 1 && stars == -1)
            {
                stars = 0;
            }
        }
        else if(SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
        {
            stars = PlayerPrefs.GetInt("AvoidPlayerLevel " + levelID, -1);
            if (levelID == 1 && stars == -1)
            {
                stars = 0;
            }
        }
        else if(SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            stars = PlayerPrefs.GetInt("TaskLevel " + levelID, -1);
            if (levelID == 1 && stars == -1)
            {
                stars = 0;
            }
        }
        else
        {
            stars = PlayerPrefs.GetInt("Level " + levelID, -1);
        }

        if(stars == -1)
        {
            unlocked.SetActive(false);
            locked.SetActive(true);
        }
        else
        {
            unlocked.SetActive(true);
            locked.SetActive(false);
            // This loop only activates icons and never deactivates the rest, and the saved count
            // must not exceed stars.Length.
            for(int i = 0; i < stars; ++i)
            {
                this.stars[i].SetActive(true);
            }
        }
    }

    public void PlayLevel()
    {
        // Strength is checked here but not spent; when it is 0 or less, the add-strength panel
        // opens instead of a scene.
        if (SC_Global.strengthCurrent > 0)
        {
            if (SDKManager.GetInstance().channel == "OPPO")
            {
                SDKManager.GetInstance().AdShowRequest_Unity(3, 10000);
            }
            else if (SDKManager.GetInstance().channel == "TOUTIAO")
            {
                SDKManager.GetInstance().AdShowRequest_Unity(3, 10000);
            }
            if (SC_Global.gameModel == SC_Global.GameModel.Normal)
            {
                // Normal mode loads by build index, so level N must sit at index N; the other
                // modes load by name, e.g. Grenade mode with level 3 loads "Grenade3".
                SceneManager.LoadScene(levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.GoodPeople)
            {
                SceneManager.LoadScene("GoodPeople" + levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Grenade)
            {
                SceneManager.LoadScene("Grenade" + levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.AvoidPlayer)
            {
                SceneManager.LoadScene("AvoidPlayer" + levelID);
            }
            else if (SC_Global.gameModel == SC_Global.GameModel.Task)
            {
                SceneManager.LoadScene("Task" + levelID);
            }
        }
        else
        {
            UIMenuManager.GetInstance().ShowUI();
        }
    }
}
