/*
 * Drives the level-select map: on enable it reloads career progress, scrolls toward the current
 * level, unlocks every level up to it and moves the glow marker onto the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelManager : MonoBehaviour
{

    public RectTransform[] LevelsArray;
    public Transform[] glowArray;
    public ScrollRect VerticalScrollRect;
    public float LastPosition;
    public int Level;

    void Start()
    {
        UserCareerPrefs.Load();
        if (!UserCareerPrefs.IsFirstTime)
        {
            UserCareerPrefs.Save();
        }
    }

    public void OnEnable()
    {
        GetComponent<MainMenu>().Start();
        UserCareerPrefs.Load();
        Level = UserCareerPrefs.CurrentGameLevel;
        if (Level > 3)
        {
            // The scroll position is the level's x offset as a fraction of LastPosition; for
            // example, x −600 with LastPosition 1200 gives 0.5.
            VerticalScrollRect.horizontalNormalizedPosition = Mathf.Abs(LevelsArray[Level - 1].anchoredPosition.x / LastPosition);
        }

        showCurrentLevel();
    }

    private void showCurrentLevel()
    {
        if (Level > 23) return;
        for (int i = 0; i <= Level; i++)
        {
            LevelsArray[i].transform.FindChild("Lock").gameObject.SetActive(false);
            glowArray[i].gameObject.SetActive(false);
            if (i == Level)
            {
                glowArray[i].gameObject.SetActive(true);
                glowArray[i].transform.parent = GameObject.Find("SCORLLRECT").transform;
                // Making the glow the first sibling under SCORLLRECT puts it first in draw order,
                // so it renders behind the level buttons.
                glowArray[i].transform.SetAsFirstSibling();
            }

        }
    }

    public void OnLockPress(GameObject source)
    {
        // The parent's name must parse as an integer; only the one equal to Level + 2 opens the
        // unlock popup.
        if (int.Parse(source.transform.parent.name) == Level + 2)
        {

            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
            Instantiate(Resources.Load("UI/LevelUnlock"));

        }

    }



}
