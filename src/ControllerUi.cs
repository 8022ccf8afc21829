using UnityEngine;
using System.Collections;


/// <summary>
/// this  is the class to handle the UI tpye buttons for 
/// Joistick movement, attack , 
/// </summary>
public class ControllerUi : MonoBehaviour
{

    #region Variable Declaraiton

    /// <summary>
    /// player obj found by its tag.
    /// </summary>
    public GameObject ActivePlayerGameObject;

    /// <summary>
    /// The map button obj get in the inspector.
    /// </summary>
    public GameObject fMode_mapBtn;

    /// <summary>
    /// Another UI componenet for the Map
    /// </summary>
    public GameObject fMode_mapCBtn;

    /// <summary>
    /// Controller UI for UI button GameObject for Animation in the game.
    /// </summary>
    public GameObject cMode_mapBtn;

    /// <summary>
    ///  Controller UI for UI button GameObject for Animation in the game.
    /// </summary>
    public GameObject cMode_mapCBtn;

    /// <summary>
    /// Animator object for play animation in the game.
    /// </summary>
    private Animator freeModeMapAnimator;

    /// <summary>
    /// Animator object for play animation in the game.
    /// </summary>
    private Animator careerModeMapAnimator;

    /// <summary>
    /// Bool varibel to Chaek if the button is clicked one or not.
    /// </summary>
    private bool isClicked;

    #endregion

    /// <summary>
    /// For animation component get by the Animator class then call aniamtor compnents and playanimator for all UI.
    /// </summary>
    void Start()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
        freeModeMapAnimator = fMode_mapBtn.GetComponent<Animator>();
        careerModeMapAnimator = cMode_mapBtn.GetComponent<Animator>();
        // Both animators begin disabled, so the hint plays only when the timers below enable it.
        freeModeMapAnimator.enabled = false;
        careerModeMapAnimator.enabled = false;

        MapBtnController();
    }

    /// <summary>
    /// in this function we get all the aniamtion componenet and wait until th for career mode and fee mode
    /// </summary>
    public void MapBtnController()
    {


        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected.Equals(GameManager.GameMode.CareerMode))
        {


            // In career mode, a finished tutorial below level 6 waits 5 s; otherwise 9 s.
            if ((UserCareerPrefs.CurrentGameLevel < 6) && UserCareerPrefs.IsTutorialFinished)
            {

                Invoke("CareerModeMapButtonAnimation", 5f);
            }
            else
            {
                Invoke("CareerModeMapButtonAnimation", 9f);
            }
        }
        else if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected.Equals(GameManager.GameMode.FreeMode))
        {

            // In free mode, the first hint waits 13 s after the tutorial and 25 s while it is
            // still running.
            if (UserPrefs.IsTutorialFinished)
            {
                Invoke("FreeModeMapButtonAnimation", 13f);
            }
            else
            {
                Invoke("FreeModeMapButtonAnimation", 25f);
            }
        }
    }


    /// <summary>
    /// Play free mode map.
    /// </summary>
    private void FreeModeMapButtonAnimation()
    {
        // The hint waits while the other map object is shown or the button is hidden, and checks
        // again every 12 s.
        if (fMode_mapCBtn.activeSelf == true || fMode_mapBtn.activeSelf == false)
        {
            Invoke("FreeModeMapButtonAnimation", 12f);
            return;
        }

        freeModeMapAnimator.enabled = true;

        StartCoroutine(DisableAnimator(freeModeMapAnimator));
    }

    /// <summary>
    /// PLay career mdoe animator for the map button.
    /// </summary>
    private void CareerModeMapButtonAnimation()
    {
        // Same wait as in free mode, but it checks again every 9 s.
        if (cMode_mapCBtn.activeSelf == true || cMode_mapBtn.activeSelf == false)
        {
            Invoke("CareerModeMapButtonAnimation", 9f);
            return;
        }

        careerModeMapAnimator.enabled = true;

        StartCoroutine(DisableAnimator(careerModeMapAnimator));
    }

    /// <summary>
    /// Disable the map button animator and play it again after a delay.
    /// </summary>
    IEnumerator DisableAnimator(Animator mapAnimator)
    {
        // The animation plays for 4 s, then pauses for 9 s before the mode's check runs again, so
        // the hint keeps repeating while the scene is open.
        yield return new WaitForSeconds(4);

        mapAnimator.enabled = false;

        yield return new WaitForSeconds(9);
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected.Equals(GameManager.GameMode.FreeMode))
        {

            FreeModeMapButtonAnimation();
        }
        else if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected.Equals(GameManager.GameMode.CareerMode))
        {
            CareerModeMapButtonAnimation();
        }


    }

    public void setActivePlayer()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");

    }

    public void onButtonPress(string source)
    {
        setActivePlayer();
        // The player is looked up by tag on every press, since the object tagged "Player" can
        // change at runtime.
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().UIButtonPress(source);
        }
        else
        {
            setActivePlayer();
        }

    }
    public void AttackButton()
    {

        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().AttackButtonPress();
        }
        else
        {
            setActivePlayer();
        }
    }

    /// <summary>
    /// this function load popUp panel for buying a locked attack.
    /// </summary>
    /// <param name="ID">id of the attack to buy</param>
    public void OnLockButtonPress(string ID)
    {
        // isClicked blocks repeated presses until the pop-up has been created.
        if (!isClicked)
        {
            isClicked = true;

            StartCoroutine(ShowBuypopup(ID));
        }
    }

    private IEnumerator ShowBuypopup(string ID)
    {
        //there is already popup being displayed
        while (GameObject.FindWithTag("PopUp"))
        {
            Debug.Log("there is popup");
            yield return new WaitForSeconds(1f);
        }
        GameObject g = Instantiate(Resources.Load("UI/Buy")) as GameObject;

        // The ID is matched by substring, so an ID containing both "Power" and "Electric" sets
        // both flags.
        if (ID.Contains("Power")) g.GetComponent<PopUp>().BuyPowerAttack = true;
        if (ID.Contains("Electric")) g.GetComponent<PopUp>().BuyElectricAttack = true;
        isClicked = false;
    }


}
