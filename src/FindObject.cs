/*
 * Marks a trigger zone around a findable fish or bag. When the Player enters, it shows the Dig
 * button with the icon for that kind and stores itself on the player's PlayerCollisionSystem as
 * the dig target. Leaving the zone clears the target and hides the button. ObjectFound runs its
 * effects once per object, guarded by isFind. In career mode it updates fish or bag progress for
 * matching level types, and in quest mode it reports to the quest manager. Either way it then
 * schedules the object, and any GangsterBag, for destruction.
 */
using UnityEngine;

public class FindObject : MonoBehaviour 
{
	public bool isFind = false;
	public bool Fish = false;
    public bool Bag = false;
	public GameObject GangsterBag;

	// Use this for initialization
	void Start () 
	{
		isFind = false;	
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			// The tutorial grab callout shows only on career level 0, and OnTriggerExit hides it there.
			if (GameManager.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode && GameManager.Instance.CurrentCareerLevel == 0) {
				GameObject.Find ("TutorialOverlay").transform.GetChild (0).gameObject.SetActive (true);
				GameObject.FindWithTag ("TutorialManager").GetComponent<TutorialManager> ().ShowCallOutForGrab ();
			}
			UIReferenceManager.Instance.ShowButton ("Dig");
			// If neither Fish nor Bag is set, both icons keep whatever state they were last given.
			if (Fish) {
				UIReferenceManager.Instance.GetButtonReferance ("Dig").transform.FindChild ("Icon").gameObject.SetActive (true);
				UIReferenceManager.Instance.GetButtonReferance ("Dig").transform.FindChild ("Icon2").gameObject.SetActive (false);

			} else if (Bag) {
				
				UIReferenceManager.Instance.GetButtonReferance ("Dig").transform.FindChild ("Icon").gameObject.SetActive (false);
				UIReferenceManager.Instance.GetButtonReferance ("Dig").transform.FindChild ("Icon2").gameObject.SetActive (true);
			}
			// These two fields tell the player side what it may dig, and OnTriggerExit resets
			// both.
			other.gameObject.GetComponent<PlayerCollisionSystem> ().canDig = true;
			other.gameObject.GetComponent<PlayerCollisionSystem> ().CanDigObject = gameObject;
		} 

	}

	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.CompareTag("Player")) 
		{
			// hide callout
			if (GameManager.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode && GameManager.Instance.CurrentCareerLevel == 0) {
				// Hides the callout only if a tutorial manager is present.
				if (GameObject.FindWithTag ("TutorialManager")) {
					GameObject.FindWithTag ("TutorialManager").GetComponent<TutorialManager> ().HideCallOut ();
				}
			}

			other.gameObject.GetComponent<PlayerCollisionSystem> ().CanDigObject = null;
			other.gameObject.GetComponent<PlayerCollisionSystem> ().canDig = false;
			UIReferenceManager.Instance.HideButton ("Dig");
		} 
	}

	public void ObjectFound ()
	{
		if (GameManager.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode) {
			if (!isFind) {
				isFind = true;

				LevelSystemManager levelManager = FindObjectOfType<LevelSystemManager> ();
				// The eat sound and animation play for any fish, even when the level type does not
				// count fish.
				if (Fish) {
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.EatFish || levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightpetCatEatFish) {
						if (levelManager.fishCount > 0) {
							levelManager.fishCount--;
						}
						levelManager.CheckLevelComplete ();
					}
					SoundManager.Instance.playAnimalSound ("Eat1");
					FindObjectOfType<Controller> ().PlayAnimation ("Eat");

				}
				if (Bag && levelManager.CurrentLevelType == LevelSystemManager.LevelType.FindBag) {
					// TargetCount has no zero clamp, unlike fishCount.
					levelManager.TargetCount--;
					levelManager.CheckLevelComplete ();
				}
			
				// With a gangster bag, the bag goes after 1 second and this object after 5.
				// Otherwise this object goes after 1 second. Meanwhile isFind blocks repeat calls.
				if (GangsterBag != null) {
					Destroy (GangsterBag, 1f);
					Destroy (gameObject, 5f);
				} else {
					Destroy (gameObject, 1f);
				}
			}
			
		}
        // This is a separate if rather than an else-if, but the mode holds one value, so at most
        // one block runs per call.
        if(GameManager.Instance.CurrentModeSelected == GameManager.GameMode.QuestMode)
        {
            if (!isFind)
            {
                isFind = true;

                if (Fish)
                {
                    SoundManager.Instance.playAnimalSound("Eat1");
                    QuestManager.Instance.TaskQuestCheck("FishBowl");
                }
                if(Bag)
                {
                    QuestManager.Instance.TaskQuestCheck("Bag");
                }
                if (GangsterBag != null)
                {
                    Destroy(GangsterBag, 1f);
                    // Quest mode waits 3 seconds here instead of career mode's 5.
                    Destroy(gameObject, 3f);
                }
                else
                {
                    Destroy(gameObject, 1f);
                }
            }
        }
        // Runs on every call, in any mode, even when the object was already found.
        UIReferenceManager.Instance.HideButton("Dig");
    }
}
