using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat's bar in Evolve: its points, and what the next point costs.
/// </summary>
public class VolumeSetting : MonoBehaviour
{
    public bool isAgility;
    public bool isDexterity;
    public bool isVitality;
    public int CurrentVolume;
    public Text PointText;
    public Text CostText;

    public void SetStartVolume()
    {
        PointText.text = CurrentVolume.ToString();
    }

    public void ShowUpgradPoint()
    {
        int[] cost = isAgility ? Constants.Agility_Cost : isDexterity ? Constants.Dexterity_Cost : Constants.Vitality_Cost;
        // Costs run from value 4 to 18; at 19 there is no next point.
        CostText.text = CurrentVolume < 19 ? cost[CurrentVolume - 4].ToString() : string.Empty;
    }
}
