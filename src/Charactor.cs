/*
 * Runs one animal's life cycle in the scene: its starting stats, its behaviour-tree links, the
 * damage it takes, health regeneration, death, respawning and joining the player's clan. Start
 * pushes the inspector values into the base Animal setters and then wires the BehaviorTree
 * variables. Start also schedules initializePlayer 0.1 seconds later, so the "Player" tagged
 * object must exist by then. The hit methods share the current health, pack and death flags with
 * the FixedUpdate regeneration. On death they report to the quest manager, level XP and career
 * counters, and may schedule a respawn from Resources.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class Charactor : Animal
{
	public bool Human;
	public int speed;
	public int damge;
	/// <summary>
	/// The maximum health. The hit and regeneration code refill to it and cap at it, while
	/// getHealth() holds the current value.
	/// </summary>
	public float Health;
	/// <summary>
	/// The starting pack count, passed to the health bar as the reference beside the remaining
	/// count from getHealthPack().
	/// </summary>
	public int HealthPack;
	public int DeadPack;
	public bool IsDeath=false;
	public bool IsAiActive=false;
	/// <summary>
	/// While true, gethit ignores damage. gethit clears it through ResetHit one second later, but
	/// QuickDeath sets it with no reset.
	/// </summary>
	public bool ishit;
	public bool isAttacked=false;

	public Vector3 HealthBarDisplayHeight;
	public GameObject Follower;
	public string WalkAreaName;
	public SharedGameObjectList AreaList;

	Controller Player;
	GameObject HealthSystem;
	SharedGameObjectList PlayerList;
	public GameObject HitObject;
	LevelManager levelManager;
	public BehaviorTree PartnerAI;
	public BehaviorTree EnemeyAI;
	public bool MenuObject;

	private void Start()
	{
		// The Health, HealthPack, speed and damge fields keep the starting values after this, and
		// the base class holds the live ones.
		setHealthPack (HealthPack);
		setSpeed (speed);
		setHealth (Health);
		setDamageAmount (damge);
		CharactorAnimator = this.GetComponent<Animator> ();

		if (!MenuObject) {
			Invoke ("initializePlayer",0.1f);
		}
			
		// GetComponentsInChildren also returns the area object's own transform, so the area root
		// is added to the walk points along with its children.
		if (WalkAreaName != string.Empty) 
		{
			foreach (Transform TempAreaPoint in GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform> ()) 
			{
				AreaList.Value.Add (TempAreaPoint.gameObject);
			}
			transform.GetComponent <BehaviorTree> ().SetVariable ("WalkArea", AreaList);
		}

		if (Follower) 
		{
			transform.GetComponent <BehaviorTree> ().SetVariableValue ("Leader", Follower);
		}

		// Non-menu animals start with AI, animation and navigation switched off, so other code
		// must turn them back on.
		if (!MenuObject) {
			GetComponent<BehaviorTree> ().enabled = false;
			GetComponent<Animator> ().enabled = false;
			GetComponent<NavMeshAgent> ().enabled = false;
		}
	}

	void initializePlayer()
	{
		// The player's Controller is kept for Attack and for the PlayerTarget variable. With a
		// Controller on this object, the target goes to the EnemeyAI tree rather than the object's
		// own tree.
		Player = GameObject.FindWithTag ("Player").GetComponent<Controller> ();  
		if (GameObject.FindWithTag ("LevelManager")) {
			levelManager = GameObject.FindWithTag ("LevelManager").GetComponent<LevelManager> ();
		}
		if (GetComponent<Controller> ()) {
			EnemeyAI.SetVariableValue ("PlayerTarget", Player.gameObject);
		} else {
			transform.GetComponent <BehaviorTree> ().SetVariableValue ("PlayerTarget", Player.gameObject);
		}


	}


	/// <summary>
	/// Kills at once with no pack check. It sets ishit and never resets it, so later gethit calls
	/// do nothing, and it queues a respawn in 4 seconds.
	/// </summary>
	public void QuickDeath()
	{
		SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Roar");
		setHealth (0);
		ishit = true;
		IsDeath = true;
		QuestKillDataSend ();
		Invoke ("initNewAndDestroyOld", 4f);
		GetComponent<CapsuleCollider> ().enabled = true;
		GetComponent<Rigidbody> ().isKinematic = true;
		if (UserPrefs.isBlood) {
			GameObject BloodSpread = (GameObject)Instantiate (Resources.Load ("Effects/bloodSpread"), transform.position, Quaternion.identity);
			BloodSpread.transform.parent = gameObject.transform;
		
		}
	}
		

	/// <summary>
	/// Normal damage path. A one-second window follows each accepted hit, so repeated calls inside
	/// it are dropped. It also restarts the regeneration delay so that healing waits after a hit.
	/// </summary>
	public void gethit(float damageAmount)
	{
		if(!ishit)
		{
		
			Start_Helath ();
			PlaySound ();
			// Only non-human animals get a floating health bar. It is removed after 2 seconds, so
			// the next hit may create a new one.
			if (!HealthSystem && !Human) 
			{
				HealthSystem=(GameObject)Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"),Vector3.zero,Quaternion.identity);
				Invoke ("DestroyHealthSystem",2f);
			}
			ishit = true;
			isAttacked = true;
			setHealth(getHealth() - damageAmount);
			// Free mode gives 3 to 6 XP per hit, because the int Random.Range leaves out its upper
			// bound.
			if( (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode) && !Human)
			{
				if (levelManager) {
					levelManager.IncreaseInXp(UnityEngine.Random.Range(3, 7));
				}
			}

				Invoke("ResetHit",1f);

				if (HealthSystem) 
				{
					HealthSystem.transform.GetChild (0).GetComponent<HealthSystem> ().SetReferanceHealth (Health, getHealth (), HealthPack, getHealthPack ());
				}


				// A pack absorbs the killing blow and refills health. For example, with Health
				// 100, one pack and 10 current health, a 15 damage hit gives -5, which uses the
				// pack and restores 100. The next lethal hit then kills.
				if (getHealth () <= 0) 
				{
					if (getHealthPack () > 0) 
					{
						setHealthPack (getHealthPack () - 1);
						setHealth (Health);

					} else if(!IsDeath){
						IsDeath = true;

					    if( SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.FreeMode)
				        {
					         if (levelManager) levelManager.IncreaseInXp (Constants.XpKillAnimal);
							QuestKillDataSend ();
				        }

						// In career mode, the animal's name picks which level counter drops. The
						// counter only drops when the current level type matches, and never below
						// zero. CheckLevelComplete runs after each matching kill.
						if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
						{
							var levelSystemManager = UnityEngine.Object.FindObjectOfType<LevelSystemManager>();

							if (transform.name.Contains("StreetCat"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCat || levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.FightStreetCatEatMeat)
								{
									if (levelSystemManager.streetCatCount > 0)
									{
										levelSystemManager.streetCatCount--;
									}
									levelSystemManager.CheckLevelComplete();
								}
							}

							if(this.transform.name.Contains("Mouse"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseMouse || levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.chaseMouseAndDrinkMilk)
								{
									if (levelSystemManager.mouseCount > 0)
									{
										levelSystemManager.mouseCount--;
									}
									SingletonForScripts<SoundManager>.Instance.playAnimalSound("Rat");
									levelSystemManager.CheckLevelComplete();
								}
							}

							if (transform.name.Contains("Chicken"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseChicken)
								{
									if (levelSystemManager.chikenCount > 0)
									{
										levelSystemManager.chikenCount--;
									}
									SingletonForScripts<SoundManager>.Instance.playAnimalSound("Chicken");
									levelSystemManager.CheckLevelComplete();
								}
							}

							if (transform.name.Contains("Squirrel"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseSquirrel)
								{
									if (levelSystemManager.squirrelCount > 0)
									{
										levelSystemManager.squirrelCount--;
									}
									SingletonForScripts<SoundManager>.Instance.playAnimalSound("Squirrel");
									levelSystemManager.CheckLevelComplete();
								}
							}

							if(this.transform.name.Contains("Rabbit"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbit || levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.ChaseRabbitAndDrinkWater)
								{
									if (levelSystemManager.rabbitCount > 0)
									{
										levelSystemManager.rabbitCount--;
									}
									SingletonForScripts<SoundManager>.Instance.playAnimalSound("Rabbit");
									levelSystemManager.CheckLevelComplete();
								}
							}

							if (transform.name.Contains("kitten"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.Fightkitten)
								{
									if (levelSystemManager.kittenCount > 0)
									{
										levelSystemManager.kittenCount--;
									}
									levelSystemManager.CheckLevelComplete();
								}
							}

							if (transform.name.Contains("petCat"))
							{
								if (levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.FightpetCat || levelSystemManager.CurrentLevelType == LevelSystemManager.LevelType.FightpetCatEatFish)
								{
									if (levelSystemManager.petCatCount > 0)
									{
										levelSystemManager.petCatCount--;
									}
									levelSystemManager.CheckLevelComplete();
								}
							}

						
						}

						Object.Destroy (HealthSystem);

						// Objects with a FindObject component skip the death effect and the
						// 8-second removal and stay in the scene.
						if(!GetComponent<FindObject>())
						{
							EffectManager.instance.ShowEffect (EffectManager.EffectType.Death, transform.position + new Vector3(0f, 0.3f, 0f), default(Quaternion));
							Object.Destroy (gameObject, 8f);
						}
						// A Controller-driven animal is left tagged "JoinClan" for the clan flow.
						// Other animals get a collider and a kinematic body instead.
						if (GetComponent<Controller> ()) {
							gameObject.tag = "JoinClan";
						} else {
							GetComponent<CapsuleCollider> ().enabled = true;
							GetComponent<Rigidbody> ().isKinematic = true;
						}
					}
				}

			}
		
	}
	void DestroyAnimal()
	{

	}
	/// <summary>
	/// Heavy hit with no ishit gate and no one-second window. It gives 3 to 6 XP on every hit
	/// whatever the mode or Human flag. Its health bar is removed after 0.05 seconds. On death it
	/// queues a respawn but does not touch the career counters.
	/// </summary>
	public void getPowerhit(float damageAmount)
	{
		if(!HealthSystem)
		{
			HealthSystem=(GameObject)Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"),Vector3.zero,Quaternion.identity);
			Invoke ("DestroyHealthSystem",0.05f);
		}


		PlaySound ();
		Start_Helath ();
		setHealth(getHealth() - damageAmount);
		if (levelManager) levelManager.IncreaseInXp (UnityEngine.Random.Range(3,7));

		if (HealthSystem)  
		{
			HealthSystem.transform.GetChild (0).GetComponent<HealthSystem> ().SetReferanceHealth (Health,getHealth(),HealthPack,getHealthPack());
		}

		if (getHealth () <= 0) 
		{
			if (getHealthPack () > 0) 
			{
				setHealthPack (getHealthPack () - 1);
				setHealth (Health);

			} else if(!IsDeath){
				IsDeath = true;
				if (levelManager) levelManager.IncreaseInXp (Constants.XpKillAnimal);
				QuestKillDataSend ();
				Invoke ("initNewAndDestroyOld", 4f);
				Object.Destroy (HealthSystem);
				if (GetComponent<Controller> ()) {
					gameObject.tag = "JoinClan";
				} else {
					GetComponent<CapsuleCollider> ().enabled = true;
					GetComponent<Rigidbody> ().isKinematic = true;
					if (UserPrefs.isBlood) {
						GameObject BloodSpread = (GameObject)Instantiate (Resources.Load ("Effects/bloodSpread"), transform.position, Quaternion.identity);
						BloodSpread.transform.parent = gameObject.transform;
				
					}
			
				}
			}
		}

	}

	/// <summary>
	/// Strips "(Clone)" from the name and looks for an object called name plus "Area". If one
	/// exists, it loads the same-named prefab from WolfPrefabsRagdoll and places it within -20..19
	/// on x and -40..39 on z of that area. It renames the new animal without "(Clone)" so that its
	/// own later respawn finds the same area.
	/// </summary>
	void initNewAndDestroyOld()
	{
		if (GameObject.Find (gameObject.name.Replace ("(Clone)", string.Empty) + "Area")) {
			GameObject dupicateAnimal = (GameObject)Instantiate (Resources.Load ("WolfPrefabsRagdoll/" + this.gameObject.name.Replace ("(Clone)", string.Empty)), GameObject.Find (gameObject.name.Replace ("(Clone)", string.Empty) + "Area").transform.position + new Vector3 (UnityEngine.Random.Range (-20, 20), 0, UnityEngine.Random.Range (-40, 40)), Quaternion.identity);
			dupicateAnimal.gameObject.name = this.gameObject.name.Replace ("(Clone)", string.Empty);
		}
	}


	public void ResetHit()
	{
		ishit = false;
	}

	public void DestroyHealthSystem()
	{
		Object.Destroy(HealthSystem);
	}
		
	/// <summary>
	/// Deals this animal's damge value to the player's Controller. It does nothing when no "Player"
	/// tagged object exists.
	/// </summary>
	public void Attack()
	{
		if (GameObject.FindWithTag ("Player")) 
		{
			PlaySound ();
			Player = GameObject.FindWithTag ("Player").GetComponent<Controller> ();  
			HitObject = Player.gameObject;
			Player.gethit (damge);
		}
	}


	public void meow()
	{
	}
	/// <summary>
	/// Regeneration runs in FixedUpdate and stops for good once IsDeath is set.
	/// </summary>
	private void FixedUpdate()
	{
		if (IsDeath)
			return;
		Update_IncreaseHelath ();
	}

	float HealthStartTime = 0;
	float Healthdelay =0;
	float HealthcurrentTime = 0;
	float HealthIncreaseby = 0.01f;

	public void Start_Helath()
	{
		// The wait between health ticks is derived from the constant. If IncreaseEnemyHealthBy
		// were 10, the delay would be 1 second, giving 0.01 health per second.
		Healthdelay = (Constants.IncreaseEnemyHealthBy / 10f);
		HealthStartTime = Time.time;
	}

	public void Update_IncreaseHelath()
	{
		HealthcurrentTime = Time.time - HealthStartTime;
		IncreseInHealth (HealthTimeRecord ());
	}
	float storeSpeed;
	/// <summary>
	/// Returns the 0.01 tick once the elapsed time passes the delay and restarts the timer.
	/// Otherwise it returns 0, so most fixed steps add nothing.
	/// </summary>
	public float HealthTimeRecord()
	{
		if (HealthcurrentTime > Healthdelay) {
			HealthcurrentTime = 0;
			HealthStartTime = Time.time;
			return HealthIncreaseby;
		}
		return 0;
	}

	/// <summary>
	/// Heals only while health is above zero, so a dead or zeroed animal never revives this way.
	/// The result is clamped to the maximum Health.
	/// </summary>
	public void IncreseInHealth(float Value)
	{
		if(getHealth()>0)
		{
			setHealth (getHealth () + Value);
			if (getHealth () >= Health) 
			{
				setHealth (Health);
			}
		}
	}

	/// <summary>
	/// Needs a Controller on this object, whose isFemale flag picks the male or female partner
	/// prefab. It draws a random index from 0 to Lion_Names.Length - 1 for the name. It saves the
	/// partner and then the player before destroying this animal.
	/// </summary>
	public void JoinClan()
	{
		int randomName=Random.Range(0,Constants.Lion_Names.Length);

		if (!GetComponent<Controller> ().isFemale) 
		{
			GameObject tempPartnerWolf=(GameObject)Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfMalePartner"),transform.position,transform.rotation);
			tempPartnerWolf.GetComponent<Controller> ().Name = Constants.Lion_Names [randomName];
			tempPartnerWolf.gameObject.name = Constants.Lion_Names [randomName];
			// The data key is the creature's name plus a new Guid, so no two partners share a key.
			tempPartnerWolf.GetComponent<Controller> ().DataKey=gameObject.name+System.Guid.NewGuid();
			tempPartnerWolf.GetComponent<Controller> ().SaveData();
		} 
		else if (GetComponent<Controller> ().isFemale) 
		{
			GameObject tempPartnerWolf=(GameObject)Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfFemalePartner"),transform.position,transform.rotation);
			tempPartnerWolf.GetComponent<Controller> ().Name = Constants.Lion_Names [randomName];
			tempPartnerWolf.gameObject.name = Constants.Lion_Names [randomName];
			tempPartnerWolf.GetComponent<Controller> ().DataKey=gameObject.name+System.Guid.NewGuid();
			tempPartnerWolf.GetComponent<Controller> ().SaveData();

		}
		GameObject.FindWithTag ("Player").GetComponent<Controller> ().SaveData();
		Destroy (gameObject);
	}

	/// <summary>
	/// Names containing "Mouse" or "Rabbit" count toward task quests, and every other kill counts
	/// toward kill quests.
	/// </summary>
	void QuestKillDataSend()
	{
		if (gameObject.name.Contains ("Mouse") || gameObject.name.Contains ("Rabbit")) {
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck (this.gameObject.name);
		} else {
			SingletonForScripts<QuestManager>.Instance.KillQuestCheck (this.gameObject.name);
		}
	}

	void OnTriggerEnter(Collider other)
	{

	}

	void OnTriggerExit(Collider other)
	{
	
	}

	/// <summary>
	/// The checks are independent, so a name matching several substrings plays several sounds. Any
	/// name containing "Cat", such as "StreetCat" or "petCat", plays the cat sound.
	/// </summary>
	public void PlaySound()
	{
		if (gameObject.name.Contains ("SheepDog")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("dog");
		} 
		if (gameObject.name.Contains ("BullDog")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("dog");
		} 
		if (gameObject.name.Contains ("Dalmatian")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("dog");
		} 
		if (gameObject.name.Contains ("PetDog")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("dog");
		} 
		if (gameObject.name.Contains ("GermanShephard")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("dog");
		} 
		if (gameObject.name.Contains ("Cat")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Cat");
		} 

	}
	public void FightEffectSound()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("FightEffect");
	}
	public void NavMesgOff()
	{
	}
	public void NavMesgOn()
	{
	}
}
