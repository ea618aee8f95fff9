/*
 * Runs a two-vehicle loading game scene: it restores saved progress from PlayerPrefs in Awake,
 * keeps one vehicle pair from truckChanger active, and writes the state back on saves, shop
 * changes and scene exits. The pair is the vehicle at idTruck, which carries the loader levels and
 * grab controls, and its partner at idTruck + 1, which carries the truck levels and the empty or
 * full load body; currentIdTruck says which one is driven and followed by the camera. A round runs
 * SetTruck, then waitToSetTruck hands control to the partner and advances the loading place, then
 * SetLoader counts the delivery, updates progress and stars, and waitToSetLoader hands control
 * back and moves both vehicles to the next loading spot. buyCar changes idTruck and calls
 * ChangeTruck, which relocates the new pair and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GControler : MonoBehaviour
{
    /// <summary>
    /// Handed to both vehicles' RCCCarControllerV2 as steeringWheelTexture by PauseUnpause whenever
    /// the time scale is set to anything but 0 or 3.
    /// </summary>
    public Texture2D steer;
    /// <summary>
    /// Read from PlayerPrefs; 0, 1 and 2 pick the bronze, silver and gold columns of SetLoader's
    /// load table and the star count awarded, and also form part of the loadsNeed and Progress
    /// keys.
    /// </summary>
    public int difficulty = 0;
    /// <summary>
    /// Set to 1 through the isTrailer key by buying shop entry 5; LoadPlayerPrefs then makes entry
    /// 5 free and shows every vehicle's trailer.
    /// </summary>
    public int trailerIs;
    /// <summary>
    /// Loads still to deliver for the current Place and difficulty; SetLoader decrements it and
    /// refills it to the table total when it reaches 0.
    /// </summary>
    public int loadsNeed;
    public GameObject[] rescueMarks;

    public GameObject ppBack;
    public GameObject ppForward;

    public GameObject Gas;
    public GameObject Brake;

    public GameObject winPanel;
    bool isPlay;

    public GameObject grabContol;
    public GameObject innerGrabUpDown;
    public GameObject GrabUpDown;

    public Image missionProgress;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    /// <summary>
    /// Only loadPlaces[activeLoadingPlace] is kept active; waitToSetTruck steps through the entries
    /// in order and wraps back to 0.
    /// </summary>
    public GameObject[] loadPlaces;
    /// <summary>
    /// Only unloadPlaces[Place] is switched on at load time; Place comes from the Place key and
    /// defaults to 0.
    /// </summary>
    public GameObject[] unloadPlaces;
    /// <summary>
    /// Vehicles are used in pairs, idTruck and idTruck + 1, so every selectable idTruck needs an
    /// entry one past it, and each entry needs the TruckManager, RCCCarControllerV2 and
    /// RCCCarCameraConfig components fetched throughout this class.
    /// </summary>
    public GameObject[] truckChanger;
    public RCCCarCamera trCam;

    /// <summary>
    /// Index of the pair's first vehicle; set from the idTruck key on load and from the shop index
    /// in buyCar.
    /// </summary>
    public int idTruck = 0;
    /// <summary>
    /// Which of the two vehicles is being driven, idTruck or idTruck + 1; Update and Rescue act on
    /// this one.
    /// </summary>
    public int currentIdTruck;
    public truckShopManager trShop;

    public int money;

    public TruckManager manag;
    /// <summary>
    /// Highest shop index unlocked by a paid buy; LoadPlayerPrefs zeroes the prices of entries 0
    /// through boughtTruck.
    /// </summary>
    public int boughtTruck;

    public PositionLoc posContainer;
    public lvlsStats statsLoader;
    public lvlsStats statsTruck;
    public struct PositionLoc
    {
        public Vector3 posTruck;
        public Vector3 rotTruck;
    }
    /// <summary>
    /// Four upgrade levels, persisted as separate keys, once with a Loader suffix for statsLoader
    /// and once with a Truck suffix for statsTruck.
    /// </summary>
    [System.Serializable]
    public struct lvlsStats
    {
        public int lvlHealth;
        public int lvlFuel;
        public int lvlSpeed;
        public int lvlAcceleration;
    }
    /// <summary>
    /// hp, fu, sp and ac receive the statsLoader levels, and their Truck-suffixed counterparts the
    /// statsTruck levels, through lvlSusla in LoadPlayerPrefs.
    /// </summary>
    public fuckOff hp;
    public fuckOff fu;
    public fuckOff sp;
    public fuckOff ac;
    public fuckOff co;

    public fuckOff hpTruck;
    public fuckOff fuTruck;
    public fuckOff spTruck;
    public fuckOff acTruck;
    public fuckOff coTruck;

    public GameObject plane;
    public int tutorNeed;
    public GameObject tutor;
    public GameObject map;
    public GameObject susla;
    /// <summary>
    /// Carries the old vehicle's misId across the switch in buyCar so the mission can be given to
    /// the new vehicle.
    /// </summary>
    private int missidRemember;
    public missFailed mf;
    public MissCompl mc;
    /// <summary>
    /// Index into loadPlaces; persisted under LoadingPlace with 2 as the default, and it also picks
    /// the spawn coordinates in LoadPlayerPrefs and waitToSetLoader.
    /// </summary>
    public int activeLoadingPlace = 2;
    public GameObject loading;
    public spawnbotonwp spawnCar;
    public Text failText;
    public Text winText;

    public PhysicMaterial[] mediumMaterials = new PhysicMaterial[3];
    public PhysicMaterial[] hardMaterials = new PhysicMaterial[3];

    private bool car;
    /// <summary>
    /// Index into unloadPlaces and the row of SetLoader's load table; also part of the loadsNeed,
    /// Progress and stars keys.
    /// </summary>
    int Place;
    /// <summary>
    /// LoadPlayerPrefs runs in Awake so vehicles, prices and mission state are set before any
    /// Start; the closing PauseUnpause(0) replaces the time scale of 1 just set, so the scene opens
    /// with time stopped and the steering wheel texture hidden until PauseUnpause gets another
    /// value.
    /// </summary>
    void Awake()
    {
        Instantiate(map);
        Time.timeScale = 1;
        LoadPlayerPrefs();
        PauseUnpause(0);
    }
    void Update()
    {
        // The plane follows the driven vehicle in x and z only, keeping its own height, and turns
        // to the vehicle's yaw plus 180 degrees; pitch and roll are dropped.
        plane.transform.position = new Vector3(truckChanger[currentIdTruck].transform.position.x, plane.transform.position.y, truckChanger[currentIdTruck].transform.position.z);
        plane.transform.rotation = Quaternion.Euler(new Vector3 (0, truckChanger[currentIdTruck].transform.eulerAngles.y + 180, 0));
 
        if (Input.GetKeyDown(KeyCode.Alpha0)) 
        {
            Replay();
        }
		
		// DeleteAll clears the saved keys but not the values already loaded into this scene's
		// fields, so a later SavePlayerPrefs writes those back.
		if (Input.GetKeyDown(KeyCode.Z)) 
        {
			PlayerPrefs.DeleteAll();
        }
        if (Screen.sleepTimeout == 0)
        {
            RenderSettings.skybox = null;
        }

        // Runs every frame and overrides the shop price text, matching buyCar's rule that entry i
        // is open only when i <= boughtTruck + 1, with trailer entry 5 exempt. Example:
        // boughtTruck 0, i 2 gives 0 < 1, so the warning shows; boughtTruck 1, i 2 gives 1 < 1
        // false, and the price is rewritten from truckShop[2].
        if (boughtTruck < trShop.i - 1 && trShop.i != 5)
            trShop.Price.text = "YOU MUST BUY THE PREVIOUS TRUCK";
        else if (trShop.i == 2)
            trShop.Price.text = "Price: " + trShop.truckShop[2].Price.ToString();
    }
    /// <summary>
    /// Each GetInt without a default returns 0 for a missing key, so a fresh save starts at
    /// difficulty 0, no money, level 0 stats, Place 0 and loadsNeed 0; idTruck falls back to its
    /// inspector value and LoadingPlace to 2.
    /// </summary>
    private void LoadPlayerPrefs()
    {
        difficulty = PlayerPrefs.GetInt("difficulty");
        trailerIs = PlayerPrefs.GetInt("isTrailer");
        loadsNeed = PlayerPrefs.GetInt("loadsNeed");
        idTruck = PlayerPrefs.GetInt("idTruck", idTruck);
        // Grab controls are turned on only when the pair's first vehicle reports isLoader; nothing
        // here turns them off.
        if (truckChanger[idTruck].GetComponent<TruckManager>().isLoader)
        {
            grabContol.SetActive(true);
        }
        if (trailerIs == 1)
        {
            trShop.truckShop[5].Price = 0;
            foreach (GameObject tr in truckChanger)
            {
                tr.GetComponent<TruckManager>().trailer.SetActive(true);
            }
        }
        truckChanger[idTruck].GetComponent<TruckManager>().SetVariables();
        tutorNeed = PlayerPrefs.GetInt("tutorNeed");
        money = PlayerPrefs.GetInt("money");
        truckChanger[idTruck].GetComponent<TruckManager>().startCity = PlayerPrefs.GetInt("startCity");
        truckChanger[idTruck].GetComponent<TruckManager>().finishCity = PlayerPrefs.GetInt("finishCity");
        statsLoader.lvlHealth = PlayerPrefs.GetInt("lvlHealthLoader");
        statsLoader.lvlFuel = PlayerPrefs.GetInt("lvlFuelLoader");
        statsLoader.lvlSpeed = PlayerPrefs.GetInt("lvlSpeedLoader");
        statsLoader.lvlAcceleration = PlayerPrefs.GetInt("lvlAccelerationLoader");
        statsTruck.lvlHealth = PlayerPrefs.GetInt("lvlHealthTruck");
        statsTruck.lvlFuel = PlayerPrefs.GetInt("lvlFuelTruck");
        statsTruck.lvlSpeed = PlayerPrefs.GetInt("lvlSpeedTruck");
        statsTruck.lvlAcceleration = PlayerPrefs.GetInt("lvlAccelerationTruck");
        boughtTruck = PlayerPrefs.GetInt("boughtTruck");
        Place = PlayerPrefs.GetInt("Place", 0);

        // All places are switched off first so exactly one unload and one load place stay active;
        // Place and LoadingPlace must be valid indexes or SetActive throws.
        foreach (GameObject lp in loadPlaces)
        {
            lp.SetActive(false);
        }
        foreach (GameObject up in unloadPlaces)
        {
            up.SetActive(false);
        }
        unloadPlaces[Place].SetActive(true);
        activeLoadingPlace = PlayerPrefs.GetInt("LoadingPlace", 2);
        Debug.Log(activeLoadingPlace);
        loadPlaces[activeLoadingPlace].SetActive(true);
        #region СПАВН ТЯГАЧА И ЗАГРУЗЧИКА
        float posx;
        float posy;
        float posz;

        float posxTruck;
        float posyTruck;
        float poszTruck;
        // Picks spawn points per loading place, the first set for the vehicle at idTruck and the
        // Truck set for idTruck + 1. waitToSetLoader keeps its own copy of this table, whose case
        // 0 uses the default spot for the first vehicle, so spawn edits must be made in both.
        switch (activeLoadingPlace)
        {
            case 0:
                posx = 196;
                posy = 42;
                posz = 90;

                posxTruck = 224.69f;
                posyTruck = 44.02f;
                poszTruck = 81.98f;
                break;
            case 1:
                posx = 190.48f;
                posy = 67.77f;
                posz = 853.23f;

                posxTruck = 183.58f;
                posyTruck = 69.4f;
                poszTruck = 869.31f;
                break;
            case 2:
                posx = 727.9f;
                posy = 15.68f;
                posz = 898.28f;

                posxTruck = 743.98f;
                posyTruck = 16.06f;
                poszTruck = 886.72f;
                break;
            default:
                posx = 202.4f;
                posy = 43.12f;
                posz = 80.2f;

                posxTruck = 224.69f;
                posyTruck = 44.02f;
                poszTruck = 81.98f;
                break;
        }
        // Both vehicles are lifted 1.5 above the stored point and face fixed yaws, 180 for the
        // first and 0 for the second; the camera takes the first vehicle's angles because it
        // starts as the driven one.
        truckChanger[idTruck].transform.position = new Vector3(posx, posy + 1.5f, posz);
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
        currentIdTruck = idTruck;
        truckChanger[idTruck + 1].transform.position = new Vector3(posxTruck, posyTruck + 1.5f, poszTruck);
        truckChanger[idTruck + 1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // The partner starts with driving and camera input off, so only the vehicle at idTruck
        // responds until waitToSetTruck hands control over.
        truckChanger[idTruck + 1].GetComponent<RCCCarCameraConfig>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().enabled = false;
        #endregion
        // Entries 0 through boughtTruck become free; with boughtTruck 2 the loop zeroes prices 0,
        // 1 and 2, so buyCar neither charges for them nor counts them again.
        for (int i = 0; i < boughtTruck + 1; i++)
        {
            trShop.truckShop[i].Price = 0;
        }

        hp.lvlSusla = statsLoader.lvlHealth;
        fu.lvlSusla = statsLoader.lvlFuel;
        sp.lvlSusla = statsLoader.lvlSpeed;
        ac.lvlSusla = statsLoader.lvlAcceleration;

        hpTruck.lvlSusla = statsTruck.lvlHealth;
        fuTruck.lvlSusla = statsTruck.lvlFuel;
        spTruck.lvlSusla = statsTruck.lvlSpeed;
        acTruck.lvlSusla = statsTruck.lvlAcceleration;

        // fCity must be at least 1 because misCube is indexed with fCity - 1, and SavePlayerPrefs
        // writes Cargototake from misId, so the trailer switched on matches the mission id.
        if (PlayerPrefs.GetInt("MissionTaked") == 1)
        {

            truckChanger[idTruck].GetComponent<TruckManager>().missionGiver(PlayerPrefs.GetInt("MissID"), PlayerPrefs.GetInt("fCity"));

            truckChanger[idTruck].GetComponent<TruckManager>().misCube[PlayerPrefs.GetInt("fCity") - 1].gameObject.SetActive(true);


            truckChanger[idTruck].GetComponent<TruckManager>().trailers[PlayerPrefs.GetInt("Cargototake")].SetActive(true);
        }

        Debug.Log("PlayerPrefs Loaded");

        // ChangeTruck(false) activates the pair without moving it, so the spawn points above hold,
        // and it does not save.
        ChangeTruck(false);

        // Fuel and health come back only when both keys exist, and are applied after ChangeTruck
        // has reactivated the vehicle.
        if (PlayerPrefs.HasKey("FUEL") && PlayerPrefs.HasKey("HEALTH"))
        {
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = PlayerPrefs.GetFloat("FUEL");
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = PlayerPrefs.GetFloat("HEALTH");
        }
        trShop.currentTruck = idTruck;
    }
    /// <summary>
    /// Writes and flushes tutorNeed, then removes money, all eight stat levels, idTruck, the saved
    /// pose and boughtTruck; these removals follow the Save call, so that call does not write them
    /// out. Keys such as MissionTaked, FUEL, HEALTH, Place and LoadingPlace are left in place.
    /// </summary>
    public void SaveTutor()
    {
        PlayerPrefs.SetInt("tutorNeed", tutorNeed);
        PlayerPrefs.Save();
        PlayerPrefs.DeleteKey("money");
        PlayerPrefs.DeleteKey("lvlHealthLoader");
        PlayerPrefs.DeleteKey("lvlFuelLoader");
        PlayerPrefs.DeleteKey("lvlSpeedLoader");
        PlayerPrefs.DeleteKey("lvlAccelerationLoader");
        PlayerPrefs.DeleteKey("lvlHealthTruck");
        PlayerPrefs.DeleteKey("lvlFuelTruck");
        PlayerPrefs.DeleteKey("lvlSpeedTruck");
        PlayerPrefs.DeleteKey("lvlAccelerationTruck");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("pos.x");
        PlayerPrefs.DeleteKey("pos.y");
        PlayerPrefs.DeleteKey("pos.z");
        PlayerPrefs.DeleteKey("rot.x");
        PlayerPrefs.DeleteKey("rot.y");
        PlayerPrefs.DeleteKey("rot.z");
        PlayerPrefs.DeleteKey("boughtTruck");
    }
    /// <summary>
    /// Always sets tutorNeed to 1 before writing it. Vehicle values come from the TruckManager at
    /// idTruck, whichever of the pair is being driven.
    /// </summary>
    public void SavePlayerPrefs()
    {
        tutorNeed = 1;
        PlayerPrefs.SetInt("difficulty", difficulty);
        // The key joins Place and difficulty: Place 1 at difficulty 2 writes to loadsNeed12.
        PlayerPrefs.SetInt("loadsNeed" + Place + difficulty, loadsNeed);
        PlayerPrefs.SetInt("tutorNeed", tutorNeed);
        PlayerPrefs.SetInt("startCity", truckChanger[idTruck].GetComponent<TruckManager>().startCity);
        PlayerPrefs.SetInt("finishCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);
        Debug.Log(money);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("lvlHealthLoader", statsLoader.lvlHealth);
        PlayerPrefs.SetInt("lvlFuelLoader", statsLoader.lvlFuel);
        PlayerPrefs.SetInt("lvlSpeedLoader", statsLoader.lvlSpeed);
        PlayerPrefs.SetInt("lvlAccelerationLoader", statsLoader.lvlAcceleration);

        PlayerPrefs.SetInt("lvlHealthTruck", statsTruck.lvlHealth);
        PlayerPrefs.SetInt("lvlFuelTruck", statsTruck.lvlFuel);
        PlayerPrefs.SetInt("lvlSpeedTruck", statsTruck.lvlSpeed);
        PlayerPrefs.SetInt("lvlAccelerationTruck", statsTruck.lvlAcceleration);
        PlayerPrefs.SetFloat("pos.x", truckChanger[idTruck].transform.position.x);
        PlayerPrefs.SetFloat("pos.y", truckChanger[idTruck].transform.position.y);
        PlayerPrefs.SetFloat("pos.z", truckChanger[idTruck].transform.position.z);
        PlayerPrefs.SetFloat("rot.x", truckChanger[idTruck].transform.rotation.eulerAngles.x);
        PlayerPrefs.SetFloat("rot.y", truckChanger[idTruck].transform.rotation.eulerAngles.y);
        PlayerPrefs.SetFloat("rot.z", truckChanger[idTruck].transform.rotation.eulerAngles.z);
        PlayerPrefs.SetInt("boughtTruck", boughtTruck);
        PlayerPrefs.SetInt("idTruck", idTruck);
        // MissionTaked is stored as 1 or 0; fCity repeats finishCity and Cargototake repeats
        // misId, which LoadPlayerPrefs reads back for the mission cube and trailer.
        PlayerPrefs.SetInt("MissionTaked", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.missionTaked ? 1 : 0);
        PlayerPrefs.SetInt("MissID", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId);
        PlayerPrefs.SetInt("fCity", truckChanger[idTruck].GetComponent<TruckManager>().finishCity);
        PlayerPrefs.SetInt("Cargototake", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId);

        PlayerPrefs.SetFloat("FUEL", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent);
        PlayerPrefs.SetFloat("HEALTH", truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth);



        // This flushes every pending key, including LoadingPlace, which waitToSetTruck sets
        // without a Save of its own. The confirmation reuses failText in green.
        PlayerPrefs.Save();

        TextShow("GAME SAVED", Color.green);
    }
    void Start()
    {
        isPlay = true;

        trCam.height = 8;
        trCam.distance = 10.7f;
        trCam.heightOffset = 5.6f;
    }
    /// <summary>
    /// Swaps in the current idTruck pair at the spot of whichever vehicle was active. On a buy or
    /// select (needSave) every vehicle is moved there before all are switched off, so the new pair
    /// appears in the same place; on load the vehicles keep the spawn points just set.
    /// </summary>
    public void ChangeTruck(bool needSave)
    {
        // Each vehicle is switched off right after it is checked, so all vehicles end at the spot
        // of the last active one in array order: with the old pair at 0 and 1 both active,
        // everything moves to 0, then to 1.
        foreach (GameObject tr in truckChanger)
        {
            if (needSave && tr.activeInHierarchy)
            {
                foreach (GameObject trr in truckChanger)
                {
                    trr.transform.position = tr.transform.position;
                    trr.transform.rotation = tr.transform.rotation;
                }
            }
            tr.SetActive(false);
        }
        // Only the new pair is reactivated; the partner's driving, camera and TruckManager are
        // turned off, so after any change the vehicle at idTruck is the driven one, with its
        // velocity zeroed.
        truckChanger[idTruck + 1].SetActive(true);
        truckChanger[idTruck].SetActive(true);

        truckChanger[idTruck].GetComponent<Rigidbody>().velocity *= 0;
        truckChanger[idTruck + 1].GetComponent<RCCCarCameraConfig>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().truckContainer.idTruck = idTruck;
        truckChanger[idTruck].GetComponent<RCCCarCameraConfig>().enabled = true;
        truckChanger[idTruck].GetComponent<RCCCarControllerV2>().enabled = true;
        truckChanger[idTruck].GetComponent<TruckManager>().enabled = true;
        truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.idTruck = idTruck;
        currentIdTruck = idTruck;
        trShop.currentTruck = idTruck;
        trShop.buyChangeBtn.text = "SELECTED";
        // The button is greyed only when a Button is found on or above the label.
        if (trShop.buyChangeBtn.GetComponentInParent<Button>() != null)
        {
            trShop.buyChangeBtn.GetComponentInParent<Button>().interactable = false;
        }
        trCam.playerCar = truckChanger[idTruck].transform;
        // With needSave false, as from LoadPlayerPrefs, nothing is written, so the FUEL and HEALTH
        // keys restored after that call are not first overwritten by the vehicle's current values.
        if (needSave)
        {
            SavePlayerPrefs();
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the handover waits until time
    /// runs again. Afterwards the partner at idTruck + 1 gets controls, manager and arrow while the
    /// first vehicle loses them, and the gas button replaces the brake.
    /// </summary>
    IEnumerator waitToSetTruck()
    {
        yield return new WaitForSeconds(2);
        #region СМЕНА ПЕРЕДАЧИ УПРАВЛЕНИЯ
        ppBack.SetActive(false);
        ppForward.SetActive(true);
        Gas.GetComponent<Image>().enabled = true;
        Brake.GetComponent<Image>().enabled = false;
        Gas.GetComponent<Button>().enabled = true;
        Brake.GetComponent<Button>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<RCCCarCameraConfig>().enabled = true;
        truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().enabled = true;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().enabled = true;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().arrow.SetActive(true);
        truckChanger[idTruck].GetComponent<RCCCarCameraConfig>().enabled = false;
        truckChanger[idTruck].GetComponent<RCCCarControllerV2>().enabled = false;
        truckChanger[idTruck].GetComponent<TruckManager>().enabled = false;
        truckChanger[idTruck].GetComponent<TruckManager>().arrow.SetActive(false);
        #endregion
        trCam.playerCar = truckChanger[idTruck + 1].transform;
        currentIdTruck = idTruck + 1;
        #region ФИКС РАЗГРУЗКИ И ЗАГРУЗКИ
        // The load place steps forward and wraps: with three places, index 2 becomes 3, past
        // Length - 1, so it returns to 0. The new index is set in PlayerPrefs but only flushed by
        // a later Save.
        loadPlaces[activeLoadingPlace].SetActive(false);
        activeLoadingPlace++;
        if (activeLoadingPlace > loadPlaces.Length - 1)
        {
            activeLoadingPlace = 0;
        }
        loadPlaces[activeLoadingPlace].SetActive(true);
        PlayerPrefs.SetInt("LoadingPlace", activeLoadingPlace);
        #endregion
        // Each load adds 50 money here; after the unload SetLoader and waitToSetLoader add 50 each.
        money += 50;
        GBNHZshow.instance.ShowNow();
    }
    /// <summary>
    /// Shows the full body at once and leaves the control swap to the coroutine; each call starts
    /// its own coroutine, so two calls within the delay advance the loading place twice and add
    /// 100.
    /// </summary>
    public void SetTruck()
    {
        GrabUpDown.SetActive(false);
        innerGrabUpDown.SetActive(false);
        truckChanger[idTruck + 1].GetComponent<TruckManager>().emptyBody.SetActive(false);
        truckChanger[idTruck + 1].GetComponent<TruckManager>().fullBody.SetActive(true);
        StartCoroutine(waitToSetTruck());
    }
    /// <summary>
    /// After the same 2 second scaled delay, control, arrow and camera go back to the vehicle at
    /// idTruck and the grab controls return.
    /// </summary>
    IEnumerator waitToSetLoader()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("передача управление погрузчику!");
        #region СМЕНА УПРАВЛЕНИЯ
        truckChanger[idTruck + 1].GetComponent<RCCCarCameraConfig>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().enabled = false;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().arrow.SetActive(false);

        truckChanger[idTruck].GetComponent<RCCCarCameraConfig>().enabled = true;
        truckChanger[idTruck].GetComponent<RCCCarControllerV2>().enabled = true;
        truckChanger[idTruck].GetComponent<TruckManager>().arrow.SetActive(true);
        truckChanger[idTruck].GetComponent<TruckManager>().enabled = true;
        trCam.playerCar = truckChanger[idTruck].transform;
        GrabUpDown.SetActive(true);
        innerGrabUpDown.SetActive(true);
        #endregion
        money += 50;
        #region передвижение тягача и прицепа
        float posx;
        float posy;
        float posz;

        float posxTruck;
        float posyTruck;
        float poszTruck;
        // activeLoadingPlace has already been advanced by waitToSetTruck, so both vehicles go to
        // the spawn points of the next loading place, not the one just served.
        switch (activeLoadingPlace)
        {
            case 0:
                posx = 202.4f;
                posy = 43.12f;
                posz = 80.2f;

                posxTruck = 224.69f;
                posyTruck = 44.02f;
                poszTruck = 81.98f;
                break;
            case 1:
                posx = 190.48f;
                posy = 67.77f;
                posz = 853.23f;

                posxTruck = 183.58f;
                posyTruck = 69.4f;
                poszTruck = 869.31f;
                break;
            case 2:
                posx = 727.9f;
                posy = 15.68f;
                posz = 898.28f;

                posxTruck = 743.98f;
                posyTruck = 16.06f;
                poszTruck = 886.72f;
                break;
            default:
                posx = 202.4f;
                posy = 43.12f;
                posz = 80.2f;

                posxTruck = 224.69f;
                posyTruck = 44.02f;
                poszTruck = 81.98f;
                break;
        }
        truckChanger[idTruck].transform.position = new Vector3(posx, posy + 1.5f, posz);
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
        currentIdTruck = idTruck;
        truckChanger[idTruck + 1].transform.position = new Vector3(posxTruck, posyTruck + 1.5f, poszTruck);
        truckChanger[idTruck + 1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        #endregion
    }
    /// <summary>
    /// Saves, then loads scene 1; LoadMenu does the same for scene 0.
    /// </summary>
    public void BackTOChoose()
    {
        SavePlayerPrefs();
            Application.LoadLevel(1);
    }
    /// <summary>
    /// Counts one delivered load: the partner returns to its empty body, 50 money is added,
    /// loadsNeed drops by one and the win panel shows before waitToSetLoader swaps control.
    /// </summary>
    public void SetLoader()
    {
        int loadsTotal = 2;
        truckChanger[idTruck + 1].GetComponent<TruckManager>().emptyBody.SetActive(true);
        truckChanger[idTruck + 1].GetComponent<TruckManager>().fullBody.SetActive(false);
        money += 50;
        loadsNeed--;
        winPanel.SetActive(true);
        GBNHZshow.instance.ShowNow();
        #region ТИП ПРЕМИИ В ЗАВИСИМОСТИ ОТ СЛОЖНОСТИ ЗАДАЧИ
        // Place 0 needs 2, 3 or 4 loads, Place 1 needs 4, 6 or 8, Place 2 needs 6, 9 or 12; any
        // other Place or difficulty keeps the starting value of 2.
        switch (Place)
        {
            case 0:
                switch (difficulty)
                {
                    case 0:
                        //bronze
                        loadsTotal = 2;
                        break;
                    case 1:
                        //silver
                        loadsTotal = 3;
                        break;
                    case 2:
                        //gold
                        loadsTotal = 4;
                        break;
                }
                break;
            case 1:
                switch (difficulty)
                {
                    case 0:
                        loadsTotal = 4;
                        //bronze
                        break;
                    case 1:
                        loadsTotal = 6;
                        //silver
                        break;
                    case 2:
                        loadsTotal = 8;
                        //gold
                        break;

                }
                break;
            case 2:
                switch (difficulty)
                {
                    case 0:
                        //bronze
                        loadsTotal = 6;
                        break;
                    case 1:
                        loadsTotal = 9;
                        //silver
                        break;
                    case 2:
                        //gold
                        loadsTotal = 12;
                        break;

                }
                break;
        }
        #endregion
        Debug.Log((float)loadsNeed / loadsTotal);
        // Progress is the share delivered. Example: Place 1, difficulty 1 gives loadsTotal 6;
        // loadsNeed 6 becomes 5, so fillAmount is (6 - 5) / 6, about 0.17, stored under
        // Progress11. The float cast keeps the division from being integer.
        missionProgress.fillAmount = (float)(loadsTotal - loadsNeed) / loadsTotal;
        PlayerPrefs.SetFloat("Progress" + Place + difficulty, missionProgress.fillAmount);
        #region РАЗДАЧА ЗВЕЗД
        // At exactly 0 the stars key for this Place is set to the difficulty's star count,
        // replacing any earlier value, and loadsNeed refills for the next round. A loadsNeed that
        // entered at 0 drops to -1 and skips this branch.
        if (loadsNeed == 0)
        {
            switch (difficulty)
            {
                case 0:
                    PlayerPrefs.SetInt("stars" + Place, 1);
                    Star1.SetActive(true);
                    break;
                case 1:
                    PlayerPrefs.SetInt("stars" + Place, 2);
                    Star2.SetActive(true);
                    break;
                case 2:
                    PlayerPrefs.SetInt("stars" + Place, 3);
                    Star3.SetActive(true);
                    break;
            }
            loadsNeed = loadsTotal;
        }
        #endregion
        StartCoroutine(waitToSetLoader());
    }
    private int pausesCounter;
    /// <summary>
    /// Successive calls alternate the counter 0, 1, 0.
    /// </summary>
    public void incPauseCounter()
    {
        pausesCounter++;
        if (pausesCounter == 2)
        {
            pausesCounter = 0;
        }
    }
    /// <summary>
    /// The argument becomes Time.timeScale directly. At 0 or 3 both pair vehicles lose their
    /// steering wheel texture; any other value, such as 1, gives both the steer texture back.
    /// </summary>
    public void PauseUnpause(int timeScale)
    {
        Time.timeScale = timeScale;
        if (timeScale == 0 || timeScale == 3)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
        }
        else
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = steer;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().steeringWheelTexture = steer;
        }
    }
    /// <summary>
    /// Costs 5000 to refill health and fuel to their maximums on the vehicle at idTruck and close
    /// its death window; with less money nothing happens.
    /// </summary>
    public void money_pine()
    {
        if (money >=5000)
        {
            money -= 5000;
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.maxHealth;
            truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelMax;
            truckChanger[idTruck].GetComponent<TruckManager>().deathWindow.SetActive(false);
        }
    }
    public void LoadMenu()
    {
        SavePlayerPrefs();

        Application.LoadLevel(0);
    }
    /// <summary>
    /// failText carries failures and the green save notice alike; TextShow1 writes to winText
    /// instead.
    /// </summary>
    public void TextShow(string text, Color color)
    {
        failText.gameObject.SetActive(true);
        failText.text = text;
        failText.GetComponent<Text>().color = color;
    }
    public void TextShow1(string text, Color color)
    {
        winText.gameObject.SetActive(true);
        winText.text = text;
        winText.GetComponent<Text>().color = color;
    }
    /// <summary>
    /// 1 steers by accelerometer, 2 by the on-screen wheel, 3 turns both off; other values change
    /// nothing. Only the current pair is set, and ChangeTruck does not copy these flags to a newly
    /// selected pair.
    /// </summary>
    public void ChangeControl(int control)
    {
        #region УПРАВЛЕНИЕ ГЕЙМПАД,АКСЕЛЕРОМЕТР ИЛИ РУЛЬ
        if (control == 1)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        if (control == 2)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        if (control == 3)
        {
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            truckChanger[idTruck + 1].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        #endregion
    }
    #region СМЕРТЬ
    /// <summary>
    /// These forwarders act on the vehicle at idTruck, except upgStatsTruck, which upgrades the
    /// partner at idTruck + 1.
    /// </summary>
    public void missionSearch(int mission)
    {
        truckChanger[idTruck].GetComponent<TruckManager>().MissionSearch(mission);
    }
    public void upgStats(int idstat)
    {
        truckChanger[idTruck].GetComponent<TruckManager>().Upgrade(idstat);
    }
    public void upgStatsTruck(int idstat)
    {
        truckChanger[idTruck + 1].GetComponent<TruckManager>().Upgrade(idstat);
    }
    public void reSpawn(bool fuel)
    {
        truckChanger[idTruck].GetComponent<TruckManager>().ReSpawn(fuel);
    }
    public void lightChanger()
    {
        truckChanger[idTruck].GetComponent<TruckManager>().LightsController();
    }
    #endregion
    /// <summary>
    /// The price is checked first, so an unaffordable entry does nothing. Entry 5 buys the trailer
    /// for every vehicle and sets isTrailer without changing the selected pair.
    /// </summary>
    public void buyCar()
    {
        if (money >= trShop.truckShop[trShop.i].Price)
        {
            Debug.Log(trShop.i);
            if (trShop.i == 5)
            {
                Debug.Log(money);
                money -= trShop.truckShop[trShop.i].Price;
                trShop.truckShop[5].Price = 0;
                trShop.Price.text = "Price: 0";
                trShop.buyChangeBtn.text = "SELECTED";
                trShop.buyChangeBtn.GetComponentInParent<Button>().interactable = false;
                foreach (GameObject tr in truckChanger)
                {
                    tr.GetComponent<TruckManager>().trailer.SetActive(true);
                    PlayerPrefs.SetInt("isTrailer", 1);
                }
                Debug.Log(money);
            }
            else if (boughtTruck + 1 >= trShop.i)
            {
                if (trShop.truckShop[trShop.i].Price > 0)
                {
                    // boughtTruck grows only for a paid entry, so reselecting an owned, free entry
                    // leaves it unchanged.
                    boughtTruck++;
                }
                missidRemember = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId;
                money -= trShop.truckShop[trShop.i].Price;
                trShop.truckShop[trShop.i].Price = 0;
                trShop.Price.text = "Price: 0";
                trShop.buyChangeBtn.text = "SELECT";
                int fcity = truckChanger[idTruck].GetComponent<TruckManager>().finishCity;
                int previousIdTruck = idTruck;
                idTruck = trShop.i;
                // A taken mission moves to the new vehicle: finishCity, misId and the target cube
                // are copied and missionGiver reruns. dismis runs first and charges 2000 only if
                // that much remains after the price; the mission is handed over either way.
                if (truckChanger[previousIdTruck].GetComponent<TruckManager>().truckContainer.missionTaked == true)
                {
                    dismis();
                    truckChanger[idTruck].GetComponent<TruckManager>().finishCity = fcity;
                    truckChanger[idTruck].GetComponent<TruckManager>().misCube[truckChanger[idTruck].GetComponent<TruckManager>().finishCity - 1].gameObject.SetActive(true);
                    truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId = missidRemember;
                    truckChanger[idTruck].GetComponent<TruckManager>().missionGiver(missidRemember, fcity);
                }
                truckChanger[idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
                // ChangeTruck(true) moves the new pair to the old vehicle's spot and saves.
                ChangeTruck(true);
                Debug.Log("Truck ID:" + idTruck);
            }
        }
    }
    /// <summary>
    /// Shows and subtracts half the moneyForMission of the current misId; there is no lower bound,
    /// so money can go negative.
    /// </summary>
    public void missionFaild()
    {
        TextShow("MISSION FAILED \n PENALITY: " + (truckChanger[idTruck].GetComponent<TruckManager>().misManager[truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId].moneyForMission / 2).ToString(), Color.red);
        money -= truckChanger[idTruck].GetComponent<TruckManager>().misManager[truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.misId].moneyForMission / 2;
        mf.failed = true;
    }
    /// <summary>
    /// Costs 2000 and calls dissmis on every vehicle; with less money nothing changes.
    /// </summary>
    public void dismis()
    {
        if (money >= 2000)
        {
            money -= 2000;
            foreach (GameObject tr in truckChanger)
            {
                tr.GetComponent<TruckManager>().dissmis();
            }
        }
    }
    /// <summary>
    /// Only difficulty survives the wipe: it is read before DeleteAll and written back, then scene
    /// 1 loads with every other key at its default.
    /// </summary>
    public void loadGame()
    {
        difficulty = PlayerPrefs.GetInt("difficulty");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("tutorNeed");
        PlayerPrefs.DeleteKey("money");
        PlayerPrefs.DeleteKey("lvlHealth");
        PlayerPrefs.DeleteKey("lvlFuel");
        PlayerPrefs.DeleteKey("lvlSpeed");
        PlayerPrefs.DeleteKey("lvlAcceleration");
        PlayerPrefs.DeleteKey("idTruck");
        PlayerPrefs.DeleteKey("pos.x");
        PlayerPrefs.DeleteKey("pos.y");
        PlayerPrefs.DeleteKey("pos.z");
        PlayerPrefs.DeleteKey("rot.x");
        PlayerPrefs.DeleteKey("rot.y");
        PlayerPrefs.DeleteKey("rot.z");
        PlayerPrefs.DeleteKey("boughtTruck");

        PlayerPrefs.SetInt("difficulty", difficulty);

        Application.LoadLevel(1);
    }
    #region REPLAY
    /// <summary>
    /// Restores health and fuel on the vehicle at idTruck, clears its death window, then resumes
    /// time with PauseUnpause(1) and sets once on every TruckManager.
    /// </summary>
    public void Replay()
    {
        truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.currentHealth = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.maxHealth;
        truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelCurrent = truckChanger[idTruck].GetComponent<TruckManager>().truckContainer.fuelMax;
        trCam.transform.eulerAngles = truckChanger[idTruck].transform.eulerAngles;
        // These tilt checks read this controller's own transform, not a vehicle's. An angle
        // strictly between 60 and 300 degrees counts as tipped: z of 90 resets rotation and lifts
        // 3, while 30 or 350 is left alone.
        if (transform.eulerAngles.z < 300) 
        {
			if (transform.eulerAngles.z > 60) 
            {
				transform.rotation = Quaternion.identity;
				transform.position= new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z);
			}
		}
		
		if (transform.eulerAngles.x < 300) 
        {
			if (transform.eulerAngles.x > 60) 
            {
				transform.rotation = Quaternion.identity;
				transform.position= new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z);
			}
		}
        truckChanger[idTruck].GetComponent<TruckManager>().deathWindow.SetActive(false);
        // The loader is lifted 2 units and turned 180 degrees from its heading.
        truckChanger[idTruck].transform.position = new Vector3(truckChanger[idTruck].transform.position.x, truckChanger[idTruck].transform.position.y + 2f, truckChanger[idTruck].transform.position.z);
        truckChanger[idTruck].transform.rotation = Quaternion.Euler(new Vector3(0, truckChanger[idTruck].transform.eulerAngles.y + 180, 0));
        // Every object tagged car must carry a Car with a spawner; each lowers its spawner's
        // currentCountBot by one before being destroyed.
        GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
        foreach (GameObject c in cars)
        {
            c.GetComponent<Car>().spawner.currentCountBot--;
            Destroy(c); 
        }
        PauseUnpause(1);
        foreach (var tr in truckChanger)
        {
            tr.GetComponent<TruckManager>().once = true;
        }
    }
    /// <summary>
    /// Teleports the active vehicle to the nearest rescue mark and stops it.
    /// </summary>
    public void Rescue()
    {
        // Distances are measured from the driven vehicle. bestDist starts at 1e9 and only a
        // strictly smaller distance wins, so ties go to the earlier mark; with no marks bestIndex
        // stays -1 and the assignment below throws.
        float[] distances = new float[rescueMarks.Length];
        float bestDist = 1000000000;
        int bestIndex = -1;
        for (int i = 0; i < rescueMarks.Length; i++)
        {
            distances[i] = (truckChanger[currentIdTruck].transform.position - rescueMarks[i].transform.position).magnitude;
        }
        for (int i = 0; i < distances.Length; i++)
        {
            if (bestDist > distances[i])
            {
                bestDist = distances[i];
                bestIndex = i;
            }
        }
        truckChanger[currentIdTruck].transform.position = rescueMarks[bestIndex].transform.position;
        // Only linear velocity is cleared; rotation and angular velocity are kept.
        truckChanger[currentIdTruck].GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    #endregion
}
