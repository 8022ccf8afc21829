using UnityEngine;

/// <summary>
/// Call-outs of the first game of each mode: CallOuts[0] greets, CallOuts[1] asks to grab. Hiding
/// them ends the tutorial for good.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public GameObject[] CallOuts;

    bool IsCareer()
    {
        return SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode;
    }

    public void Tutorial_Start()
    {
        if (!(IsCareer() ? UserCareerPrefs.IsTutorialFinished : UserPrefs.IsTutorialFinished))
        {
            CallOuts[0].SetActive(true);
        }
    }

    public void ShowCallOutForGrab()
    {
        CallOuts[0].SetActive(false);
        CallOuts[1].SetActive(true);
    }

    public void HideCallOut()
    {
        foreach (GameObject callOut in CallOuts)
        {
            callOut.SetActive(false);
        }
        if (IsCareer())
        {
            UserCareerPrefs.IsTutorialFinished = true;
            UserCareerPrefs.Save();
        }
        else
        {
            UserPrefs.IsTutorialFinished = true;
            UserPrefs.Save();
        }
    }
}
