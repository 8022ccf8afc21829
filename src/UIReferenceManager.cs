using UnityEngine;

/// <summary>
/// The in-game HUD: its named buttons, and the HUD as a whole shown or hidden.
/// </summary>
public class UIReferenceManager : SingletonForScripts<UIReferenceManager>
{
    public GameObject Hud;
    public GameObject[] Buttons;

    public void ShowButton(string name)
    {
        GetButtonReferance(name).SetActive(true);
    }

    public void HideButton(string name)
    {
        GetButtonReferance(name).SetActive(false);
    }

    public GameObject GetButtonReferance(string name)
    {
        foreach (GameObject button in Buttons)
        {
            if (button.name == name) return button;
        }
        return null;
    }

    public void HideHud()
    {
        Hud.SetActive(false);
    }

    public void ShowHud()
    {
        Hud.SetActive(true);
    }
}
