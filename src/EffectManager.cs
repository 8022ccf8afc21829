/*
 * Loads one effect per type and shows a copy at a point for three seconds; InstantiateEffects must
 * run before ShowEffect.
 */
using UnityEngine;

/// <summary>
/// Shows short-lived effects, loaded from Resources/Effects by their type's name.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public static EffectManager instance;

	public enum EffectType
	{
		Death,
		prominentItem
	}

	Object[] effects;

	void Awake ()
	{
		instance = this;
	}

	public void InstantiateEffects ()
	{
		// The array order must follow the enum, whose value indexes it.
		effects = new Object[] { Resources.Load ("Effects/" + EffectType.Death), Resources.Load ("Effects/" + EffectType.prominentItem) };
	}

	public void ShowEffect (EffectType type, Vector3 position, Quaternion rotation = default(Quaternion))
	{
		Destroy (Instantiate (effects [(int)type], position, rotation), 3f);
	}
}
