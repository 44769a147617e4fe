/*
 * On each enable, numbers the child level buttons consecutively from beginWithLevel (with 11: 11,
 * 12, 13) and refreshes each one.
 */
using UnityEngine;

public class Chapter : MonoBehaviour
{
    public int beginWithLevel = 1;

    LevelButton[] levelButtons;

    void OnEnable()
    {
        levelButtons = GetComponentsInChildren<LevelButton>();
        for(int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].levelID = i + beginWithLevel;
            levelButtons[i].UpdateButtonState();
        }
    }
}
