/*
 * Awake shows the world and UI objects of the mode stored in GameManager; the two checks are
 * independent, and objects of the other mode keep the active state set in the prefab.
 */
using UnityEngine;

public class ModeSelectionManager : MonoBehaviour
{
    public GameObject CareerMode;
    public GameObject CareerModeUI;
    public GameObject FreeMode;
    public GameObject FreeModeUI;

    void Awake()
    {
        LoadLevelType();
    }

    #region Load Level
    void LoadLevelType()
    {
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            CareerMode.SetActive(true);
            CareerModeUI.SetActive(true);
        }
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            FreeMode.SetActive(true);
            FreeModeUI.SetActive(true);
        }
    }
    #endregion
}
