/*
 * Runs a staged scene start-up behind a loading screen. Start spawns the UI/Loading prefab from
 * Resources and begins a chain of three coroutines, each waiting 0.1 s, activating its pack of
 * objects and then starting the next. The first stage initialises save data in FreePlay or level
 * data in CareerMode before any pack is activated. The last stage removes the loading screen,
 * shows the mission description in CareerMode and has the EffectManager-tagged object instantiate
 * effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading : MonoBehaviour
{

    public GameObject[] PackOne;
    public GameObject[] PackTwo;
    public GameObject[] PackThree;
    GameObject LoadinScreen;

    void Start()
    {
        LoadinScreen = (GameObject)Instantiate(Resources.Load("UI/Loading"));
        // Coroutines are started by string name, so renaming a coroutine method breaks the chain
        // without any compile error.
        StartCoroutine("firstPack");
    }

    IEnumerator firstPack()
    {
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().InitializeData();
        }
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().InitializeData();
        }
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject child in PackOne)
        {
            child.SetActive(true);
        }
        StartCoroutine("SecondPack");
    }

    IEnumerator SecondPack()
    {
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject child in PackTwo)
        {
            child.SetActive(true);
        }
        StartCoroutine("ThirdPack");
    }

    IEnumerator ThirdPack()
    {
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject child in PackThree)
        {
            child.SetActive(true);
        }
        Destroy(LoadinScreen);
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().ShowMissionDiscription();
        }
        GameObject.FindWithTag("EffectManager").GetComponent<EffectManager>().InstantiateEffects();
    }
}
