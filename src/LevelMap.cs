/*
 * Draws a scrollable 2D minimap. Each time the component is enabled, it destroys the previous
 * blips. It then gathers world transforms of uneaten items, unfound fish and living characters:
 * every one in FreePlay, and only the current level's objective kinds in CareerMode. Place clones
 * one blip template per target under MapParentReferance. Every position is the world X/Z offset
 * from TerrainObject, scaled so 700 by 500 world units span the Map rect. Start polls by tag until
 * a Player is found, and Update then moves and rotates the player blip each frame and centres the
 * scroll view once per enable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelMap : MonoBehaviour
{
	public Transform TerrainObject;
	public Transform Player;
	/// <summary>
	/// Category lists of world targets; CreateObj appends to them and Place reads them, so a list
	/// must be cleared before CreateObj runs or its blips would be doubled.
	/// </summary>
	public List<Transform> Milk;
	public List<Transform> Meat;
	public List<Transform> Food;
	public List<Transform> Bags;
	public List<Transform> Fish;
	public List<Transform> StreetCat;
	public List<Transform> kitten;
	public List<Transform> Mouse;
	public List<Transform> Gangster;
	public List<Transform> PetDog;
	public List<Transform> petCat;
	public List<Transform> water;
	public List<Transform> Squirrel;
	public List<Transform> Chicken;
	public List<Transform> Rabbit;
	/// <summary>
	/// Its rect width and height are the full map size in UI units that world offsets are scaled
	/// to; its parent must carry the ScrollRect that Update centres.
	/// </summary>
	public RectTransform Map;
	/// <summary>
	/// Moved every frame rather than cloned; its first child must have a RectTransform, because
	/// that child is rotated to show the player's heading.
	/// </summary>
	public RectTransform PlayerBlip;
	/// <summary>
	/// Blip templates; Place clones them and never moves the templates themselves.
	/// </summary>
	public RectTransform MilkBlip;
	public RectTransform MeatBlip;
	public RectTransform FoodBlip;
	public RectTransform BagBlip;
	public RectTransform FishBlip;
	public RectTransform StreetCatBlip;
	public RectTransform MouseBlip;
	public RectTransform kittenBlip;
	public RectTransform GangsterBlip;
	public RectTransform PetdogBlip;
	public RectTransform petCatBlip;
	public RectTransform waterblip;
	public RectTransform SquirrelBlip;
	public RectTransform ChickenBlip;
	public RectTransform RabbitBlip;
	/// <summary>
	/// Every clone made by Place, kept so the next OnEnable can destroy them.
	/// </summary>
	public List<GameObject> tempObj;
	/// <summary>
	/// Parent of all clones; Update uses its child count to move PlayerBlip to the last sibling
	/// slot.
	/// </summary>
	public GameObject MapParentReferance;
	/// <summary>
	/// Scratch values shared by Place and Update; the second holds the world Z offset, because the
	/// map is a top-down X/Z projection.
	/// </summary>
	private float xPosition;
	private float yPosition;
	/// <summary>
	/// False after each OnEnable; Update sets it once the scroll view has been centred on the
	/// player.
	/// </summary>
	private bool setPlayer;
	private GameObject temp;

	void Start()
	{
		// OnEnable runs before Start, so the first Place happens before any player lookup; the
		// search is delayed 0.1 s to give the player object time to appear.
		Invoke("InstantiatePlayer", 0.1f);
	}

	/// <summary>
	/// Only looks up the tagged object, with no instantiation; it reschedules itself every 0.1 s
	/// until an object tagged Player exists.
	/// </summary>
	public void InstantiatePlayer()
	{
		if (GameObject.FindWithTag("Player"))
		{
			Player = GameObject.FindWithTag("Player").transform;
			// With no arguments this cancels every pending Invoke on this behaviour, ending the
			// retry loop.
			CancelInvoke();
		}
		else
		{
			Invoke("InstantiatePlayer", 0.1f);
		}
	}

	private void CreateObj()
	{
		// FindObjectsOfType returns only components on active objects, so items that are inactive
		// at enable time get no blip.
		EatObject[] eatObjects = FindObjectsOfType<EatObject>();
		foreach (EatObject child in eatObjects)
		{
			// The four flags are tested independently, so an item with more than one flag set
			// lands in each matching list; in any mode other than FreePlay or CareerMode nothing
			// is added.
			if (child.Milk && !child.isEat)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					Milk.Add(child.transform);
				}
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					// CareerMode requires an object tagged LevelManager with a LevelSystemManager;
					// if none exists, GetComponent is called on null and throws.
					if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.DrinkMilk
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.chaseMouseAndDrinkMilk)
					{
						Milk.Add(child.transform);
						// Marks the objective item in the world as well as on the map; this
						// happens only in CareerMode.
						EffectManager.instance.ShowEffect(EffectManager.EffectType.prominentItem, child.transform.position);
					}
				}
			}
			if (child.water && !child.isEat)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					water.Add(child.transform);
				}
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					// EatMeatDrinkWater also matches the meat test below, so that level lists both
					// water and meat.
					if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.DrinkWater
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbitAndDrinkWater
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMeatDrinkWater)
					{
						water.Add(child.transform);
						EffectManager.instance.ShowEffect(EffectManager.EffectType.prominentItem, child.transform.position);
					}
				}
			}
			if (child.Meat && !child.isEat)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					Meat.Add(child.transform);
				}
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMeat
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightStreetCatEatMeat
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMeatDrinkWater)
					{
						Meat.Add(child.transform);
						EffectManager.instance.ShowEffect(EffectManager.EffectType.prominentItem, child.transform.position);
					}
				}
			}
			if (child.Food && !child.isEat)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					Food.Add(child.transform);
				}
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatFood)
					{
						Food.Add(child.transform);
						EffectManager.instance.ShowEffect(EffectManager.EffectType.prominentItem, child.transform.position);
					}
				}
			}
		}
		// Fish come from a separate component whose consumed flag is isFind instead of isEat.
		FindObject[] findObjects = FindObjectsOfType<FindObject>();
		foreach (FindObject child in findObjects)
		{
			if (child.Fish && !child.isFind)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					Fish.Add(child.transform);
				}
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatFish
					  || GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightpetCatEatFish)
					{
						Fish.Add(child.transform);
						EffectManager.instance.ShowEffect(EffectManager.EffectType.prominentItem, child.transform.position);
					}
				}
			}
		}
		// Category is chosen by a substring of the GameObject name, not by component type, and
		// dead characters are skipped.
		Charactor[] charactors = FindObjectsOfType<Charactor>();
		foreach (Charactor child in charactors)
		{
			if (!child.IsDeath)
			{
				if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
				{
					// The else-if chain keeps the first match, in the order StreetCat, Mouse,
					// Rabbit, kittenCat, petCat, Squirrel, Chicken, so each character joins at
					// most one list; a name containing none of these gets no blip.
					if (child.gameObject.name.Contains("StreetCat"))
					{
						StreetCat.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("Mouse"))
					{
						Mouse.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("Rabbit"))
					{
						Rabbit.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("kittenCat"))
					{
						kitten.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("petCat"))
					{
						petCat.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("Squirrel"))
					{
						Squirrel.Add(child.transform);
					}
					else
					if (child.gameObject.name.Contains("Chicken"))
					{
						Chicken.Add(child.transform);
					}
				}
				else if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
				{
					// Fetched once per character here, whereas the item branches above repeat the
					// tag search for every comparison.
					LevelSystemManager levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>();
					// Unlike the FreePlay chain, these are separate ifs keyed on the level type; a
					// character goes into a list only when the level targets that kind.
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCat
					  || levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCatEatMeat)
					{
						if (child.gameObject.name.Contains("StreetCat"))
						{
							StreetCat.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseSquirrel)
					{
						if (child.gameObject.name.Contains("Squirrel"))
						{
							Squirrel.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.Fightkitten)
					{
						// Matches the shorter substring kitten, while FreePlay requires kittenCat,
						// so names that contain kitten but not kittenCat appear only in
						// CareerMode.
						if (child.gameObject.name.Contains("kitten"))
						{
							kitten.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightpetCat
					  || levelManager.CurrentLevelType == LevelSystemManager.LevelType.FightpetCatEatFish)
					{
						if (child.gameObject.name.Contains("petCat"))
						{
							petCat.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseChicken)
					{
						if (child.gameObject.name.Contains("Chicken"))
						{
							Chicken.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseMouse || levelManager.CurrentLevelType == LevelSystemManager.LevelType.chaseMouseAndDrinkMilk)
					{
						if (child.gameObject.name.Contains("Mouse"))
						{
							Mouse.Add(child.transform);
						}
					}
					if (levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbit || levelManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbitAndDrinkWater)
					{
						if (child.gameObject.name.Contains("Rabbit"))
						{
							Rabbit.Add(child.transform);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the whole map on every enable. Old clones are destroyed, the lists are emptied and
	/// setPlayer is reset so Update recentres the view. CreateObj must run before Place, because
	/// Place only reads the lists.
	/// </summary>
	void OnEnable()
	{
		if (tempObj.Count > 0)
		{
			foreach (GameObject child in tempObj)
			{
				// Destroy takes effect at the end of the frame, so the old blips are still present
				// while the new ones are created.
				Destroy(child);
			}
		}
		Rabbit.Clear();
		Chicken.Clear();
		Fish.Clear();
		Bags.Clear();
		Meat.Clear();
		Milk.Clear();
		water.Clear();
		Food.Clear();
		Mouse.Clear();
		StreetCat.Clear();
		kitten.Clear();
		petCat.Clear();
		Squirrel.Clear();
		setPlayer = false;
		CreateObj();
		Place();
	}

	/// <summary>
	/// Each list gets the same treatment: clone its template, parent it, position it, zero its
	/// rotation, record it in tempObj, then scale it 0.6 in FreePlay or 0.8 in CareerMode.
	/// </summary>
	private void Place()
	{
		foreach (Transform child in water)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;

			temp = Instantiate(waterblip.gameObject);
			// SetParent keeps the world transform by default, which is why local position and
			// rotation are overwritten right after.
			temp.transform.SetParent(MapParentReferance.transform);
			// Example: with a 1400 by 1000 Map rect, an item 350 units along X and 250 along Z
			// from TerrainObject lands at local (350/700*1400, 250/500*1000) = (700, 500).
			// Negative offsets give negative positions.
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			// The two scale branches exclude each other; in any other mode the clone keeps the
			// scale that SetParent produced.
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Milk)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(MilkBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Meat)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(MeatBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}

		}
		foreach (Transform child in Food)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(FoodBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Fish)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(FishBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Mouse)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(MouseBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Rabbit)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(RabbitBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Chicken)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(ChickenBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in Squirrel)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(SquirrelBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in kitten)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(kittenBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in StreetCat)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(StreetCatBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
		foreach (Transform child in petCat)
		{
			xPosition = child.position.x - TerrainObject.position.x;
			yPosition = child.position.z - TerrainObject.position.z;
			temp = Instantiate(petCatBlip.gameObject);
			temp.transform.SetParent(MapParentReferance.transform);
			temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);
			temp.transform.localEulerAngles = new Vector3(0, 0, 0);
			tempObj.Add(temp);
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreePlay)
			{
				temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
			if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
			{
				temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
	}

	void Update()
	{
		// Skipped until the tag search has found the player, so the first frames after loading
		// show no player movement.
		if (Player)
		{
			xPosition = Player.position.x - TerrainObject.position.x;
			yPosition = Player.position.z - TerrainObject.position.z;
			// Uses the same 700 by 500 scaling as Place, so the player blip lines up with the item
			// blips.
			PlayerBlip.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0);

			// World yaw turns clockwise when seen from above, while UI Z rotation turns
			// counter-clockwise, so the yaw is negated; for example, yaw 90 becomes Z -90.
			PlayerBlip.transform.GetChild(0).GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -Player.eulerAngles.y);

			// The parent blip is kept unrotated so that only the heading child turns.
			PlayerBlip.localEulerAngles = new Vector3(0, 0, 0);
			// Being the last sibling makes the player blip draw on top of every item blip.
			PlayerBlip.SetSiblingIndex(MapParentReferance.transform.childCount - 1);

			if (!setPlayer)
			{
				Player = GameObject.FindWithTag("Player").transform;
				// Normalized scroll position is the blip coordinate divided by the map size; for
				// example, an anchored position of (700, 500) on a 1400 by 1000 map gives 0.5 on
				// both axes.
				Map.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = PlayerBlip.anchoredPosition.y / Map.rect.height;
				Map.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerBlip.anchoredPosition.x / Map.rect.width;
				setPlayer = true;
			}
		}
	}

}
