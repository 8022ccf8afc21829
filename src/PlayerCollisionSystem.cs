using UnityEngine;

/// <summary>
/// On the player: tracks what it stands at, the dig target (set by FindObject), the food to eat
/// and the creature in reach, and shows the HUD buttons for them.
/// </summary>
public class PlayerCollisionSystem : MonoBehaviour
{
	public bool canDig;
	public GameObject CanDigObject;
	public GameObject EatTarget;
	public Charactor Enemy;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Dead") && other.GetComponent<EatObject> ()) {
			EatTarget = other.gameObject;
			UIReferenceManager.Instance.ShowButton ("Eat");
		}
		if (other.GetComponent<Charactor> ()) {
			Enemy = other.GetComponent<Charactor> ();
			if (other.CompareTag ("JoinClan")) {
				UIReferenceManager.Instance.ShowButton ("JoinClan");
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject == EatTarget) {
			EatTarget = null;
			UIReferenceManager.Instance.HideButton ("Eat");
		}
		if (other.GetComponent<Charactor> () && other.GetComponent<Charactor> () == Enemy) {
			Enemy = null;
			UIReferenceManager.Instance.HideButton ("JoinClan");
		}
	}
}
