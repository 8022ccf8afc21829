using UnityEngine;

/// <summary>
/// What every creature has: its animator and its current health, spare lives, speed and damage.
/// </summary>
public class Animal : MonoBehaviour
{
	public Animator CharactorAnimator;

	float health;
	int healthPack;
	protected float Speed;
	protected float DamageAmount;

	public void setHealth (float value)
	{
		health = value;
	}

	public float getHealth ()
	{
		return health;
	}

	public void setHealthPack (int value)
	{
		healthPack = value;
	}

	public int getHealthPack ()
	{
		return healthPack;
	}

	public void setSpeed (float value)
	{
		Speed = value;
	}

	public void setDamageAmount (float value)
	{
		DamageAmount = value;
	}
}
