/*
 * Drives one player vehicle, either the loader or the truck as chosen by isLoader, and ties its
 * RCC car controller to the shared game state in GameManager. OnEnable and SetVariables derive
 * steering, top speed, torque, health and fuel limits from the saved upgrade levels of the chosen
 * stats set, and Upgrade buys levels and reapplies them. Each frame, Update points the arrow,
 * moves the grab, tracks mission distance, handles death, refuelling, repair and garage speeding
 * fines, then refreshes the text and bars. Trigger zones raise service buttons and complete
 * deliveries. missionGiver, MissionSet and MissionSearch start missions, and MissionComplite pays
 * for them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TruckManager : MonoBehaviour
{
	private int[] speedPrice = new int[]
	{
			300,
			480,
			790,
			1350,
			2400,
			4480,
			8780
	};

	private int[] controlabillityPrice = new int[]
	{
			250,
			390,
			630,
			1050,
			1830,
			3340,
			6390,
			12870
	};

	private int[] powerPrice = new int[]
	{
			200,
			300,
			480,
			790,
			1350
	};

	public string nameTruck;

	public Camera cam;

	public GameObject grab;

	public GameObject innerGrab;

	public GameObject emptyBody;

	public GameObject fullBody;

	public GameObject arrow;

	public Transform whereToShow;

	public GameObject bodyDown;

	public GameObject[] trailers;

	public GameObject trailer;

	public GameObject[] inTrailer;

	public int startCity;

	public int finishCity;

	public GameObject stopSignal;

	public Image fineFulles;

	public Slider GrabControlSlider;

	/// <summary>
	/// Holds mission slots that TextControler always labels at indexes 0 to 2. missionGiver indexes
	/// this array, trailers and inTrailer with the same mission number.
	/// </summary>
	public MissionManager[] misManager = new MissionManager[3];

	public TruckInfo truckContainer;

	public TextManager textConteiner;

	public ImageContainer imageConteiner;

	public GameObject[] lights;

	private int lightId;

	public GameObject city_1;

	public GameObject city_2;

	public GameObject city_3;

	public bool isLoader = true;

	public GameObject gas;

	public GameObject brake;

	private CargoManager carg;

	private float fineTimer;

	/// <summary>
	/// Countdown in seconds until the next garage speeding fine; entering or leaving the garage
	/// resets it to 10.
	/// </summary>
	private float timer = 5f;

	private bool fineBool;

	public Transform[] misCube;

	private float distToCube;

	public bool isRefuels;

	public bool isRepair;

	private bool iPressed;

	public truckShopManager shop;

	public GControler GameManager;

	public GameObject deathWindow;

	public GameObject btnRefuels;

	public GameObject btnRepair;

	public GameObject stop;

	public Res_Car mySpawnPoint;

	public bool once;

	private GameObject colledObj;

	private Vector3 startPosition;

	/// <summary>
	/// Sum of per-frame moves while a mission is active; missionGiver resets it and MissionComplite
	/// turns it into distance pay.
	/// </summary>
	private float coveredDistance;

	/// <summary>
	/// Share of cargo kept, read from the CargoController of active trailers; it multiplies the
	/// whole mission payout.
	/// </summary>
	private float penalty = 1f;

	public bool goingDown;
	public bool goingUp;

	/// <summary>
	/// Cargo bonus, which MissionComplite sets to 50 when an inner trailer is active and
	/// missionGiver clears.
	/// </summary>
	private int plus;


	private void Awake()
	{
		distToCube = 1000000000f;
	}


	private void OnEnable()
	{
		// isLoader picks both the arrow target tag, Ore or UnloadingZone, and which stats set the
		// upgrade levels come from.
		if (isLoader)
		{
			whereToShow = GameObject.FindGameObjectWithTag("Ore").transform;

			// The lvlFuel level of this stats set feeds steerAngle at 5 per level. Torque example:
			// startAcceleration 3 and lvlAcceleration 2 give 300 + 500 = 800.
			GetComponent<RCCCarControllerV2>().steerAngle = truckContainer.controllabilyty + 5 * GameManager.statsLoader.lvlFuel;
			GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsLoader.lvlSpeed;
			GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsLoader.lvlAcceleration;
		}
		else
		{
			whereToShow = GameObject.FindGameObjectWithTag("UnloadingZone").transform;

			GetComponent<RCCCarControllerV2>().steerAngle = truckContainer.controllabilyty + 5 * GameManager.statsTruck.lvlFuel;
			GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsTruck.lvlSpeed;
			GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsTruck.lvlAcceleration;
		}
		// Each health level adds 20, so startHealth 100 at level 3 gives 160.
		truckContainer.maxHealth = truckContainer.startHealth + 20 * (isLoader ? GameManager.statsLoader.lvlHealth : GameManager.statsTruck.lvlHealth);
		switch (GameManager.difficulty)
		{
			case 0:
				// Easy gives 20 more fuel, hard 10 less; difficulties other than 0 to 2 leave
				// fuelMax untouched.
				truckContainer.fuelMax = truckContainer.startFuel + 20;
				break;
			case 1:
				truckContainer.fuelMax =truckContainer.startFuel ;
				break;
			case 2:
				truckContainer.fuelMax = truckContainer.startFuel - 10;
				break;
		}
	}

	public void GrabMove()
	{
		// Slider value 0 to 1 maps linearly to a local X angle of 270 to 350 degrees; 0.5 gives
		// 310.
		grab.transform.localEulerAngles = new Vector3(270f + 80f * GrabControlSlider.value, 0f, 0f);
	}

	private void Update()
	{
		if (arrow != null)
		{
			arrow.transform.LookAt(new Vector3(whereToShow.position.x, arrow.transform.position.y, whereToShow.position.z), Vector3.up);
		}
		// Lowering adds 15 degrees a second to the local X angle, but only while the world X angle
		// lies strictly between 10 and 350; raising subtracts with no limit.
		if (goingDown)
		{
			if (grab.transform.rotation.eulerAngles.x > 10)
			{
				if (grab.transform.rotation.eulerAngles.x < 350)
				{
					grab.transform.localEulerAngles = new Vector3(grab.transform.localEulerAngles.x + 15*Time.deltaTime, 0, 0);
				}
			}
		}
		if (goingUp)
		{
			grab.transform.localEulerAngles = new Vector3(grab.transform.localEulerAngles.x - 15 * Time.deltaTime, 0, 0);
		}
		if (truckContainer.missionTaked)
		{
			// Adding the distance since the last frame and then moving startPosition forward sums
			// the path actually driven, not the straight line from the pickup.
			coveredDistance += Vector3.Distance(startPosition, gameObject.transform.position);
			startPosition = gameObject.transform.position;
			imageConteiner.btnShop.interactable = false;
			imageConteiner.btnShop2.interactable = false;
		}
		else
		{
			imageConteiner.btnShop.interactable = true;
			imageConteiner.btnShop2.interactable = true;
		}
		GameManager.idTruck = truckContainer.idTruck;
		// once must be true for the health death to fire, and it is cleared so this branch opens
		// the death window only one time. The empty-fuel check below opens the window on every
		// frame that fuel is at or below zero.
		if (truckContainer.currentHealth <= 0f && once)
		{
			gas.GetComponent<RCCUIController>().input = 0;
			brake.GetComponent<RCCUIController>().input = 0;
			deathWindow.SetActive(true);
			GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
			Time.timeScale = 0f;
			once = false;
		}
		if (truckContainer.fuelCurrent <= 0)
		{
			gas.GetComponent<RCCUIController>().input = 0;
			brake.GetComponent<RCCUIController>().input = 0;
			deathWindow.SetActive(true);
			Time.timeScale = 0f;
		}
		// Refilling zeroes gas and brake input every frame and adds 6 fuel a second, so 30 missing
		// fuel takes 5 seconds. Reaching fuelMax stops it and clears iPressed, which lets ReSpawn
		// sell again.
		if (isRefuels)
		{
			gas.GetComponent<RCCUIController>().input = 0;
			brake.GetComponent<RCCUIController>().input = 0;
			truckContainer.fuelCurrent += Time.deltaTime * 6f;
			imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = true;
			if (truckContainer.fuelCurrent >= truckContainer.fuelMax)
			{
				isRefuels = false;
				btnRefuels.SetActive(false);
				imageConteiner.fuelBar.GetComponent<flashBar>().needFlash = false;
				iPressed = false;
			}
		}
		// Repair works the same way at 10 health a second.
		if (isRepair)
		{
			gas.GetComponent<RCCUIController>().input = 0;
			brake.GetComponent<RCCUIController>().input = 0;
			truckContainer.currentHealth += Time.deltaTime * 10f;
			imageConteiner.healthBar.GetComponent<flashBar>().needFlash = true;
			if (truckContainer.currentHealth >= truckContainer.maxHealth)
			{
				isRepair = false;
				btnRepair.SetActive(false);
				imageConteiner.healthBar.GetComponent<flashBar>().needFlash = false;
				iPressed = false;
			}
		}
		// Inside a garage zone the timer only runs while speed is 61 or more. The fill shows
		// elapsed time, so timer 2.5 gives 0.75. Reaching zero costs 500 money and restarts the
		// 10-second count, and dropping below 61 resets it.
		if (fineBool)
		{
			fineFulles.fillAmount = 1f - timer / 10f;
			if (GetComponent<RCCCarControllerV2>().speed >= 61f)
			{
				timer -= Time.deltaTime;
				stopSignal.GetComponent<flashBar>().needFlash = true;
				if (timer <= 0f)
				{
					timer = 10f;
					GameManager.money -= 500;
					GameManager.TextShow("Money penalty: \n 500", Color.red);
				}
			}
			else
			{
				stopSignal.GetComponent<flashBar>().needFlash = false;
				timer = 10f;
			}
		}
		TextControler();
		ImageControler();
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "UnloadingZone")
		{
			bodyDown.SetActive(true);
		}
		if (coll.CompareTag("garage"))
		{
			stopSignal.SetActive(true);
			fineBool = true;
			timer = 10f;
		}
		// Service buttons appear only when fuel or health is below its maximum; leaving the zone
		// hides them whatever the level.
		if (coll.CompareTag("fuel") && truckContainer.fuelCurrent < truckContainer.fuelMax)
		{
			btnRefuels.SetActive(true);
			stop.SetActive(true);
		}
		if (coll.CompareTag("repair") && truckContainer.currentHealth < truckContainer.maxHealth)
		{
			btnRepair.SetActive(true);
			stop.SetActive(true);
		}
		// Delivery completes only at the trigger whose CityInfo id equals finishCity, as chosen by
		// MissionSet.
		if (coll.CompareTag("missionTaker") && truckContainer.missionTaked && finishCity == coll.GetComponent<CityInfo>().cityId)
		{
			MissionComplite();
			coll.GetComponent<missionGiverCargo>().Invis();
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == "UnloadingZone")
		{
			bodyDown.SetActive(false);
		}
		if (coll.CompareTag("garage"))
		{
			stopSignal.SetActive(false);
			fineBool = false;
			timer = 10f;
		}
		if (coll.CompareTag("fuel"))
		{
			btnRefuels.SetActive(false);
			stop.SetActive(false);
		}
		if (coll.CompareTag("repair"))
		{
			btnRepair.SetActive(false);
			stop.SetActive(false);
		}
	}

	private void OnCollisionEnter(Collision coll)
	{
		// Each impact cuts held gas and brake input by the relative speed divided by 200, so a
		// 40-unit impact removes 0.2.
		if (gas.GetComponent<RCCUIController>().input > 0)
		{
			gas.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude / 200;

		}
		if (brake.GetComponent<RCCUIController>().input > 0)
		{
			brake.GetComponent<RCCUIController>().input -= coll.relativeVelocity.magnitude / 200;
		}
	}

	private void TextMission(int id)
	{
		textConteiner.missionText.text = "Cargo: " + misManager[id].nameMission;
		Debug.Log(misManager[id].nameMission);
		Debug.Log(misManager[id].moneyForMission.ToString());
		// The shown pay adds plus, so it includes the inner-trailer bonus only after
		// MissionComplite has set it.
		textConteiner.moneyForMissionText.text = "Money:  " + (misManager[id].moneyForMission + plus).ToString();
	}

	public void TextControler()
	{
		for (int a = 0; a < 3; a++)
		{
			misManager[a].nameMissionTEXT.text = "Cargo: " + misManager[a].nameMission;
			misManager[a].moneyForMissionTEXT.text = "Salary: " + (misManager[a].moneyForMission).ToString();
			misManager[a].xpForMissionTEXT.text = "Experience: " + (misManager[a].xpForMission).ToString();
		}
		if (isLoader)
		{
			// The shown numbers are the next upgrade prices that Upgrade charges, 40 + 10 per
			// level. They are replaced by MAX at the caps of 8 fuel, 7 speed and 5 acceleration
			// levels.
			if (GameManager.statsLoader.lvlFuel < 8)
			{
				textConteiner.countFuel.text = (40 + 10 * GameManager.statsLoader.lvlFuel)+"";
			}
			else
			{
				textConteiner.countFuel.text = "MAX";
			}
			if (GameManager.statsLoader.lvlSpeed < 7)
			{
				textConteiner.countSpeed.text = (40 + 10 * GameManager.statsLoader.lvlSpeed) + "";
			}
			else
			{
				textConteiner.countSpeed.text = "MAX";
			}
			if (GameManager.statsLoader.lvlAcceleration < 5)
			{
				textConteiner.countAccel.text = (40 + 10 * GameManager.statsLoader.lvlAcceleration) + "";
			}
			else
			{
				textConteiner.countAccel.text = "MAX";
			}
		}
		else
		{
			if (GameManager.statsTruck.lvlFuel < 8)
			{
				textConteiner.countFuel.text = (40 + 10 * GameManager.statsTruck.lvlFuel) + "";
			}
			else
			{
				textConteiner.countFuel.text = "MAX";
			}
			if (GameManager.statsTruck.lvlSpeed < 7)
			{
				textConteiner.countSpeed.text = (40 + 10 * GameManager.statsTruck.lvlSpeed) + "";
			}
			else
			{
				textConteiner.countSpeed.text = "MAX";
			}
			if (GameManager.statsTruck.lvlAcceleration < 5)
			{
				textConteiner.countAccel.text = (40 + 10 * GameManager.statsTruck.lvlAcceleration) + "";
			}
			else
			{
				textConteiner.countAccel.text = "MAX";
			}
		}

		textConteiner.infoHealth.text = "Health: " + truckContainer.maxHealth;
		if (isLoader)
		{
			textConteiner.infoFuel.text = "Сontrollability: " + GameManager.statsLoader.lvlFuel;
		}
		else
		{
			textConteiner.infoFuel.text = "Сontrollability: " + GameManager.statsTruck.lvlFuel;
		}
		textConteiner.infoSpeed.text = "Max Speed: " + GetComponent<RCCCarControllerV2>().maxspeed;
		// Torque is divided by 100 for display, so 800 torque reads as Power: 8.
		textConteiner.infoAccel.text = "Power: " + GetComponent<RCCCarControllerV2>().engineTorque / 100f;
		textConteiner.levelText.text = truckContainer.level.ToString();
		textConteiner.moneyCurrentText.text = GameManager.money.ToString();
	}

	public void lowerGrab()
	{
		goingDown = true;
		goingUp = false;
	}
	public void riseGrab()
	{
		goingDown = false;
		goingUp = true;
	}
	public void stopGrab()
	{
		goingDown = false;
		goingUp = false;
	}

	private void ImageControler()
	{
		// Bars fill with the current-to-maximum ratio; 45 health out of 90 gives 0.5.
		imageConteiner.healthBar.fillAmount = truckContainer.currentHealth / truckContainer.maxHealth;
		imageConteiner.fuelBar.fillAmount = truckContainer.fuelCurrent / truckContainer.fuelMax;
		imageConteiner.xpBar.fillAmount = truckContainer.xpCurrent / truckContainer.xpMax;
	}
	private void MissionComplite()
	{
		string text = string.Empty;
		// Fuel and health are refilled before payout, whichever mission was active.
		truckContainer.fuelCurrent = truckContainer.fuelMax;
		truckContainer.currentHealth = truckContainer.maxHealth;
		for (int a = 0; a < misManager.Length; a++)
		{
			if (misManager[a].misTaked)
			{

				// For each trailer slot, an active outer trailer sets penalty to its saved cargo
				// share. An active inner trailer averages that share with its own and grants the
				// 50 bonus. A later slot overwrites the result of earlier ones.
				for (int b = 0; b < trailers.Length; b++)
				{
					if (trailers[b].activeSelf)
					{
						penalty = trailers[b].GetComponent<CargoController>().cargoPartSaved;
					}
					if (inTrailer[b].activeInHierarchy)
					{
						penalty = (penalty + inTrailer[b].GetComponent<CargoController>().cargoPartSaved) / 2;
						plus = 50;
					}
				}


				// Payout is (mission money + bonus + 5 per whole 21 units driven) times penalty.
				// Example: money 200, bonus 50 and 430 units give 20 × 5 = 100 distance pay; with
				// penalty 0.8 this yields (int)(350 × 0.8) = 280, shown as a 20% penalty.
				GameManager.money += (int)((misManager[a].moneyForMission + plus + ((int)coveredDistance / 21) * 5)*penalty);
				text = "MISSION COMPLETE " +
					"\nMoney for cargo:  " + (misManager[a].moneyForMission + plus).ToString() +
					"\n Money for distance:  " + (((int)coveredDistance / 21) * 5).ToString() +
					"\n Penalty:  " + ((1-penalty)*100).ToString() + "%"+
					"\n Total:  " + ((int)((misManager[a].moneyForMission + plus + ((int)coveredDistance / 21) * 5) * penalty)).ToString();
				truckContainer.movedCargo++;
				// TextMission runs after the bonus is set, so the cargo panel shows the money plus
				// 50 when an inner trailer was carried.
				TextMission(a);
				truckContainer.missionTaked = false;
				misManager[a].misTaked = false;
			}
			misManager[a].misTaked = false;
		}
		// All trailers, inner cargos and mission markers are hidden afterwards, even when no
		// mission was flagged as taken.
		foreach (GameObject cargo in trailers)
		{
			cargo.SetActive(false);
		}
		foreach (GameObject innerCargo in inTrailer)
		{
			innerCargo.SetActive(false);
		}
		foreach (Transform cube in misCube)
		{
			cube.gameObject.SetActive(false);
		}
		// text stays empty when no mission was marked as taken.
		GameManager.TextShow1(text, Color.green);
	}

	/// <summary>
	/// mission indexes misManager, trailers and inTrailer alike, and city is stored as the mission
	/// location. Velocities of the truck and trailers are zeroed so newly shown cargo does not
	/// inherit motion. startPosition, coveredDistance and plus are reset here, which the distance
	/// pay in MissionComplite relies on.
	/// </summary>
	public void missionGiver(int mission, int city)
	{
		misManager[mission].misTaked = true;
		misManager[mission].locationId = city;
		trailers[mission].SetActive(true);
		if (trailers[mission].GetComponent<Rigidbody>() != null)
		{
			trailers[mission].GetComponent<Rigidbody>().velocity *= 0f;
		}
		gameObject.GetComponent<Rigidbody>().velocity *= 0f;
		inTrailer[mission].SetActive(true);
		if (inTrailer[mission].GetComponent<Rigidbody>() != null)
		{
			inTrailer[mission].GetComponent<Rigidbody>().velocity *= 0f;
		}
		truckContainer.missionTaked = true;
		truckContainer.misId = mission;
		startPosition = gameObject.transform.position;
		coveredDistance = 0;
		plus = 0;
		Debug.Log(mission);
	}

	/// <summary>
	/// Resets health and fuel to their start values without the health-level or difficulty
	/// adjustments that OnEnable applies, and refills both. Handling is then rebuilt from the
	/// chosen stats set as in OnEnable.
	/// </summary>
	public void SetVariables()
	{
		truckContainer.maxHealth = truckContainer.startHealth;
		truckContainer.currentHealth = truckContainer.maxHealth;
		truckContainer.fuelMax = truckContainer.startFuel;
		truckContainer.fuelCurrent = truckContainer.fuelMax;
		if (isLoader)
		{
			GetComponent<RCCCarControllerV2>().steerAngle = truckContainer.controllabilyty + 5 * GameManager.statsLoader.lvlFuel;
			GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsLoader.lvlSpeed;
			GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsLoader.lvlAcceleration;
		}
		else
		{
			GetComponent<RCCCarControllerV2>().steerAngle = truckContainer.controllabilyty + 5 * GameManager.statsTruck.lvlFuel;
			GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsTruck.lvlSpeed;
			GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsTruck.lvlAcceleration;
		}
	}

	/// <summary>
	/// Cancels any mission: hides every trailer, inner cargo and marker, clears all misTaked flags
	/// and sets misId back to 0.
	/// </summary>
	public void dissmis()
	{
		foreach (GameObject cargo in trailers)
		{
			cargo.SetActive(false);
		}
		foreach (GameObject innerCargo in inTrailer)
		{
			innerCargo.SetActive(false);
		}
		for (int a = 0; a < misManager.Length; a++)
		{
			misManager[a].misTaked = false;
		}
		foreach (Transform cube in misCube)
		{
			cube.gameObject.SetActive(false);
		}
		truckContainer.misId = 0;
		truckContainer.missionTaked = false;
	}

	/// <summary>
	/// true buys a refuel for 1000 money and false buys a repair for 1500. iPressed blocks further
	/// purchases until Update finishes the fill and clears it; with too little money nothing
	/// happens.
	/// </summary>
	public void ReSpawn(bool fuel)
	{
		if (fuel)
		{

			if (!iPressed && GameManager.money >= 1000)
			{
				GameManager.money -= 1000;
				isRefuels = true;
				iPressed = true;
			}
		}
		else if (!iPressed && GameManager.money >= 1500)
		{
			GameManager.money -= 1500;
			isRepair = true;
			iPressed = true;
		}
	}

	/// <summary>
	/// i picks the stat: 1 health, 2 fuel, 3 speed, 4 acceleration; other values do nothing. Health
	/// costs 500 + 500 per current level up to level 10, so going from level 3 to 4 costs 2000,
	/// adds 20 to maxHealth and heals fully. The other stats cost 40 + 10 per level. A fuel level
	/// only reaches steerAngle at the next OnEnable or SetVariables. Progress is saved, then plp
	/// entries 0 to 3 mirror the new levels.
	/// </summary>
	public void Upgrade(int i)
	{
		if (isLoader)
		{
			if (i == 1 && GameManager.money >= 500 + 500 * GameManager.statsLoader.lvlHealth && GameManager.statsLoader.lvlHealth < 10)
			{
				GameManager.money -= 500 + 500 * GameManager.statsLoader.lvlHealth;
				GameManager.statsLoader.lvlHealth++;
				truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.statsLoader.lvlHealth;
				truckContainer.currentHealth = truckContainer.maxHealth;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[0].lvlSusla = GameManager.statsLoader.lvlHealth;
			}
			if (i == 2 && GameManager.statsLoader.lvlFuel < 8 && GameManager.money >= 40 + 10 * GameManager.statsLoader.lvlFuel)
			{
				GameManager.money -= 40 + 10 * GameManager.statsLoader.lvlFuel;
				GameManager.statsLoader.lvlFuel++;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[1].lvlSusla = GameManager.statsLoader.lvlFuel;
			}
			if (i == 3 && GameManager.statsLoader.lvlSpeed < 7 && GameManager.money >= 40 + 10 * GameManager.statsLoader.lvlSpeed)
			{
				GameManager.money -= 40 + 10 * GameManager.statsLoader.lvlSpeed;
				GameManager.statsLoader.lvlSpeed++;
				GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsLoader.lvlSpeed;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[2].lvlSusla = GameManager.statsLoader.lvlSpeed;
			}
			if (i == 4 && GameManager.statsLoader.lvlAcceleration < 5 && GameManager.money >= 40 + 10 * GameManager.statsLoader.lvlAcceleration)
			{
				GameManager.money -= 40 + 10 * GameManager.statsLoader.lvlAcceleration;
				GameManager.statsLoader.lvlAcceleration++;
				GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsLoader.lvlAcceleration;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[3].lvlSusla = GameManager.statsLoader.lvlAcceleration;

			}
		}
		else
		{
			if (i == 1 && GameManager.money >= 500 + 500 * GameManager.statsTruck.lvlHealth && GameManager.statsTruck.lvlHealth < 10)
			{
				GameManager.money -= 500 + 500 * GameManager.statsTruck.lvlHealth;
				GameManager.statsTruck.lvlHealth++;
				truckContainer.maxHealth = truckContainer.startHealth + 20 * GameManager.statsTruck.lvlHealth;
				truckContainer.currentHealth = truckContainer.maxHealth;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[0].lvlSusla = GameManager.statsTruck.lvlHealth;
			}
			if (i == 2 && GameManager.statsTruck.lvlFuel < 8 && GameManager.money >= 40 + 10 * GameManager.statsTruck.lvlFuel)
			{
				GameManager.money -= 40 + 10 * GameManager.statsTruck.lvlFuel;
				GameManager.statsTruck.lvlFuel++;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[1].lvlSusla = GameManager.statsTruck.lvlFuel;
			}
			if (i == 3 && GameManager.statsTruck.lvlSpeed < 7 && GameManager.money >= 40 + 10 * GameManager.statsTruck.lvlSpeed)
			{
				GameManager.money -= 40 + 10 * GameManager.statsTruck.lvlSpeed;
				GameManager.statsTruck.lvlSpeed++;
				GetComponent<RCCCarControllerV2>().maxspeed = truckContainer.startSpeed + 5 * GameManager.statsTruck.lvlSpeed;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[2].lvlSusla = GameManager.statsTruck.lvlSpeed;
			}
			if (i == 4 && GameManager.statsTruck.lvlAcceleration < 5 && GameManager.money >= 40 + 10 * GameManager.statsTruck.lvlAcceleration)
			{
				GameManager.money -= 40 + 10 * GameManager.statsTruck.lvlAcceleration;
				GameManager.statsTruck.lvlAcceleration++;
				GetComponent<RCCCarControllerV2>().engineTorque = truckContainer.startAcceleration * 100 + 250 * GameManager.statsTruck.lvlAcceleration;
				GameManager.SavePlayerPrefs();
				truckContainer.plp[3].lvlSusla = GameManager.statsTruck.lvlAcceleration;

			}
		}
	}

	/// <summary>
	/// Turns every light off, then advances lightId through 0, 1, 2 and turns that one on, so
	/// lights needs at least three entries. From the start, the first call shows index 1.
	/// </summary>
	public void LightsController()
	{
		foreach (GameObject light in lights)
		{
			light.SetActive(false);
		}
		lightId++;
		if (lightId > 2)
		{
			lightId = 0;
		}
		lights[lightId].SetActive(true);
	}

	/// <summary>
	/// Clears any current mission, then shows one randomly chosen marker with cargo id active on
	/// it; that marker's cargos array must cover id.
	/// </summary>
	public void MissionSearch(int id)
	{
		dissmis();
		foreach (Transform cube in misCube)
		{
			cube.gameObject.SetActive(false);
		}

		int cubeId = Random.Range(0, misCube.Length);
		misCube[cubeId].gameObject.SetActive(true);
		misCube[cubeId].GetComponent<missionGiverCargo>().cargos[id].SetActive(true);
		TextMission(id);
	}

	public void MissionSet(int cargoNumber)
	{
		// Random.Range with integer bounds excludes 2, so each pass picks city 1 or 2 and repeats
		// until it differs from startCity; a startCity of 1 always yields 2.
		do
		{
			switch (Random.Range(0, 2))
			{
				case 0:
					finishCity = 1;
					break;
				case 1:
					finishCity = 2;
					break;
			}
		}
		while (finishCity == startCity);
		truckContainer.fuelCurrent = truckContainer.fuelMax;
		truckContainer.currentHealth = truckContainer.maxHealth;
		missionGiver(cargoNumber, finishCity);
		// The marker index is finishCity - 1, so misCube needs entries 0 and 1.
		misCube[finishCity - 1].gameObject.SetActive(true);
	}

	/// <summary>
	/// Per-mission data and its three UI labels; misTaked marks the mission being delivered.
	/// </summary>
	[Serializable]
	public struct MissionManager
	{
		public bool misTaked;

		public int locationId;

		public string nameMission;

		public int moneyForMission;

		public int xpForMission;

		public int id;

		public Text nameMissionTEXT;

		public Text moneyForMissionTEXT;

		public Text xpForMissionTEXT;
	}

	[Serializable]
	public struct TextManager
	{
		public Text missionText;

		public Text moneyForMissionText;

		public Text xpForMissionText;

		public Text truckNameText;

		public Text levelText;

		public Text moneyCurrentText;


		public Text countHealth;

		public Text countFuel;

		public Text countSpeed;

		public Text countAccel;

		public Text infoHealth;

		public Text infoFuel;

		public Text infoSpeed;

		public Text infoAccel;
	}

	/// <summary>
	/// Shared state of this vehicle. missionTaked gates distance tracking and the shop buttons in
	/// Update.
	/// </summary>
	[Serializable]
	public struct TruckInfo
	{
		public int misId;

		public int startAcceleration;

		public int startSpeed;

		public int startHealth;

		public int startFuel;

		public int level;

		public int xpMax;

		public float xpCurrent;

		public int maxHealth;

		public float currentHealth;

		public int fuelMax;

		public float fuelCurrent;

		public int controllabilyty;

		public int idTruck;

		public int movedCargo;

		public bool missionTaked;

		public fuckOff[] plp;

	}

	[Serializable]
	public struct ImageContainer
	{
		public Image healthBar;

		public Image cargoHealthBar;

		public Image fuelBar;

		public Image xpBar;

		public Button btnMiss;

		public Button btnShop;

		public Button btnShop2;
	}
}
