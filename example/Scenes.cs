/*
 * Builds each scene's object tree in code. Menu, Picker and Game are the builders Program puts in
 * Engine.Scenes, and the engine runs the one at the loaded index. Each builder makes objects with
 * Obj, adds components and fills the public fields that the game's scripts read. Game wires one
 * GControler to the HUD, the shop, the world zones and three vehicles made by one local function,
 * so all vehicles share one set of HUD labels, bars and mission rows. SliderCalls links a slider
 * to its handler for Program's slide command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build's scene list: each builder makes the objects, components and inspector values that the
/// scripts read. Sprites, textures and materials are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// What each slider's onValueChanged calls in the scene.
	/// </summary>
	public static Dictionary<Slider, Action> SliderCalls = new Dictionary<Slider, Action>();

	/// <summary>
	/// Every object in these scenes is made here. It is parented first, with its local offset
	/// reset, then tagged if a tag is given, and switched on or off last, so an inactive object
	/// already has its place in the tree.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// Placed on its parent, as a child made in the editor is.
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		if (tag != null)
		{
			go.tag = tag;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the world position and returns the same object, so it can wrap Obj or Zone inline.
	/// </summary>
	static GameObject At(GameObject go, Vector3 position)
	{
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// A trigger zone at that place.
	/// </summary>
	static GameObject Zone(string name, Vector3 position, string tag, bool active = true)
	{
		// Zones stand at the root with no parent, so Program.Find can only tell same-named zones
		// apart by which one is active.
		GameObject go = At(Obj(name, null, active, tag), position);
		go.AddComponent<Collider>();
		return go;
	}

	static Text Label(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Text>();
	}

	static Image Picture(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Image>();
	}

	/// <summary>
	/// Engine.MakePrefab detaches the object and drops it and its children from the scene lists.
	/// Its scripts never wake and Program.Find does not see it; only the field it is assigned to
	/// still holds it.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Scene 0: the main menu.
	/// </summary>
	public static void Menu()
	{
		// The only script in scene 0 is startGame, on a Menu child of the Canvas.
		Obj("Menu", Obj("Canvas")).AddComponent<startGame>();
	}

	/// <summary>
	/// Scene 1: the location picker.
	/// </summary>
	public static void Picker()
	{
		GameObject canvas = Obj("Canvas");
		chouseplace places = Obj("Places", canvas).AddComponent<chouseplace>();
		places.moneyIcon = Label("Money", canvas);
		places.difficultyButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// There are three place buttons, each with stars Star1 to Star3 that start hidden. The
			// star names repeat, so a command reaches one by a path such as Place0/Star2.
			places.difficultyButtons[i] = Obj("Place" + i, places.gameObject);
			places.difficultyButtons[i].AddComponent<Button>();
			for (int s = 1; s <= 3; s++)
			{
				Obj("Star" + s, places.difficultyButtons[i], false);
			}
		}
		places.buyButtons = new[] { Obj("BuyPlace1", places.gameObject), Obj("BuyPlace2", places.gameObject) };
		// The difficulty panel starts hidden. Each of its Easy, Medium and Hard buttons has a
		// visible Star and a hidden StarFiled, and the three progress images also sit on the
		// panel.
		places.difficultyPanel = Obj("DifficultyPanel", canvas, false);
		foreach (string level in new[] { "Easy", "Medium", "Hard" })
		{
			GameObject button = Obj(level, places.difficultyPanel);
			button.AddComponent<Button>();
			Obj("Star", button);
			Obj("StarFiled", button, false);
		}
		places.easyProgress = Picture("EasyProgress", places.difficultyPanel);
		places.mediumProgress = Picture("MediumProgress", places.difficultyPanel);
		places.hardProgress = Picture("HardProgress", places.difficultyPanel);
		places.loadingPanel = Obj("LoadingPanel", canvas, false);
	}

	/// <summary>
	/// Scene 2: the game.
	/// </summary>
	public static void Game()
	{
		// SliderCalls is static and outlives a scene, so clearing it drops the sliders of an
		// earlier Game load before new ones are added.
		SliderCalls.Clear();
		GameObject canvas = Obj("Canvas");
		GControler gc = Obj("GameControler").AddComponent<GControler>();
		GameObject camera = Obj("Camera");
		camera.AddComponent<Camera>();
		// The same Camera object carries the RCCCarCamera that GControler holds and a camChanger.
		gc.trCam = camera.AddComponent<RCCCarCamera>();
		camera.AddComponent<camChanger>();
		gc.steer = new Texture2D { name = "SteeringWheel" };
		// Map becomes a prefab: it is out of the scene and kept only as this field's value.
		gc.map = Prefab(Obj("Map"));
		gc.plane = Obj("Minimap");

		// HUD
		gc.failText = Label("FailText", canvas, false);
		gc.mf = gc.failText.gameObject.AddComponent<missFailed>();
		gc.winText = Label("WinText", canvas, false);
		gc.winPanel = Obj("WinPanel", canvas, false);
		gc.missionProgress = Picture("MissionProgress", canvas);
		// Mission progress starts empty, which look shows as [fill 0.00].
		gc.missionProgress.fillAmount = 0;
		gc.Star1 = Obj("Star1", canvas, false);
		gc.Star2 = Obj("Star2", canvas, false);
		gc.Star3 = Obj("Star3", canvas, false);
		gc.ppBack = Obj("ppBack", canvas);
		gc.ppForward = Obj("ppForward", canvas, false);
		gc.Gas = Pedal("Gas", canvas);
		gc.Brake = Pedal("Brake", canvas);
		gc.grabContol = Obj("GrabControl", canvas, false);
		gc.GrabUpDown = Obj("GrabUpDown", gc.grabContol);
		gc.innerGrabUpDown = Obj("InnerGrabUpDown", gc.grabContol);
		Slider grabSlider = Obj("GrabSlider", gc.grabContol).AddComponent<Slider>();
		// The grab slider starts at 0.375. Its handler is registered further down, once the loader
		// exists.
		grabSlider.value = 0.375f;

		// This one TextManager is given to every vehicle, so all vehicles write the same labels.
		TruckManager.TextManager texts = new TruckManager.TextManager
		{
			missionText = Label("MissionText", canvas),
			moneyForMissionText = Label("MissionMoney", canvas),
			levelText = Label("Level", canvas),
			moneyCurrentText = Label("Money", canvas),
			countFuel = Label("ControlPrice", canvas),
			countSpeed = Label("SpeedPrice", canvas),
			countAccel = Label("PowerPrice", canvas),
			infoHealth = Label("InfoHealth", canvas),
			infoFuel = Label("InfoControl", canvas),
			infoSpeed = Label("InfoSpeed", canvas),
			infoAccel = Label("InfoPower", canvas),
		};
		// One row per mission, with columns for name, salary and xp label; each vehicle's missions
		// point at these same rows.
		Text[,] missionList = new Text[3, 3];
		for (int m = 0; m < 3; m++)
		{
			missionList[m, 0] = Label("Mission" + m + "Name", canvas);
			missionList[m, 1] = Label("Mission" + m + "Salary", canvas);
			missionList[m, 2] = Label("Mission" + m + "Xp", canvas);
		}
		// One set of bars and shop buttons, likewise shared by every vehicle.
		TruckManager.ImageContainer bars = new TruckManager.ImageContainer
		{
			healthBar = Bar("HealthBar", canvas),
			fuelBar = Bar("FuelBar", canvas),
			xpBar = Picture("XpBar", canvas),
			btnShop = Obj("ShopButton", canvas).AddComponent<Button>(),
			btnShop2 = Obj("ShopButton2", canvas).AddComponent<Button>(),
		};
		// The stop signal flashes red like the bars but starts hidden, and the fine bar starts
		// empty.
		Image stopSignal = Bar("StopSignal", canvas);
		stopSignal.gameObject.SetActive(false);
		Image fineBar = Picture("FineBar", canvas);
		fineBar.fillAmount = 0;
		// These windows and buttons start hidden and are handed to every vehicle below.
		GameObject deathWindow = Obj("DeathWindow", canvas, false);
		GameObject refuel = Obj("RefuelButton", canvas, false);
		GameObject repair = Obj("RepairButton", canvas, false);
		GameObject stop = Obj("Stop", canvas, false);
		GameObject bodyDown = Obj("BodyDown", canvas, false);

		Sprite grade = new Sprite { name = "Grade" };
		// Each upgrade row gets that many level images: 10 for health, 8 for control, 7 for speed
		// and 5 for power. The rows are made once for the loader and again for the trucks.
		gc.hp = Levels("HealthLevel", canvas, 10, grade);
		gc.fu = Levels("ControlLevel", canvas, 8, grade);
		gc.sp = Levels("SpeedLevel", canvas, 7, grade);
		gc.ac = Levels("PowerLevel", canvas, 5, grade);
		gc.hpTruck = Levels("TruckHealthLevel", canvas, 10, grade);
		gc.fuTruck = Levels("TruckControlLevel", canvas, 8, grade);
		gc.spTruck = Levels("TruckSpeedLevel", canvas, 7, grade);
		gc.acTruck = Levels("TruckPowerLevel", canvas, 5, grade);

		GameObject shopObj = Obj("Shop", canvas);
		shopObj.AddComponent<Image>();
		truckShopManager shop = shopObj.AddComponent<truckShopManager>();
		shop.truckName = Label("TruckName", shopObj);
		shop.Price = Label("Price", shopObj);
		shop.maxSpeed = Label("MaxSpeed", shopObj);
		shop.Health = Label("Reward", shopObj);
		shop.accel = Label("Acceleration", shopObj);
		GameObject buy = Obj("BuyButton", shopObj);
		buy.AddComponent<Button>();
		shop.buyChangeBtn = Label("Label", buy);
		// Truck takes a name, price, speed, reward and acceleration, and the reward goes into the
		// Health field, whose label is the object named Reward. Slot 0 costs nothing, and the
		// trailer has speed and acceleration 0.
		shop.truckShop = new[]
		{
			Truck("Dump truck", 0, 60, 100, 5),
			Truck("Heavy dump truck", 3000, 70, 150, 7),
			Truck("Mining truck", 8000, 80, 200, 9),
			Truck("Hauler", 15000, 90, 250, 11),
			Truck("Giant hauler", 30000, 100, 300, 13),
			Truck("Trailer", 2000, 0, 100, 0),
		};
		// The shop opens on slot 5, the trailer; the arrows go on from there.
		shop.i = 5;
		gc.trShop = shop;

		// The damage overlay is red at zero alpha, so it starts invisible, and a fader is
		// attached.
		Image damage = Picture("Damage", canvas);
		damage.color = new Color(1, 0, 0, 0);
		damage.gameObject.AddComponent<fader>();
		GameObject hide = Obj("Hideme", canvas);
		hide.AddComponent<Image>();
		hide.AddComponent<Button>();
		hide.AddComponent<hideme>();

		// The world
		gc.loadPlaces = new[]
		{
			Zone("LoadingPlace0", new Vector3(200, 42, 70), "Ore"),
			Zone("LoadingPlace1", new Vector3(190, 67, 840), "Ore"),
			Zone("LoadingPlace2", new Vector3(730, 15, 910), "Ore"),
		};
		// The three unloading zones share one name and have no parent, so while all are active a
		// search by name returns the first.
		gc.unloadPlaces = new[]
		{
			Zone("UnloadingZone", new Vector3(400, 30, 200), "UnloadingZone"),
			Zone("UnloadingZone", new Vector3(350, 40, 700), "UnloadingZone"),
			Zone("UnloadingZone", new Vector3(600, 20, 600), "UnloadingZone"),
		};
		// The service zones stand 20 units apart along x and are told apart by their tags fuel,
		// repair and garage.
		Zone("Fuel", new Vector3(500, 20, 500), "fuel");
		Zone("Repair", new Vector3(520, 20, 500), "repair");
		Zone("Garage", new Vector3(540, 20, 500), "garage");
		gc.rescueMarks = new[]
		{
			At(Obj("Rescue0"), new Vector3(210, 45, 90)),
			At(Obj("Rescue1"), new Vector3(200, 70, 860)),
			At(Obj("Rescue2"), new Vector3(740, 18, 890)),
		};
		// Both cities start inactive because City builds them switched off, and every vehicle gets
		// them as misCube.
		Transform[] cities = { City("City1", 1, new Vector3(300, 20, 300)), City("City2", 2, new Vector3(650, 20, 100)) };

		// Builds one vehicle from its name, its loader flag, its truck id and its upgrade rows.
		// Every vehicle gets the same HUD objects, text and image sets and cities, because those
		// were made once above.
		Func<string, bool, int, fuckOff[], TruckManager> vehicle = (name, isLoader, id, levels) =>
		{
			GameObject go = Obj(name);
			go.AddComponent<Rigidbody>();
			go.AddComponent<Collider>();
			go.AddComponent<RCCCarControllerV2>();
			go.AddComponent<RCCCarCameraConfig>();
			TruckManager tm = go.AddComponent<TruckManager>();
			// A truck's TruckManager waits for waitToSetTruck to enable it.
			tm.enabled = isLoader;
			tm.isLoader = isLoader;
			tm.once = true;
			tm.nameTruck = name;
			tm.GameManager = gc;
			// The arrow shows only on the loader, and the trailer child starts hidden.
			tm.arrow = Obj("Arrow", go, isLoader);
			tm.trailer = Obj("Trailer", go, false);
			tm.trailers = new GameObject[3];
			tm.inTrailer = new GameObject[3];
			// Each vehicle gets three cargo holds and three inner cargos, all hidden at first by
			// Cargo. Only the holds carry a CargoManager, with a maximum of 100 hp.
			for (int m = 0; m < 3; m++)
			{
				tm.trailers[m] = Cargo("CargoTrailer" + m, go);
				CargoManager health = tm.trailers[m].AddComponent<CargoManager>();
				health.MaxHp = 100;
				tm.inTrailer[m] = Cargo("InnerCargo" + m, go);
			}
			// Only the first of the three lights starts on.
			tm.lights = new[] { Obj("Light0", go), Obj("Light1", go, false), Obj("Light2", go, false) };
			// The loader gets a Grab tilted to 300 degrees about x. A truck instead gets a Body
			// with the empty body and the ore shown and the full body and ore effects hidden, plus
			// two marker objects whose only setting is a local rotation: 310 degrees on BodyTipped
			// (a sibling of Body) and 60 on CapOpen.
			if (isLoader)
			{
				tm.grab = Obj("Grab", go);
				tm.grab.transform.localEulerAngles = new Vector3(300, 0, 0);
			}
			else
			{
				pouring body = Obj("Body", go).AddComponent<pouring>();
				body.truck = go;
				body.contr = gc;
				tm.emptyBody = Obj("EmptyBody", body.gameObject);
				tm.fullBody = Obj("FullBody", body.gameObject, false);
				body.ore = Obj("Ore", body.gameObject);
				body.oreEffects = Obj("OreEffects", body.gameObject, false);
				body.cap = Obj("Cap", body.gameObject);
				body.cilinder1 = Obj("Cilinder1", body.gameObject);
				body.finalRotation = Obj("BodyTipped", go);
				body.finalRotation.transform.localEulerAngles = new Vector3(310, 0, 0);
				body.finalCapRotation = Obj("CapOpen", body.gameObject);
				body.finalCapRotation.transform.localEulerAngles = new Vector3(60, 0, 0);
			}
			tm.bodyDown = bodyDown;
			tm.stopSignal = stopSignal.gameObject;
			tm.fineFulles = fineBar;
			tm.GrabControlSlider = grabSlider;
			tm.misManager = new TruckManager.MissionManager[3];
			// Mission m pays 400 + 200m money and 10 + 10m xp. Coal gives 400 and 10, Iron ore 600
			// and 20, and Gold ore 800 and 30.
			string[] cargoNames = { "Coal", "Iron ore", "Gold ore" };
			for (int m = 0; m < 3; m++)
			{
				tm.misManager[m] = new TruckManager.MissionManager
				{
					nameMission = cargoNames[m],
					moneyForMission = 400 + 200 * m,
					xpForMission = 10 + 10 * m,
					id = m,
					nameMissionTEXT = missionList[m, 0],
					moneyForMissionTEXT = missionList[m, 1],
					xpForMissionTEXT = missionList[m, 2],
				};
			}
			// Only acceleration and speed depend on the kind of vehicle: 5 and 40 for the loader,
			// 8 and 60 for trucks. Every other number is 100, except level 1 and the truck id.
			tm.truckContainer = new TruckManager.TruckInfo
			{
				startAcceleration = isLoader ? 5 : 8,
				startSpeed = isLoader ? 40 : 60,
				startHealth = 100,
				startFuel = 100,
				level = 1,
				xpMax = 100,
				maxHealth = 100,
				currentHealth = 100,
				fuelMax = 100,
				fuelCurrent = 100,
				idTruck = id,
				plp = levels,
			};
			tm.textConteiner = texts;
			tm.imageConteiner = bars;
			tm.gas = gc.Gas;
			tm.brake = gc.Brake;
			tm.misCube = cities;
			tm.deathWindow = deathWindow;
			tm.btnRefuels = refuel;
			tm.btnRepair = repair;
			tm.stop = stop;
			return tm;
		};
		// The loader reads the first four level rows, and both trucks share the Truck rows.
		fuckOff[] loaderLevels = { gc.hp, gc.fu, gc.sp, gc.ac };
		fuckOff[] truckLevels = { gc.hpTruck, gc.fuTruck, gc.spTruck, gc.acTruck };
		TruckManager loader = vehicle("Loader", true, 0, loaderLevels);
		// truckChanger holds the loader, Truck with id 0 and Truck2 with id 1, in that order.
		gc.truckChanger = new[] { loader.gameObject, vehicle("Truck", false, 0, truckLevels).gameObject, vehicle("Truck2", false, 1, truckLevels).gameObject };
		// The first pair stands in the scene; Truck2 waits for its purchase.
		gc.truckChanger[2].SetActive(false);
		// The delegate is bound to the loader's own GrabMove.
		SliderCalls[grabSlider] = loader.GrabMove;

		// Traffic, pedestrians, light and level editing
		spawnbotonwp traffic = Obj("Traffic").AddComponent<spawnbotonwp>();
		// Four corners of a 150 by 200 rectangle at height 16 become waypoints tagged WP under the
		// Traffic object.
		Vector3[] corners = { new Vector3(650, 16, 800), new Vector3(800, 16, 800), new Vector3(800, 16, 1000), new Vector3(650, 16, 1000) };
		WP[] road = new WP[corners.Length];
		for (int i = 0; i < corners.Length; i++)
		{
			road[i] = At(Obj("WP" + i, traffic.gameObject, true, "WP"), corners[i]).AddComponent<WP>();
		}
		for (int i = 0; i < road.Length; i++)
		{
			// Each waypoint's only next point is the following corner, and the modulo sends WP3
			// back to WP0, which closes the loop.
			road[i].next_wps = new List<Transform> { road[(i + 1) % road.Length].transform };
		}
		// The traffic car is a prefab tagged car and kept out of the scene. The spawner gets it as
		// its only car, with the loader as its car field, at most 3 bots, and distances 30 and
		// 300.
		GameObject car = Prefab(Obj("TrafficCar", null, true, "car"));
		car.AddComponent<NavMeshAgent>();
		car.AddComponent<Car>();
		traffic.carPrefs = new[] { car };
		traffic.car = loader.gameObject;
		traffic.maxCountBot = 3;
		traffic.minDistanse = 30;
		traffic.maxDistanse = 300;

		// A walker with speed 2 stands near WP0, offset by (5, 0, 10).
		At(Obj("Walker"), new Vector3(655, 16, 810)).AddComponent<AI>().speed = 2;

		GameObject sun = Obj("Sun");
		sun.AddComponent<Light>();
		DayNight day = sun.AddComponent<DayNight>();
		// The sun's DayNight gets a named skybox material, a pale blue day colour and a dark blue
		// night colour.
		day.skyBox = new Material { name = "Skybox" };
		day.dayCol = new Color(0.8f, 0.9f, 1f);
		day.nightCol = new Color(0.05f, 0.05f, 0.2f);

		GameObject roadEnd = Obj("RoadEnd", Obj("Road"));
		// RoadEnd's waypoint lists one null next point, while the Node prefab's list is empty. The
		// CreateCubes on RoadEnd gets that prefab.
		roadEnd.AddComponent<WP>().next_wps = new List<Transform> { null };
		GameObject nodePrefab = Prefab(Obj("Node"));
		nodePrefab.AddComponent<WP>().next_wps = new List<Transform>();
		roadEnd.AddComponent<CreateCubes>().wpPrefab = nodePrefab;

		Obj("LoadingTimer").AddComponent<loadingTimer>().timer = 3;
	}

	static GameObject Pedal(string name, GameObject parent)
	{
		// A pedal is an Image and a Button with the RCC pedal script whose input the game reads.
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		go.AddComponent<RCCUIController>();
		return go;
	}

	static Image Bar(string name, GameObject parent)
	{
		// Every bar flashes in red.
		Image bar = Picture(name, parent);
		bar.gameObject.AddComponent<flashBar>().colorFlash = Color.red;
		return bar;
	}

	static fuckOff Levels(string name, GameObject parent, int count, Sprite grade)
	{
		// Level images are named L1 to Lcount under the row object, so a count of 5 gives L1 to
		// L5. They are leaves without a Text, so look prints them on one line.
		fuckOff levels = Obj(name, parent).AddComponent<fuckOff>();
		levels.grade = grade;
		levels.upgradeI = new Image[count];
		for (int i = 0; i < count; i++)
		{
			levels.upgradeI[i] = Picture("L" + (i + 1), levels.gameObject);
		}
		return levels;
	}

	static truckShopManager.truckId Truck(string name, int price, int speed, int reward, int accel)
	{
		// Each entry's sprite carries only the truck's name.
		return new truckShopManager.truckId { truckName = name, Price = price, maxSpeed = speed, Health = reward, accel = accel, truckImage = new Sprite { name = name } };
	}

	/// <summary>
	/// A cargo hold: a trigger holding two loose pieces.
	/// </summary>
	static GameObject Cargo(string name, GameObject vehicle)
	{
		// The hold starts hidden, and its two pieces are tagged CargoElement, each with a Collider
		// and a Rigidbody. fullCargoes is a separate list of the same pieces, so taking a piece
		// out of cargoes leaves it there.
		GameObject hold = Obj(name, vehicle, false);
		hold.AddComponent<Collider>();
		CargoController cargo = hold.AddComponent<CargoController>();
		cargo.cargoes = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject piece = Obj("Piece" + i, hold, true, "CargoElement");
			piece.AddComponent<Collider>();
			piece.AddComponent<Rigidbody>();
			cargo.cargoes.Add(piece);
		}
		cargo.fullCargoes = new List<GameObject>(cargo.cargoes);
		return hold;
	}

	/// <summary>
	/// A city: where cargo is picked up (CargoCheck on each cargo) and delivered (missionTaker).
	/// </summary>
	static Transform City(string name, int id, Vector3 position)
	{
		// The city zone, tagged missionTaker, starts hidden. Its cargo m is hidden too, gets
		// whatCargo m + 1 (so 1 to 3), and carries the city's id as well.
		GameObject city = Zone(name, position, "missionTaker", false);
		city.AddComponent<CityInfo>().cityId = id;
		missionGiverCargo giver = city.AddComponent<missionGiverCargo>();
		giver.cargos = new GameObject[3];
		for (int m = 0; m < 3; m++)
		{
			giver.cargos[m] = Obj("Cargo" + m, city, false);
			giver.cargos[m].AddComponent<CargoCheck>().whatCargo = m + 1;
			giver.cargos[m].AddComponent<CityInfo>().cityId = id;
		}
		return city.transform;
	}
}
