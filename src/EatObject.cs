/*
 * Lets the player consume an object tagged "Dead" once. In career mode only the first set flag,
 * checked in the order Milk, water, Meat, Food, counts: it lowers the level's matching counter
 * when the current level type uses that item. The object is then untagged, its children destroyed
 * and the component disabled. In quest mode every set flag reports to the quest manager, the
 * children are only hidden, and ResetAllOfit restores the tag and children after 25 seconds so the
 * object can be eaten again.
 */
using UnityEngine;

public class EatObject : MonoBehaviour
{
	public bool Milk = false;
	public bool Meat = false;
	public bool Food = false;
	public bool water = false;
	public bool isEat = false;
	void Start ()
	{
		isEat = false;
	}

	public void EatThisObject ()
	{
		// The "Dead" tag is cleared further down, so later calls fail this check until
		// ResetAllOfit restores it.
		if (gameObject.tag == "Dead" && !isEat) {
			if (GameManager.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode) {
				LevelSystemManager levelManager = FindObjectOfType<LevelSystemManager> ();

				if (!isEat) {
					isEat = true;
					if (Milk) {
						if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.DrinkMilk || levelManager.CurrentLevelType == LevelSystemManager.LevelType.chaseMouseAndDrinkMilk) {
							// The counter is clamped at zero, but CheckLevelComplete still runs
							// when it was already zero.
							if (levelManager.milkCount > 0) {
								levelManager.milkCount--;
							}
							levelManager.CheckLevelComplete ();
						}
					} else if (water) {
						if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.DrinkWater || levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbitAndDrinkWater || levelManager.CurrentLevelType == LevelSystemManager.LevelType.EatMeatDrinkWater) {
							if (levelManager.waterCount > 0) {
								levelManager.waterCount--;
							}
							levelManager.CheckLevelComplete ();
						}
					} else if (Meat) {
						if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.EatMeat || levelManager.CurrentLevelType == LevelSystemManager.LevelType.EatMeatDrinkWater || levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCatEatMeat) {
							if (levelManager.meatCount > 0) {
								levelManager.meatCount--;
							}
							levelManager.CheckLevelComplete ();
						}
					} else if (Food) {
						if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.EatFood) {
							if (levelManager.catFoodCount > 0) {
								levelManager.catFoodCount--;
							}
							levelManager.CheckLevelComplete ();
						}
					}
				}
					
				// Reached even when the item did not match the level type, so a non-matching item
				// is still used up.
				gameObject.tag = "Untagged";
				UIReferenceManager.Instance.HideButton ("Eat");
				// Destroy is deferred to the end of the frame, so childCount stays the same during
				// the loop and every child is covered.
				for (int i = 0; i < transform.childCount; i++) {
					Destroy (transform.GetChild (i).gameObject);
				}
				GetComponent<EatObject> ().enabled = false;
            } else if (GameManager.Instance.CurrentModeSelected == GameManager.GameMode.QuestMode) {
                if (!isEat)
                {
                    isEat = true;
                    // These are independent checks, so an object with several flags reports each
                    // one, and the water flag has no quest check.
                    if (Milk)
                    {
                        QuestManager.Instance.EatQuestCheck("Milk");
                    }
                    if (Meat)
                    {
                        QuestManager.Instance.EatQuestCheck("Meat");

                    }
                    if (Food)
                    {

                        QuestManager.Instance.EatQuestCheck("Food");
                    }
                }


                gameObject.tag = "Untagged";
                UIReferenceManager.Instance.HideButton("Eat");
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);

                }

                GetComponent<EatObject>().enabled = false;
                // Invoke still fires after the component is disabled above.
                Invoke("ResetAllOfit", 25f);

            }
        }
	}

	void ResetAllOfit ()
	{
		isEat = false;
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (true);
		}
		gameObject.tag = "Dead";
	}

}
