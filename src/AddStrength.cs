/*
 * Grants five strength points after a rewarded video. The click sets SDKManager's pending-reward
 * state to "2" and requests a rewarded ad. SDKManager's click callback then reaches
 * OnVideoButtonClickHandle through the instance that Awake registers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class AddStrength : MonoBehaviour
{
    private static AddStrength instance;

    private AddStrength()
    {
    }

    public static AddStrength GetInstance()
    {
        if (instance == null)
        {
            instance = new AddStrength();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void OnVideoButtonClick()
    {
        // Both channel branches set the same state and request the same rewarded ad; on any other
        // channel this click requests nothing.
        if (SDKManager.GetInstance().channel == "OPPO")
        {
            SDKManager.GetInstance().videoState = "2";
            SDKManager.GetInstance().AdShowRequest_Unity(5, 22222);
        }
        else if (SDKManager.GetInstance().channel == "TOUTIAO")
        {
            SDKManager.GetInstance().videoState = "2";
            SDKManager.GetInstance().AdShowRequest_Unity(5, 22222);
        }
    }

    public void OnVideoButtonClickHandle()
    {
        SC_Global.strengthCurrent += 5;

        if (SceneManager.GetActiveScene().name == TagDefinition.MainmenuTag)
        {
            StrengthManager.GetInstance().InitStrengthInfo();
        }
        // 获得完点击后关闭
        gameObject.SetActive(false);
    }

}
