/*
 * Loads quest records into saved preferences, parses them into three lists of unfinished quests,
 * and counts progress as game events report names. setQuest must run before any check method,
 * because only ReadString creates the lists. Each check method advances only the first entry of
 * its list. When that entry's counter reaches zero, the method awards gems and marks the quest
 * done, then SaveString rewrites, saves and re-parses the data, which drops completed entries so
 * the next quest becomes first. A coroutine then waits for open popups to close, shows the
 * completion popup and grants the prize as XP.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class QuestManager:SingletonForScripts<QuestManager> {

		/// <summary>
		/// Holds only kill quests not yet completed; ReadString replaces the list each time it
		/// runs.
		/// </summary>
		public List<KillSameTypeQuest> KillObjects;	
		public List<EatType> EatObj;
		public List<Task> TaskObj;

		bool QuestComplete;
		bool BigPrize;
		LevelManager levelManager;
		public GameObject QuestButton;

		Object Alldata;

		private void Start()
		{
		levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager> ();
		// Calls blink by its string name after 15 seconds, then every 25 seconds, so renaming the
		// method stops the repeat without a compile error.
		InvokeRepeating ("blink", 15, 25);
		}



	void blink()
	{
		// Turning the button off and on in one frame runs its OnDisable and OnEnable, restarting
		// anything that plays on enable.
		if (QuestButton) {
			QuestButton.SetActive (false);
			QuestButton.SetActive (true);
		}
	}

		[Serializable]
		public class KillSameTypeQuest
		{
			public string KillObjectName;
			public int killNumberOfObject;
			public bool isQuestCompleted;
			public int Prize;
			public string  Detail;

		}

		[Serializable]
		public class EatType
		{
			public string EatName;
			public int EatNumber;
			public bool isQuestCompleted;
			public int Prize;
			public string  Detail;

		}

		[Serializable]
		public class Task
		{
			public string Name;
			public int Number;
			public bool isQuestCompleted;
			public int Prize;
			public string  Detail;
		}

	public void  setQuest()
	{
		// When FirstTimeGameRun is false, the bundled Quest/Quest text replaces the stored data
		// with newlines removed, so only the '+', '|' and ',' separators split it; otherwise the
		// saved data is parsed unchanged.
		if (!UserPrefs.FirstTimeGameRun) {
			UserPrefs.QuestData = Resources.Load ("Quest/Quest", typeof(TextAsset)).ToString ().Replace ("\n",
				string.Empty);
			UserPrefs.SaveQuest ();
		}
		ReadString ();
	}

		void ReadString()
		{
		// Groups are split on '+', records on '|', fields on ','. Field order is tag, count, name,
		// completed flag, prize, detail. For example, "kill,3,Wolf,False,50,Beat" becomes a kill
		// quest with count 3 and prize 50. Details therefore cannot contain commas.
		string[] Quest = UserPrefs.QuestData.Split('+');

		KillObjects = new List<KillSameTypeQuest>(); 
		EatObj = new List<EatType>();
		TaskObj = new List<Task> ();

		for (int i = 0; i < Quest.Length; i++) {
			
			string[] s = Quest[i].Split('|');

			foreach (string k in s) {
				string[] v = k.Split (',');
				// The case-sensitive tag test skips empty records left by a trailing '|'. Both
				// "Attack" and "Find" records go into TaskObj. Completed records are parsed but
				// not kept.
				if (v [0].Contains ("kill")) {
					KillSameTypeQuest Temp = new KillSameTypeQuest ();
					Temp.KillObjectName = v [2];
					Temp.killNumberOfObject = int.Parse (v [1]);
					Temp.isQuestCompleted = bool.Parse (v [3]);
					Temp.Prize = int.Parse (v [4]);
					Temp.Detail = v [5];
					if (!Temp.isQuestCompleted) {
						KillObjects.Add (Temp);
					}
				}

				if (v [0].Contains ("Eat")) {
					EatType Temp = new EatType ();
					Temp.EatName = v [2];
					Temp.EatNumber = int.Parse (v [1]);
					Temp.isQuestCompleted = bool.Parse (v [3]);
					Temp.Prize = int.Parse (v [4]);
					Temp.Detail = v [5];
					if (!Temp.isQuestCompleted) {
						EatObj.Add (Temp);
					}
				}

				if (v [0].Contains ("Attack")) {
					Task Temp = new Task ();
					Temp.Name = v [2];
					Temp.Number = int.Parse (v [1]);
					Temp.isQuestCompleted = bool.Parse (v [3]);
					Temp.Prize = int.Parse (v [4]);
					Temp.Detail = v [5];
					if (!Temp.isQuestCompleted) {
						TaskObj.Add (Temp);
					}
				}

				if (v [0].Contains ("Find")) {
					Task Temp = new Task ();
					Temp.Name = v [2];
					Temp.Number = int.Parse (v [1]);
					Temp.isQuestCompleted = bool.Parse (v [3]);
					Temp.Prize = int.Parse (v [4]);
					Temp.Detail = v [5];
					if (!Temp.isQuestCompleted) {
						TaskObj.Add (Temp);
					}
				}
			}
		}
	}

	void SaveString()
	{
		string tempToSave = String.Empty;

		// The output starts with '+', so ReadString meets an empty first group and skips it.
		tempToSave +="+";
		foreach ( KillSameTypeQuest Temp in KillObjects)
		{
			tempToSave += "kill,"+ Temp.killNumberOfObject+ ","+ Temp.KillObjectName +","+ Temp.isQuestCompleted+","+ Temp.Prize+","+ Temp.Detail + "|";
		}

		tempToSave +="+";
		foreach ( EatType Temp in EatObj)
		{
			tempToSave += "Eat," + Temp.EatNumber+ ","+ Temp.EatName +","+ Temp.isQuestCompleted+","+ Temp.Prize+","+ Temp.Detail +"|";
		}

		tempToSave +="+";
		foreach ( Task Temp in TaskObj)
		{
			// Bag and Bones tasks are written as "Attack" below, the others as "Find" here.
			if (!Temp.Name.Contains("Bag") && !Temp.Name.Contains("Bones"))
				tempToSave += "Find," +Temp.Number + "," + Temp.Name + "," + Temp.isQuestCompleted+"," + Temp.Prize+"," + Temp.Detail+"|";
		}

		tempToSave +="+";
		foreach ( Task Temp in TaskObj)
		{
			if(Temp.Name.Contains("Bag"))
			{
				tempToSave += "Attack," +Temp.Number + ","  + Temp.Name + "," + Temp.isQuestCompleted+","  + Temp.Prize+"," + Temp.Detail+"|";
			}
			if(Temp.Name.Contains("Bones"))
			{
				tempToSave += "Attack," +Temp.Number + ","  + Temp.Name + "," + Temp.isQuestCompleted+","  + Temp.Prize+"," + Temp.Detail+"|";
			}
		}

		//Save the data
		UserPrefs.QuestData = tempToSave;
		// Gems are changed in UserCareerPrefs before this call, so both stores are saved.
		UserPrefs.Save ();
		UserCareerPrefs.Save ();

		//Read the data again
		ReadString ();
		// QuestStats is refreshed after the re-read, so it shows the new first quest.
		if (FindObjectOfType<QuestStats>()) {
			FindObjectOfType<QuestStats> ().UpdateTast ();
		}
	}

		public void KillQuestCheck(string name)
		{
		foreach (KillSameTypeQuest Temp in KillObjects)
		{
			// The reported name must contain the quest's object name, the reverse of the Eat and
			// Task checks. For example, "Wolf(Clone)" matches a "Wolf" quest, and a count of 1
			// drops to 0 and completes it for one gem.
			if (name.Contains (Temp.KillObjectName) && KillObjects.IndexOf (Temp) == 0) 
			{
				Temp.killNumberOfObject--;
				if (Temp.killNumberOfObject <= 0 && (!Temp.isQuestCompleted)) 
				{
					Debug.Log ("Fight object Completed : " + name);
					UserCareerPrefs.Gems += 1;
					Temp.isQuestCompleted = true;
					SaveString ();
					StartCoroutine (GetQuestCompletePrize (Temp.Prize));
				}
			}
		}
	}

		public void EatQuestCheck(string name)
		{
		foreach (EatType Temp in EatObj) 
		{
			if (Temp.EatName.Contains (name) && EatObj.IndexOf (Temp) == 0) 
			{
				Temp.EatNumber--;
				if (Temp.EatNumber <= 0 && (!Temp.isQuestCompleted)) 
				{
					Debug.Log ("Eat object Completed : " + name);
					// Eat quests award two gems, the others one.
					UserCareerPrefs.Gems += 2;
					Temp.isQuestCompleted = true;
					SaveString ();
					StartCoroutine (GetQuestCompletePrize (Temp.Prize));
				}
			}
		}
	}
		public void TaskQuestCheck(string name)
		{
		foreach (Task Temp in TaskObj) 
		{
			if (Temp.Name.Contains (name) && TaskObj.IndexOf (Temp) == 0) 
			{
				Temp.Number--;
				if (Temp.Number <= 0 && (!Temp.isQuestCompleted)) 
				{
					Debug.Log ("Task object Completed : " + name);
					UserCareerPrefs.Gems += 1;
					Temp.isQuestCompleted = true;
					SaveString ();
					StartCoroutine (GetQuestCompletePrize (Temp.Prize));
					// Leaves the loop after the first completion.
					break;
				}
			}
		}
	}

	IEnumerator GetQuestCompletePrize(int Prize)
	{
		// Polls once a second while any PopUp-tagged object exists, so prize popups never stack.
		while (GameObject.FindWithTag ("PopUp")) {
			yield return new WaitForSeconds (1f);
		}

		if(!GameObject.FindWithTag("PopUp"))

		{
			
			yield return new WaitForSeconds(2.5f);

			GameObject QuestComplete ;

			QuestComplete = (GameObject)Instantiate (Resources.Load ("UI/Quest Complete"), Vector3.zero,
				Quaternion.identity);
			
			// The counter is incremented before the analytics event, so the event carries the new
			// total.
			UserPrefs.QuestCompleted++;
			
			SoundManager.Instance.MuteMusicOnPopups ();
			SoundManager.Instance.playGameEffectSound ("QuestComplete");
			GAManager.Instance.LogDesignEvent ("GamePlay:QuestCompleted " + UserPrefs.QuestCompleted);
			// The same Prize value is shown on the popup and added as XP below.
			QuestComplete.GetComponent<PopUp> ().Value = Prize;

			levelManager.IncreaseInXp(Prize); 

			yield return new WaitForSeconds(1f);

		}
		yield return null;
	}
}
