/*
 * Shows the mission of the current level as a typed-out sentence. Start finds the
 * LevelSystemManager in the scene, picks wording from its CurrentLevelType and target counts, and
 * starts the TypeWriter coroutine that fills BriefingText one character at a time. The Ok button
 * plays a click, asks the level manager found by tag to hide its mission description and destroys
 * this briefing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionBriefing : MonoBehaviour
{
    #region Text Reference
    public Text BriefingText;
    #endregion

    #region Level Manager
    /// <summary>
    /// Found once in Start and read only there; EndBriefing looks the manager up again by its
    /// LevelManager tag.
    /// </summary>
    LevelSystemManager LevelManage;
    #endregion

    #region Button_Press
    /// <summary>
    /// Only "Ok" is handled; any other source does nothing.
    /// </summary>
    public void onButtonPress(string source)
    {
        switch (source)
        {
            case "Ok":
                SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
                EndBriefing();
                Destroy(gameObject);
                break;
        }
    }

    void EndBriefing()
    {
        GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().HideMissionDiscription();
    }
    #endregion

    #region Initialize
    // Use this for initialization
    void Start()
    {
        LevelManage = GameObject.FindObjectOfType<LevelSystemManager>();
        // Stays empty when the level type matches none of the branches below, and TypeWriter then
        // writes nothing.
        string missionText = string.Empty;
        if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.EatFish)
        {
            // Single objectives test the per-type count for the singular wording but print
            // TargetCount in the plural; with fishCount 3 and TargetCount 3 the text is "Find 3
            // Packs of Fish in the City".
            if (LevelManage.fishCount == 1)
                missionText = "Find 1 Pack of Fish in the City";
            else
                missionText = "Find " + LevelManage.TargetCount + " Packs of Fish in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.EatMeat)
        {
            if (LevelManage.meatCount == 1)
                missionText = "Eat from 1 bowl of Meat in the City";
            else
                missionText = "Eat " + LevelManage.TargetCount + " Bowls of Meat in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.EatFood)
        {
            if (LevelManage.catFoodCount == 1)
                missionText = "Eat from 1 bowl of Cat Food in the City";
            else
                missionText = "Eat " + LevelManage.TargetCount + " Bowls of Cat Food in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.DrinkMilk)
        {
            if (LevelManage.milkCount == 1)
                missionText = "Drink milk from 1 Bowl of Milk in the City";
            else
                missionText = "Drink " + LevelManage.TargetCount + " Bowls of Milk in the City";

        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.DrinkWater)
        {
            if (LevelManage.waterCount == 1)
                missionText = "Drink water from 1 Bowl of Water in the City";
            else
                missionText = "Drink " + LevelManage.TargetCount + " Bowls of Water in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCat)
        {
            if (LevelManage.streetCatCount == 1)
                missionText = "Fight 1 Street Cat in the City";
            else
                missionText = "Fight " + LevelManage.TargetCount + " Street Cats in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightpetCat)
        {
            if (LevelManage.petCatCount == 1)
                missionText = "Fight 1 Fluffy Cat in the City";
            else
                missionText = "Fight " + LevelManage.TargetCount + " Fluffy Cats in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.ChaseMouse)
        {
            if (LevelManage.mouseCount == 1)
                missionText = "Chase 1 Mouse in the City";
            else
                missionText = "Chase " + LevelManage.TargetCount + " Mice in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.ChaseChicken)
        {
            if (LevelManage.chikenCount == 1)
                missionText = "Chase 1 Chicken in the City";
            else
                missionText = "Chase " + LevelManage.TargetCount + " Chickens in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.ChaseSquirrel)
        {
            if (LevelManage.squirrelCount == 1)
                missionText = "Chase 1 Squirrel in the City";
            else
                missionText = "Chase " + LevelManage.TargetCount + " Squirrels in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbit)
        {
            if (LevelManage.rabbitCount == 1)
                missionText = "Chase 1 Rabbit in the City";
            else
                missionText = "Chase " + LevelManage.TargetCount + " Rabbits in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.Fightkitten)
        {
            if (LevelManage.kittenCount == 1)
                missionText = "Fight 1 kitten in the City";
            else
                missionText = "Fight " + LevelManage.TargetCount + " Kittens in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.chaseMouseAndDrinkMilk)
        {
            // Two-part missions print both per-type counts and choose singular or plural for each:
            // milkCount 1 and mouseCount 1 take the first sentence, milkCount 2 and mouseCount 1
            // give "Drink 2 Milk Bowls and chase 1 Mouse in the City", and the final else covers
            // one milk bowl with a mouse count other than 1.
            if (LevelManage.milkCount == 1 && LevelManage.mouseCount == 1)
                missionText = "Drink milk from 1 Bowl of Milk and chase 1 Mouse in the City";
            else if (LevelManage.milkCount != 1 && LevelManage.mouseCount != 1)
                missionText = "Drink " + LevelManage.milkCount + " Milk Bowls and chase " + LevelManage.mouseCount + " Mice in the City";
            else if (LevelManage.milkCount != 1 && LevelManage.mouseCount == 1)
                missionText = "Drink " + LevelManage.milkCount + " Milk Bowls and chase " + "1 Mouse in the City";
            else
                missionText = "Drink 1 Milk Bowl and chase " + LevelManage.mouseCount + " Mice in the City";

        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbitAndDrinkWater)
        {
            // The same four-way split with waterCount and rabbitCount; waterCount 1 and
            // rabbitCount 4 reach the else and read "Drink 1 Water Bowl and chase 4 Rabbits in the
            // City".
            if (LevelManage.waterCount == 1 && LevelManage.rabbitCount == 1)
                missionText = "Drink water from 1 Bowl of water and chase 1 Rabbit in the City";
            else if (LevelManage.waterCount != 1 && LevelManage.rabbitCount != 1)
                missionText = "Drink " + LevelManage.waterCount + " Water Bowls and chase " + LevelManage.rabbitCount + " Rabbits in the City";
            else if (LevelManage.waterCount != 1 && LevelManage.rabbitCount == 1)
                missionText = "Drink " + LevelManage.waterCount + " Water Bowls and chase " + "1 Rabbit in the City";
            else
                missionText = "Drink 1 Water Bowl and chase " + LevelManage.rabbitCount + " Rabbits in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCatEatMeat)
        {
            // streetCatCount 2 and meatCount 1 match the third test and give "Fight 2 Street Cats
            // and Eat 1 Bowl of Meat in the City".
            if (LevelManage.streetCatCount == 1 && LevelManage.meatCount == 1)
                missionText = "Fight 1 Street Cat and Eat 1 bowl of Meat in the City";
            else if (LevelManage.streetCatCount != 1 && LevelManage.meatCount != 1)
                missionText = "Fight " + LevelManage.streetCatCount + " Street Cats and Eat " + LevelManage.meatCount + " Bowls of Meat in the City";
            else if (LevelManage.streetCatCount != 1 && LevelManage.meatCount == 1)
                missionText = "Fight " + LevelManage.streetCatCount + " Street Cats and Eat 1 Bowl of Meat in the City";
            else
                missionText = "Fight 1 Street Cat and Eat " + LevelManage.meatCount + " Bowls of Meat in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.FightpetCatEatFish)
        {
            // Both counts other than 1, say petCatCount 2 and fishCount 3, give "Fight 2 Fluffy
            // Cats and Find 3 Fish Packs in the City".
            if (LevelManage.petCatCount == 1 && LevelManage.fishCount == 1)
                missionText = "Fight 1 Fluffy Cat and Find 1 Fish Pack in the City";
            else if (LevelManage.petCatCount != 1 && LevelManage.fishCount != 1)
                missionText = "Fight " + LevelManage.petCatCount + " Fluffy Cats and Find " + LevelManage.fishCount + " Fish Packs in the City";
            else if (LevelManage.petCatCount != 1 && LevelManage.fishCount == 1)
                missionText = "Fight " + LevelManage.petCatCount + " Fluffy Cats and Find 1 Fish Pack in the City";
            else
                missionText = "Fight 1 Fluffy Cat and Find " + LevelManage.fishCount + " Fish Packs in the City";
        }
        else if (LevelManage.CurrentLevelType == LevelSystemManager.LevelType.EatMeatDrinkWater)
        {
            // waterCount comes first in every test here, matching the sentence order, which names
            // water before meat.
            if (LevelManage.waterCount == 1 && LevelManage.meatCount == 1)
                missionText = "Drink from 1 Bowl of Water and Eat from 1 Bowl of Meat in the City";
            else if (LevelManage.waterCount != 1 && LevelManage.meatCount != 1)
                missionText = "Drink " + LevelManage.waterCount + " Water Bowls and Eat " + LevelManage.meatCount + " Bowls of Meat in the City";
            else if (LevelManage.waterCount != 1 && LevelManage.meatCount == 1)
                missionText = "Drink " + LevelManage.waterCount + " Water Bowls and Eat 1 Bowl of Meat in the City";
            else
                missionText = "Drink 1 Water Bowls and Eat " + LevelManage.meatCount + " Bowls of Meat in the City";
        }
        // The coroutine runs on this component, so it stops when the Ok button destroys the
        // briefing.
        StartCoroutine(TypeWriter(missionText));
    }
    #endregion
    #region Text Writer
    /// <summary>
    /// Reveals the text one character per 0.05 seconds by rebuilding a growing prefix and assigning
    /// it each step; a 40-character mission takes 2 seconds to show in full.
    /// </summary>
    IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string temp = string.Empty;
        while (index < stringlevelText.Length)
        {
            temp += stringlevelText[index++];
            BriefingText.text = temp;
            // WaitForSeconds follows scaled time, so typing halts while Time.timeScale is 0.
            yield return new WaitForSeconds(0.05f);
        }
        // The final two-second wait ends the coroutine with nothing after it; the briefing stays
        // until Ok is pressed.
        yield return new WaitForSeconds(2);
    }
    #endregion
}
