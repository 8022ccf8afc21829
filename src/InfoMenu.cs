using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Runs a tabbed help screen. Each button press hides all five panels, resets every button to its
/// unselected sprite, then shows the chosen panel and gives its button the selected sprite. Start
/// opens the General tab, which also plays the click sound.
/// </summary>
public class InfoMenu : MonoBehaviour
{

    public GameObject General;
    public GameObject Controls;
    public GameObject Upgrades;
    public GameObject Bonding;
    public GameObject Breeding;

    public Button[] MenuButtons;

    public Sprite[] UnSelected;

    public Sprite[] Selected;

    static Dictionary<string, int> ml;

    public void Start()
    {

        OnButtonPress("General");
    }

    public void OnButtonPress(string ButtonID)
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        ResetAll();
        switch (ButtonID)
        {
            case "General": General.SetActive(true); setSelectedImage("General"); break;
            case "Controls": Controls.SetActive(true); setSelectedImage("Controls"); break;
            case "Upgrades": Upgrades.SetActive(true); setSelectedImage("Upgrades"); break;
            case "Bonding": Bonding.SetActive(true); setSelectedImage("Bonding"); break;
            case "Breeding": Breeding.SetActive(true); setSelectedImage("Breeding"); break;

            // An unknown ID leaves every panel hidden and no button highlighted, since ResetAll
            // has already run.
            default: break;
        }
    }


    private void setSelectedImage(string name)
    {
        foreach (Button button in MenuButtons)
        {
            // Buttons are matched by a substring of their name, and only the first matching button
            // in array order is highlighted.
            if (button.name.Contains(name))
            {
                button.GetComponent<Image>().sprite = GetSelectedSpriteByName(name);
                break;
            }
        }
    }

    private Sprite GetUnSelectedSpriteByName(string name)
    {
        foreach (Sprite sprite in UnSelected)
        {
            // The first sprite whose name contains the text wins; with no match, null is returned
            // and the button's image loses its sprite.
            if (sprite.name.Contains(name)) return sprite;
        }

        return null;
    }

    private Sprite GetSelectedSpriteByName(string name)
    {
        foreach (Sprite sprite in Selected)
        {
            if (sprite.name.Contains(name)) return sprite;
        }

        return null;
    }

    private void ResetAll()
    {

        foreach (Button button in MenuButtons)
        {
            button.GetComponent<Image>().sprite = GetUnSelectedSpriteByName(button.name);
        }


        General.SetActive(false);
        Controls.SetActive(false);
        Upgrades.SetActive(false);
        Bonding.SetActive(false);
        Breeding.SetActive(false);
    }

}
