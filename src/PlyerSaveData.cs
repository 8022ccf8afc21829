/*
 * Spawns the chosen player dog and any saved partners when play starts, and keeps the pack's
 * records in a Hashtable that is written to UserPrefs. Records are pipe-separated strings in the
 * form ID|Name|Gender|Position|Tint, stored under string keys "1", "2", "3" and onward, with key
 * "1" holding the player. InitializeData either builds a fresh player record or calls LoadRecord,
 * then starts quests, the HUD, the tutorial, cubs and the game state in a fixed order. SaveUnit
 * adds or replaces a record by its ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Creates the player and the saved pack members, and stores the pack records in the user prefs.
/// </summary>
public class PlyerSaveData : MonoBehaviour
{

    /// <summary>
    /// Scratch references to the most recently spawned object and its Controller; each spawn
    /// overwrites them.
    /// </summary>
    Controller tempClass;
    public Transform PlayerStartPosition;

    public GameObject AllAnimals;
    public String RecordString;
    GameObject temp;
    /// <summary>
    /// Used to derive the next key: the table's Count plus one.
    /// </summary>
    int count;

    string Name;

    string ID;
    public List<GameObject> Pride;
    /// <summary>
    /// Keys are 1-based record numbers stored as strings.
    /// </summary>
    public Hashtable PlayerRecord = new Hashtable();


    /// <summary>
    /// This function is for the player characterprogress and name save for the main game.
    /// </summary>
    public void InitializeData()
    {


        UserPrefs.Load();

        // When FirstTimeGameRun is false, a new player record is built here; otherwise the saved
        // table is loaded.
        if (UserPrefs.FirstTimeGameRun == false)
        {

            Name = Constants.Main_Lion_Names[0];
            count = PlayerRecord.Count;

            UnityEngine.Debug.Log("PlayerSaveData| count:   " + count);

            // SelectedPlayerID values 0, 1 and 2 each pick one of the three dog prefabs, named
            // from Lion_Names at index ID + 1.
            if (UserCareerPrefs.SelectedPlayerID == 2)
            {
                temp = Instantiate(Resources.Load("Prefabs/Player_Sheep_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                temp.gameObject.name = Constants.Lion_Names[3];
            }

            if (UserCareerPrefs.SelectedPlayerID == 1)
            {
                temp = Instantiate(Resources.Load("Prefabs/Player_German_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                temp.gameObject.name = Constants.Lion_Names[2];
            }
            if (UserCareerPrefs.SelectedPlayerID == 0)
            {
                temp = Instantiate(Resources.Load("Prefabs/Player_Dalmation_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                temp.gameObject.name = Constants.Lion_Names[1];
            }


            tempClass = temp.GetComponent<Controller>();
            // Integer Random.Range excludes its upper bound, so the suffix runs from 1 to 14.
            ID = Name + UnityEngine.Random.Range(1, 15);
            tempClass.DataKey = ID;
            // Gender is fixed to M and the tint field is left empty; the position is written in
            // Vector3's string form.
            RecordString = ID + "|" + Name + "|" + "M" + "|" + PlayerStartPosition.position + "|";
            UnityEngine.Debug.Log("PlayerSaveData| RecordString:   " + RecordString);

            // With an empty table, count is 0, so the record goes under key "1", the slot
            // LoadRecord treats as the player.
            PlayerRecord.Add((++count).ToString(), RecordString);

            SaveRecord();

            tempClass = temp.GetComponent<Controller>();
            tempClass.Data = RecordString;
            tempClass.SetData();

            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
        }else 
        {        
            LoadRecord();
        }
        // These calls run after the player exists; the HUD is hidden here and shown again by the
        // tutorial coroutine one second later.
        SingletonForScripts<QuestManager>.Instance.setQuest();

        SingletonForScripts<GameManager>.Instance.LoadDataAfterUserPrefLoad();
        AllAnimals.SetActive(true);

        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();

        SingletonForScripts<UIReferenceManager>.Instance.HideHud();
        StartCoroutine(startTutorialWithdelay());

        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            // A cub turns into an adult partner once the level reaches 6; otherwise any existing
            // cub is spawned in the cub area.
            if (UserPrefs.CurrentLevel >= 6 && UserPrefs.hasCub == true && UserPrefs.isGrownCubUp == false)
            {
                ActiveCubAsPartner();
            }
            else
            {
                ActiveCub();
            }
        }

        
       
        SingletonForScripts<QualitySetting>.Instance.Start();
        SingletonForScripts<GameManager>.Instance.SetGameState(GameManager.GameState.GamePlay);

       SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Start");

    }


    /// <summary>
    ///when play goto playing mode then tutorial will display after 1 second 
    /// </summary>
    IEnumerator startTutorialWithdelay()
    {

        yield return new WaitForSeconds(1f);
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().Tutorial_Start();
    }




    /// <summary>
    /// also save the unit data when success to add into pride.
    /// </summary>
    public void SaveUnit(string ID, string Name, string Gender, Vector3 StartPosition, string tintColor)
    {

        Debug.Log("Start position is : " + StartPosition);

        count = PlayerRecord.Count;
        // Same field layout as the player's record, using the caller's gender and tint.
        RecordString = ID + "|" + Name + "|" + Gender + "|" + StartPosition.ToString() + "|" + tintColor;

        for (int i = 0; i < count; i++)
        {


            // Only the whole ID matches, so "X1" leaves a stored "X12" alone.
            if (PlayerRecord[string.Empty + (i + 1)] != null && PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0] == ID)
            {


                Debug.Log("This id is there : " + ID);

                PlayerRecord[string.Empty + (i + 1)] = RecordString;
                SaveRecord();

                return;

            }
        }

        // Unmatched IDs are appended under Count + 1, which assumes the existing keys run from 1
        // to Count without gaps.
        PlayerRecord.Add((++count).ToString(), RecordString);
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Pride " + count);
        SaveRecord();
    }

    public void ActiveCub()
    {
        if (UserPrefs.hasCub)
        {
            Instantiate(Resources.Load("WolfPrefabsRagdoll/Cub"), GameObject.Find("Cub Area").transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Open a new partner with high level simply
    /// </summary>
    public void ActiveCubAsPartner()
    {
        // Clearing hasCub and setting isGrownCubUp before saving stops the cub, and this
        // conversion, from happening on later loads.
        UserPrefs.hasCub = false;
        UserPrefs.isGrownCubUp = true;
        GameObject tempcub = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"), GameObject.FindWithTag("Player").transform.position + new Vector3(15, 0, -15), Quaternion.identity) as GameObject;
        // Integer Random.Range excludes the array length, so every index of Lion_Names can be
        // chosen.
        tempcub.GetComponent<Controller>().Name = Constants.Lion_Names[UnityEngine.Random.Range(0, Constants.Lion_Names.Length)];
        tempcub.gameObject.name = tempcub.GetComponent<Controller>().Name;
        UserPrefs.Save();
    }
    public void SaveRecord()
    {
        // Outside free mode, the table changes only in memory and is not written to UserPrefs.
        if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
        {
            UserPrefs.PlayerRecord = PlayerRecord;
            UserPrefs.Save();

        }
    }
    public void LoadRecord()
    {
        UserPrefs.Load();
        PlayerRecord = UserPrefs.PlayerRecord;

        // Only keys "1" to "3" are read, meaning the player plus at most two partners; any later
        // records are not spawned.
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                if (UserCareerPrefs.SelectedPlayerID == 2)
                {
                    temp = Instantiate(Resources.Load("Prefabs/Player_Sheep_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                    temp.gameObject.name = Constants.Lion_Names[3];
                }

                if (UserCareerPrefs.SelectedPlayerID == 1)
                {
                    temp = Instantiate(Resources.Load("Prefabs/Player_German_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                    temp.gameObject.name = Constants.Lion_Names[2];
                }
                if (UserCareerPrefs.SelectedPlayerID == 0)
                {
                    temp = Instantiate(Resources.Load("Prefabs/Player_Dalmation_Dog"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                    temp.gameObject.name = Constants.Lion_Names[1];
                }
                tempClass = temp.GetComponent<Controller>();
                // Key "1" must exist, because its ID field becomes the player's DataKey.
                tempClass.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                tempClass.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                tempClass.SetData();

                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
            }
            else
            {

                // An empty partner slot is skipped.
                if (PlayerRecord[string.Empty + (i + 1)] == null)
                {
                    continue;
                }

                // Field 2 is the gender: M and F choose the male or female partner prefab.
                if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "M")
                {
                    temp = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"), Vector3.zero, Quaternion.identity) as GameObject;
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                    tempClass.SetData();
                }
                if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "F")
                {
                    temp = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfFemalePartner"), Vector3.zero, Quaternion.identity) as GameObject;
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                    tempClass.SetData();
                }


                // Re-enabling the NavMeshAgent sets it up afresh at the object's current position,
                // which matters because partners are spawned at the origin.
                temp.GetComponent<NavMeshAgent>().enabled = false;
                temp.GetComponent<NavMeshAgent>().enabled = true;
            }



        }



    }

    public void SetPride()
    {
        // The list is rebuilt from scratch on each call: the player first, then every object
        // tagged PlayerPartner in the order Unity returns them.
        this.Pride = new List<GameObject>();
        this.Pride.Add(GameObject.FindWithTag("Player"));

        foreach (GameObject g in GameObject.FindGameObjectsWithTag("PlayerPartner"))
        {
            this.Pride.Add(g);
        }
    }


}
