using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy's health bar and its spare lives.
/// </summary>
public class HealthSystem : MonoBehaviour
{
	public Image HealthBar;
	public Text HealthPackText;

	public void SetReferanceHealth (float maxHealth, float health, int maxHealthPack, int healthPack)
	{
		HealthBar.fillAmount = health / maxHealth;
		HealthPackText.text = healthPack + "/" + maxHealthPack;
	}
}
