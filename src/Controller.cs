using UnityEngine;

/// <summary>
/// The player, a partner of its pack, or a creature that can join it. Data is the saved record
/// "ID|Name|Gender|Position|Tint".
/// </summary>
public class Controller : Animal
{
	public string Name;
	public string DataKey;
	public string Data;
	public bool isFemale;
	public float Health = 100;
	public float Damage = 10;

	void Awake ()
	{
		CharactorAnimator = GetComponent<Animator> ();
		setHealth (Health);
		setDamageAmount (Damage);
	}

	public void SetData ()
	{
		string[] fields = Data.Split ('|');
		Name = fields [1];
		isFemale = fields [2] == "F";
		// The position is in Vector3's text form, "(1.0, 2.0, 3.0)".
		string[] axes = fields [3].Trim ('(', ')').Split (',');
		transform.position = new Vector3 (ParseAxis (axes [0]), ParseAxis (axes [1]), ParseAxis (axes [2]));
	}

	static float ParseAxis (string axis)
	{
		return float.Parse (axis, System.Globalization.CultureInfo.InvariantCulture);
	}

	public void SaveData ()
	{
		GameObject.FindWithTag ("LevelManager").GetComponent<PlyerSaveData> ().SaveUnit (DataKey, Name, isFemale ? "F" : "M", transform.position, string.Empty);
	}

	public void gethit (float damageAmount)
	{
		setHealth (getHealth () - damageAmount);
	}

	public void PlayAnimation (string state)
	{
		CharactorAnimator.Play (state);
	}

	/// <summary>
	/// Does what the HUD button named source asks, on what the player stands at.
	/// </summary>
	public void UIButtonPress (string source)
	{
		PlayerCollisionSystem reach = GetComponent<PlayerCollisionSystem> ();
		switch (source) {
		case "Dig":
			if (reach.canDig && reach.CanDigObject) {
				reach.CanDigObject.GetComponent<FindObject> ().ObjectFound ();
			}
			break;
		case "Eat":
			if (reach.EatTarget) {
				reach.EatTarget.GetComponent<EatObject> ().EatThisObject ();
			}
			break;
		case "JoinClan":
			if (reach.Enemy && reach.Enemy.CompareTag ("JoinClan")) {
				reach.Enemy.JoinClan ();
				UIReferenceManager.Instance.HideButton ("JoinClan");
			}
			break;
		case "PowerAttack":
			if (reach.Enemy) {
				reach.Enemy.getPowerhit (DamageAmount);
			}
			break;
		case "ElectricAttack":
			if (reach.Enemy) {
				reach.Enemy.QuickDeath ();
			}
			break;
		}
	}

	public void AttackButtonPress ()
	{
		PlayerCollisionSystem reach = GetComponent<PlayerCollisionSystem> ();
		if (reach.Enemy) {
			reach.Enemy.gethit (DamageAmount);
		}
	}
}
