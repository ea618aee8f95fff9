/*
 * Drives the game end to end with the Game helpers: each test opens scene 0 through Open or Play,
 * either with no save or with key and value pairs written to the PlayerPrefs file first. It then
 * feeds text commands such as click, wait, move, enter, hit, speed and key, and checks object
 * activity, UI text, fills and sprites, component fields and the saved file. Engine state is
 * static and shared, PlayerPrefs and Time.timeScale among it, so the assembly runs tests one at a
 * time and every test begins by reopening. An "[ad]" line in the output marks where an advert
 * would show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of JOBS.md, played from scene 0 or from a saved game.
/// </summary>
public class Jobs : Game
{
	/// <summary>
	/// Difficulty names in index order 0, 1, 2; the tests build object names from them, such as
	/// EasyProgress or Hard/Star, and compare the three results as one sequence.
	/// </summary>
	static readonly string[] Levels = { "Easy", "Medium", "Hard" };

	/// <summary>
	/// Each row gives the button, the difficulty saved beforehand and the one expected after: over
	/// a saved 0, Easy, Medium and Hard store 1, 2 and 3, while START keeps a saved 2.
	/// </summary>
	[Theory]
	[InlineData("Easy", 0, 1)]
	[InlineData("Medium", 0, 2)]
	[InlineData("Hard", 0, 3)]
	[InlineData("START", 2, 2)]
	public void Job01_Start(string button, int saved, int difficulty)
	{
		Open("difficulty", saved);
		Run("click Menu " + button);
		Assert.Equal(difficulty, Int("difficulty"));
		Assert.True(On("Places"));
	}

	[Fact]
	public void Job02_OpenThePicker()
	{
		// No arguments means no save at all, so this is a first launch: no ad line is printed, and
		// a money of 0 is shown and already written to the file.
		Open();
		Assert.DoesNotContain("[ad]", Run("click Menu Easy"));
		Assert.Equal("0", Text("Money"));
		Assert.Contains("money\tint\t0", Disk);
		// A returning player: with calls at 4, START prints an ad line, after which calls reads 1.
		Open("money", 700, "stars0", 2, "isSecond", 1, "calls", 4);
		Assert.Contains("[ad] an ad would show now", Run("click Menu START"));
		Assert.Equal("700", Text("Money"));
		// A stars0 of 2 lights Star2 alone, not the first two stars.
		Assert.Equal(new[] { false, true, false }, Ons("Place0/Star1", "Place0/Star2", "Place0/Star3"));
		Assert.False(On("Place1/Star1"));
		Assert.Equal(new[] { true, false, false, true }, Ons("Place1", "BuyPlace1", "Place2", "BuyPlace2"));
		Assert.Equal(1, Int("calls"));
	}

	[Fact]
	public void Job03_BuyALocation()
	{
		Open("money", 600);
		// Both purchases together take the 600 down to 0 and each prints one ad; splitting on the
		// marker gives one part more than there are markers, hence the minus one.
		string o = Run("click Menu START", "click Places BuyPlace 1", "click Places BuyPlace 2");
		Assert.Equal("0", Text("Money"));
		Assert.Equal(new[] { true, false, true, false }, Ons("Place1", "BuyPlace1", "Place2", "BuyPlace2"));
		Assert.Equal(2, o.Split("[ad]").Length - 1);
		Assert.Contains("isSecond\tint\t1", Disk);
		Assert.Contains("isThird\tint\t1", Disk);
		Assert.Contains("money\tint\t0", Disk);
	}

	[Fact]
	public void Job04_PickALocation()
	{
		// Progress keys read as place, then difficulty: Progress10 fills place 1 Easy with 1 and
		// Progress11 fills Medium with 0.5, while Hard, with no key, stays at 0 and cannot be
		// pressed.
		Open("stars1", 1, "isSecond", 1, "Progress10", 1f, "Progress11", 0.5f);
		Run("click Menu START", "click Places Plasepicking 1");
		Assert.True(On("DifficultyPanel"));
		Assert.Equal(1, Int("Place"));
		Assert.Equal(new[] { 1f, 0.5f, 0f }, Levels.Select(l => Fill(l + "Progress")));
		Assert.Equal(new[] { true, true, false }, Levels.Select(l => Obj(l).GetComponent<Button>().interactable));
		Assert.Equal(new[] { true, false, false }, Levels.Select(l => On(l + "/StarFiled")));
		Assert.Equal(new[] { false, true, true }, Levels.Select(l => On(l + "/Star")));
	}

	[Fact]
	public void Job05_ChooseADifficulty()
	{
		Open("isThird", 1, "stars2", 1);
		Run("click Menu START", "click Places Plasepicking 2");
		// Fetched before the click, and activeSelf rather than On is checked later, so the result
		// does not depend on whether its parents are active.
		GameObject panel = Obj("LoadingPanel");
		Run("click Places DifficultyChoose 1");
		Assert.True(panel.activeSelf);
		Assert.Equal(1, G.difficulty);
		// Place 2 on difficulty 1 needs nine loads, and both values are saved at once.
		Assert.Equal(9, G.loadsNeed);
		Assert.Contains("loadsNeed\tint\t9", Disk);
		Assert.Contains("difficulty\tint\t1", Disk);
	}

	[Fact]
	public void Job06_OpenTheGame()
	{
		// A save taken mid-mission: truck 1 bought and selected, trailer bought, fuel 30 and
		// health 40, and mission 1 taken with cargo bound for city 2.
		Open("money", 900, "lvlHealthLoader", 2, "lvlSpeedTruck", 3, "isTrailer", 1, "boughtTruck", 1, "idTruck", 1, "FUEL", 30f, "HEALTH", 40f, "LoadingPlace", 1, "MissionTaked", 1, "MissID", 1, "fCity", 2, "finishCity", 2, "Cargototake", 1, "isThird", 1);
		Run("click Menu START", "click Places Plasepicking 2", "click Places DifficultyChoose 0");
		// The game opens paused and only runs after PauseUnpause 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(900, G.money);
		Assert.Equal(new[] { 2, 3 }, new[] { G.statsLoader.lvlHealth, G.statsTruck.lvlSpeed });
		// A level shows the Grade sprite up to its own number: health level 2 grades L2 but not
		// L3, and speed level 3 grades L3 but not L4.
		Assert.Equal(new[] { "Grade", null, "Grade", null }, new[] { "HealthLevel/L2", "HealthLevel/L3", "TruckSpeedLevel/L3", "TruckSpeedLevel/L4" }.Select(Sprite));
		Assert.True(On("Truck/Trailer") && On("Truck2/Trailer"));
		Assert.Equal(0, G.trShop.truckShop[1].Price);
		Assert.Equal(1, G.idTruck);
		Assert.Equal("Max Speed: 75", Text("InfoSpeed"));
		// With a truck selected, the loader is left inactive and the taken mission sits on the
		// truck.
		Assert.False(On("Loader"));
		TruckManager t = Tm("Truck");
		Assert.Equal(new[] { 30f, 40f }, new[] { t.truckContainer.fuelCurrent, t.truckContainer.currentHealth });
		Assert.True(t.truckContainer.missionTaked && t.trailers[1].activeSelf && On("City2"));
		Assert.Equal(2, t.finishCity);
		Near(new Vector3(190.48f, 69.27f, 853.23f), t.transform.position);
		Near(new Vector3(183.58f, 70.9f, 869.31f), Obj("Truck2").transform.position);
		// LoadingPlace 1 and finishCity 2 pick which single loading place and which single
		// unloading place are active.
		Assert.Equal(new[] { false, true, false }, G.loadPlaces.Select(p => p.activeSelf));
		Assert.Equal(new[] { false, false, true }, G.unloadPlaces.Select(p => p.activeSelf));
		Run(Gc + "PauseUnpause 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job07_LoadTheTruck()
	{
		// No save: place 0, difficulty 0, first launch.
		Play();
		string o = Run(Gc + "SetTruck");
		Assert.False(On("GrabUpDown") || On("InnerGrabUpDown") || On("Truck/Body/EmptyBody"));
		Assert.True(On("Truck/Body/FullBody"));
		// The truck is loaded at once, but its controller only switches on two seconds later, when
		// it takes over control and the camera from the loader, and the load pays 50.
		Assert.False(Rcc("Truck").enabled);
		o += Run("wait 2");
		Assert.True(Rcc("Truck").enabled && Obj("Truck").GetComponent<RCCCarCameraConfig>().enabled && Tm("Truck").enabled && On("Truck/Arrow"));
		Assert.False(Rcc("Loader").enabled || On("Loader/Arrow"));
		Assert.Same(Obj("Truck").transform, G.trCam.playerCar);
		Assert.Equal(1, G.currentIdTruck);
		Assert.Equal(50, G.money);
		Assert.Contains("[ad]", o);
	}

	[Fact]
	public void Job08_Unload()
	{
		Play();
		// Times add up from the unload click: ore effects start between 2.9 and 3.1 s, the ore has
		// not moved yet while the body is tipped at 5.9 s, the ore has moved by 6.1 s, and the win
		// panel is up at 10 s.
		Run(Gc + "SetTruck", "wait 2", "enter Truck UnloadingZone");
		Assert.True(On("BodyDown"));
		Vector3 ore = Obj("Ore").transform.localPosition;
		Run("click Body unload", "wait 2.9");
		Assert.False(On("OreEffects"));
		Run("wait 0.2");
		Assert.True(On("OreEffects"));
		Run("wait 2.8");
		Assert.Equal(ore, Obj("Ore").transform.localPosition);
		// Euler angles come in 0 to 360, so 325 to 335 is a tilt of 25 to 35 degrees in the
		// negative direction about x.
		Assert.InRange(Obj("Body").transform.localEulerAngles.x, 325f, 335f);
		Run("wait 0.2");
		Assert.NotEqual(ore, Obj("Ore").transform.localPosition);
		string o = Run("wait 3.9");
		Assert.True(On("Truck/Body/EmptyBody") && On("WinPanel"));
		Assert.Contains("[ad]", o);
		Assert.Equal(100, G.money);
		// Progress 0.5 is both shown and saved under Progress00, and one load is still needed.
		Assert.Equal(0.5f, Fill("MissionProgress"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Progress00"));
		Assert.Equal(1, G.loadsNeed);
		Assert.False(On("Star1"));
		Run("wait 2.1");
		// 2.1 s later the pay has risen from 100 to 150, and control has returned to the loader,
		// aimed again at LoadingPlace0, with the truck switched off.
		Assert.Equal(150, G.money);
		Assert.True(Rcc("Loader").enabled && On("Loader/Arrow") && On("GrabUpDown") && On("InnerGrabUpDown"));
		Assert.False(Rcc("Truck").enabled || Tm("Truck").enabled || On("Truck/Arrow"));
		Assert.Same(Obj("LoadingPlace0").transform, Tm().whereToShow);
		Assert.Equal("Max Speed: 40", Text("InfoSpeed"));
		Assert.Same(Obj("Loader").transform, G.trCam.playerCar);
		Near(new Vector3(202.4f, 44.62f, 80.2f), Obj("Loader").transform.position);
		Near(new Vector3(224.69f, 45.52f, 81.98f), Obj("Truck").transform.position);
	}

	[Fact]
	public void Job09_CargoMissions()
	{
		// Fuel 30 and health 40 are saved low so that the refill on taking cargo shows: they reach
		// 120 and 100.
		Play(0, 0, "money", 2000, "FUEL", 30f, "HEALTH", 40f);
		Run(Gc + "missionSearch 1");
		Assert.Equal("Cargo: Iron ore", Text("MissionText"));
		Assert.Equal("Money:  600", Text("MissionMoney"));
		TruckManager l = Tm();
		Transform from = l.misCube.Single(c => c.gameObject.activeSelf);
		Assert.True(On(from.name + "/Cargo1"));
		// A loader 25 units above the pickup city does not take the cargo; 19 units above, it
		// does.
		Run("move Loader " + At(from, 25));
		Assert.False(l.truckContainer.missionTaked);
		Run("move Loader " + At(from, 19));
		Assert.True(l.truckContainer.missionTaked);
		Assert.Equal(from.GetComponent<CityInfo>().cityId, l.startCity);
		Assert.NotEqual(l.startCity, l.finishCity);
		Assert.True(l.trailers[1].activeSelf && l.misCube[l.finishCity - 1].gameObject.activeSelf);
		Assert.False(from.gameObject.activeSelf);
		Assert.Equal(new[] { 120f, 100f }, new[] { l.truckContainer.fuelCurrent, l.truckContainer.currentHealth });
		Assert.False(Obj("ShopButton").GetComponent<Button>().interactable);
		// Dismissing drops the mission, the trailer and the city markers, and money ends at 0 from
		// the 2000 it started with; the shop button comes back 0.1 s later.
		Run(Gc + "dismis");
		Assert.Equal(0, G.money);
		Assert.False(l.truckContainer.missionTaked || l.trailers[1].activeSelf || l.misCube.Any(c => c.gameObject.activeSelf));
		Run("wait 0.1");
		Assert.True(Obj("ShopButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void Job10_MissionFailure()
	{
		Play();
		Take(0);
		// Hits of 60 and 40 on the cargo trailer fail the mission and remove the trailer.
		Run("hit Loader/CargoTrailer0 60", "hit Loader/CargoTrailer0 40");
		Assert.True(On("FailText"));
		Assert.False(Tc().missionTaked || On("Loader/CargoTrailer0"));
		Run("wait 2.1");
		float y = Obj("FailText").transform.position.y;
		Run("wait 1");
		Assert.True(On("FailText"));
		// The fail text climbs 200 units between 2.1 and 3.1 s and is gone by 6.1 s.
		Assert.Equal(y + 200, Obj("FailText").transform.position.y, 0);
		Run("wait 3");
		Assert.False(On("FailText"));
		// The next mission's cargo is whole again.
		Take(0);
		Run("wait 0.1");
		Assert.True(Tc().missionTaked);
		// Money ends at -200 from a start of 0.
		Assert.Equal(-200, G.money);
	}

	[Fact]
	public void Job11_TruckShop()
	{
		Play(0, 0, "money", 5000, "lvlFuelTruck", 1);
		// With 5000, the first buyCar buys the trailer for 2000 and fits it to the loader and both
		// trucks.
		Run(Gc + "buyCar");
		Assert.Equal(3000, G.money);
		Assert.True(On("Loader/Trailer") && On("Truck/Trailer") && Obj("Truck2/Trailer").activeSelf);
		Assert.Equal(1, Int("isTrailer"));
		Assert.Equal("SELECTED", Text("BuyButton/Label"));
		Take(2);
		int city = Tm().finishCity;
		// Three steps forward show Dump truck, and one step back shows Heavy dump truck, the 3000
		// truck bought next.
		Run("click Shop arrowControl true", "click Shop arrowControl true", "click Shop arrowControl true");
		Assert.Equal("Dump truck:", Text("TruckName"));
		Run("click Shop arrowControl false");
		Assert.Equal(new[] { "Heavy dump truck:", "Price: 3000", "Max Speed: 70", "Reward: 150", "Acceleration: 7", "BUY" }, Texts("TruckName", "Price", "MaxSpeed", "Reward", "Acceleration", "BuyButton/Label"));
		Assert.Equal("Heavy dump truck", Sprite("Shop"));
		Run(Gc + "buyCar", "wait 0.1");
		Assert.Equal(0, G.money);
		Assert.Equal(1, G.boughtTruck);
		Assert.Equal(new[] { 1, 1 }, new[] { G.idTruck, G.currentIdTruck });
		Assert.True(Rcc("Truck").enabled && Obj("Truck").GetComponent<RCCCarCameraConfig>().enabled && Tm("Truck").enabled);
		Assert.False(Rcc("Truck2").enabled || Obj("Truck2").GetComponent<RCCCarCameraConfig>().enabled || Tm("Truck2").enabled);
		Assert.Equal("0", Text("Money"));
		Assert.True(On("Truck") && On("Truck2"));
		Assert.False(On("Loader"));
		Assert.Same(Obj("Truck").transform, G.trCam.playerCar);
		TruckManager t = Tm("Truck");
		Assert.True(t.truckContainer.missionTaked && t.trailers[2].activeSelf);
		// The mission taken on the loader carries over to the new truck with the same cargo id and
		// destination.
		Assert.Equal(new[] { 2, city }, new[] { t.truckContainer.misId, t.finishCity });
		Assert.Contains("idTruck\tint\t1", Disk);
		Assert.Contains("boughtTruck\tint\t1", Disk);
		// Stepping to the next entry and pressing buy turns the truck's manager off, and after
		// SetTruck idTruck is 0.
		Run("click Shop arrowControl true", Gc + "buyCar");
		Assert.False(Tm("Truck").enabled);
		Run(Gc + "SetTruck", "wait 2.1");
		Assert.Equal(0, G.idTruck);
		// Each enable gives the steer angle its level bonus afresh.
		Assert.Equal(5f, Rcc("Truck").steerAngle);
	}

	[Fact]
	public void Job12_Upgrades()
	{
		Play(0, 0, "money", 1000);
		// Two loader upgrades and one truck upgrade spend 580 of the 1000, giving health 120,
		// speed 45 and torque 1050; the next speed and power prices read 50 and 40.
		Run(Gc + "upgStats 1", Gc + "upgStats 3", Gc + "upgStatsTruck 4");
		Assert.Equal(420, G.money);
		Assert.Equal(120, Tc().maxHealth);
		Assert.Equal(45f, Rcc("Loader").maxspeed);
		Assert.Equal(1050f, Rcc("Truck").engineTorque);
		Assert.Equal(new[] { "Health: 120", "Max Speed: 45", "50", "40" }, Texts("InfoHealth", "InfoSpeed", "SpeedPrice", "PowerPrice"));
		Assert.Equal(new[] { "Grade", null, "Grade", "Grade" }, new[] { "HealthLevel/L1", "HealthLevel/L2", "SpeedLevel/L1", "TruckPowerLevel/L1" }.Select(Sprite));
		Assert.Contains("lvlHealthLoader\tint\t1", Disk);
		Assert.Contains("lvlSpeedLoader\tint\t1", Disk);
		Assert.Contains("lvlAccelerationTruck\tint\t1", Disk);
	}

	[Fact]
	public void Job13_FuelAndRepair()
	{
		Play(0, 0, "money", 2500, "FUEL", 30f, "HEALTH", 40f);
		// Entering both zones shows both service buttons and the Stop sign.
		Run("enter Loader Fuel", "enter Loader Repair");
		Assert.True(On("RefuelButton") && On("RepairButton") && On("Stop"));
		Run(Gc + "reSpawn true", "wait 1");
		// Refuelling costs 1000 of the 2500; after 1 s fuel has gone from 30 to about 36.1, and by
		// 15 s it sits at 120 with the bar no longer flashing.
		Assert.Equal(1500, G.money);
		Assert.Equal(36.1, Tc().fuelCurrent, 1);
		Assert.True(Flash("FuelBar"));
		Run("wait 14");
		Assert.InRange(Tc().fuelCurrent, 120f, 120.1f);
		Assert.False(On("RefuelButton") || Flash("FuelBar"));
		Run(Gc + "reSpawn false", "wait 3");
		// Repair spends the other 1500; 3 s in, health is about 70.2 from 40, and by 6.1 s the
		// repair button is gone.
		Assert.Equal(0, G.money);
		Assert.Equal(70.2, Tc().currentHealth, 1);
		Assert.True(Flash("HealthBar"));
		Run("wait 3.1");
		Assert.False(On("RepairButton"));
		// Opening on empty fuel shows the death window and stops time; money_pine spends all 5000
		// to refill fuel and health.
		Play(0, 0, "money", 5000, "FUEL", 0f, "HEALTH", 50f);
		Assert.True(On("DeathWindow"));
		Assert.Equal(0f, Time.timeScale);
		Run(Gc + "money_pine");
		Assert.False(On("DeathWindow"));
		Assert.Equal(0, G.money);
		Assert.Equal(new[] { 120f, 100f }, new[] { Tc().fuelCurrent, Tc().currentHealth });
	}

	[Fact]
	public void Job14_SpeedingFine()
	{
		Play();
		// Going over 60 inside the garage builds a fine, with half the bar filled after 5 s at 61.
		// Dropping to 60 stops the flashing, and the count does not carry over: back at 61, the
		// 500 fine lands only between 9.9 and 10.1 s.
		Run("enter Loader Garage", "speed Loader 61", "wait 5");
		Assert.True(On("StopSignal") && Flash("StopSignal"));
		Assert.Equal(0.5, Fill("FineBar"), 1);
		Run("speed Loader 60");
		Assert.False(Flash("StopSignal"));
		Run("speed Loader 61", "wait 9.9");
		Assert.Equal(0, G.money);
		Run("wait 0.2");
		Assert.Equal(-500, G.money);
		Assert.Equal("Money penalty: \n 500", Text("FailText"));
		Assert.Equal(Color.red.g, Obj("FailText").GetComponent<Text>().color.g);
		Run("leave Loader Garage");
		Assert.False(On("StopSignal"));
	}

	[Fact]
	public void Job15_SaveAndLeave()
	{
		Play(0, 1, "money", 700, "stars0", 1);
		// Saving shows GAME SAVED and writes money and a tutorNeed of 1.
		Run(Gc + "SavePlayerPrefs");
		Assert.Equal("GAME SAVED", Text("FailText"));
		Assert.Contains("money\tint\t700", Disk);
		Assert.Contains("tutorNeed\tint\t1", Disk);
		Run(Gc + "SaveTutor");
		// SaveTutor drops money, idTruck and boughtTruck yet keeps tutorNeed; BackTOChoose and
		// LoadMenu both bring money 700 back.
		Assert.False(PlayerPrefs.HasKey("money") || PlayerPrefs.HasKey("idTruck") || PlayerPrefs.HasKey("boughtTruck"));
		Assert.Equal(1, Int("tutorNeed"));
		Run(Gc + "BackTOChoose");
		Assert.True(On("Places"));
		Assert.Equal(700, Int("money"));
		Run("click Places DifficultyChoose 1", Gc + "SaveTutor", Gc + "LoadMenu");
		Assert.True(On("Menu"));
		Assert.Equal(700, Int("money"));
		Run("click Menu START", "click Places Plasepicking 0", "click Places DifficultyChoose 1", Gc + "loadGame");
		Assert.True(On("Places"));
		Assert.Equal(1, Int("difficulty"));
		// -99 is Int's fallback, so stars0 is gone after loadGame, while money reads 0 and
		// difficulty 1 remains.
		Assert.Equal(new[] { -99, 0 }, new[] { Int("stars0"), Int("money") });
		// Z clears every key.
		Run("key Z");
		Assert.Empty(PlayerPrefs.Entries);
	}

	[Fact]
	public void Job16_Controls()
	{
		Play();
		// The loader's steering wheel texture starts empty and is set within 3 s; the truck's is
		// set from the start.
		Assert.Null(Rcc("Loader").steeringWheelTexture);
		Assert.NotNull(Rcc("Truck").steeringWheelTexture);
		Run("wait 3");
		Assert.NotNull(Rcc("Loader").steeringWheelTexture);
		Assert.False(On("LoadingTimer"));
		foreach (int scale in new[] { 3, 0, 1 })
		{
			// Time scale follows the argument, and both wheel textures are present only at scale
			// 1.
			Run(Gc + "PauseUnpause " + scale);
			Assert.Equal(scale, Time.timeScale);
			Assert.Equal(scale == 1, Rcc("Loader").steeringWheelTexture != null && Rcc("Truck").steeringWheelTexture != null);
		}
		foreach (int c in new[] { 1, 2, 3 })
		{
			// ChangeControl 1 turns on accelerometer steering, 2 the steering wheel and 3 neither,
			// on loader and truck alike.
			Run(Gc + "ChangeControl " + c);
			Assert.All(new[] { Rcc("Loader"), Rcc("Truck") }, r => Assert.Equal((c == 1, c == 2), (r.useAccelerometerForSteer, r.steeringWheelControl)));
		}
		foreach (int light in new[] { 1, 2, 0 })
		{
			// Each press moves the lit light on: Light1, then Light2, then Light0.
			Run(Gc + "lightChanger");
			Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == light), new[] { 0, 1, 2 }.Select(i => On("Loader/Light" + i)));
		}
		Assert.Equal(8f, G.trCam.height);
		foreach (float h in new[] { 12f, 32f, 8f })
		{
			// Camera height steps from 8 to 12, to 32 and back to 8.
			Run("click Camera CamChange");
			Assert.Equal(h, G.trCam.height);
		}
		Transform grab = Obj("Grab").transform;
		// Lowering for 1 s takes the grab to about 315.3 degrees, raising brings it back to 300,
		// stopping holds it there, and the slider at 0.5 sets 310.
		Run("click Loader lowerGrab", "wait 1");
		Assert.Equal(315.3, grab.localEulerAngles.x, 1);
		Run("click Loader riseGrab", "wait 1");
		Assert.Equal(300, grab.localEulerAngles.x, 1);
		Run("click Loader stopGrab", "wait 1");
		Assert.Equal(300, grab.localEulerAngles.x, 1);
		Run("slide GrabSlider 0.5");
		Assert.Equal(310, grab.localEulerAngles.x, 1);
	}

	[Fact]
	public void Job17_Recover()
	{
		Play(0, 0, "FUEL", 0f, "HEALTH", 50f);
		// Gathered before the revive, which destroys them; a destroyed Object converts to false.
		GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
		Assert.NotEmpty(cars);
		Assert.True(On("DeathWindow"));
		float y = Obj("Loader").transform.position.y;
		Run("key Alpha0");
		Assert.False(On("DeathWindow"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { 120f, 100f }, new[] { Tc().fuelCurrent, Tc().currentHealth });
		// Key Alpha0 revives: the window closes, time runs, fuel and health refill and the loader
		// is lifted 2 units.
		Assert.Equal(y + 2, Obj("Loader").transform.position.y, 2);
		Assert.All(cars, c => Assert.False(c));
		// Rescue puts the loader on Rescue1 with zero velocity.
		Run("move Loader 205 60 850", Gc + "Rescue");
		Near(Obj("Rescue1").transform.position, Obj("Loader").transform.position);
		Assert.Equal(Vector3.zero, Obj("Loader").GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void Job18_Traffic()
	{
		Play();
		// After 0.1 s three cars are out, each with a speed of 15 to 22 and heading for the first
		// next waypoint of the one it passed; 14 s later every car has passed that waypoint.
		Run("wait 0.1");
		spawnbotonwp spawner = Obj("Traffic").GetComponent<spawnbotonwp>();
		Car[] cars = GameObject.FindGameObjectsWithTag("car").Select(c => c.GetComponent<Car>()).ToArray();
		Assert.Equal(3, cars.Length);
		Assert.Equal(3, spawner.currentCountBot);
		Assert.All(cars, c => Assert.InRange(c.agent.speed, 15, 22));
		Assert.All(cars, c => Assert.Same(c.pustWP.GetComponent<WP>().next_wps[0], c.currentWP));
		string[] next = cars.Select(c => c.currentWP.name).ToArray();
		Run("wait 14");
		Assert.Equal(next, cars.Select(c => c.pustWP.name));
		// With the loader moved to that spot for 14 s, every car is destroyed and the count is
		// back to 0.
		Run("move Loader 200 42 70", "wait 14");
		Assert.All(cars, c => Assert.False(c));
		Assert.Equal(0, spawner.currentCountBot);
	}

	[Fact]
	public void Job19_Pedestrians()
	{
		Play();
		AI walker = Obj("Walker").GetComponent<AI>();
		// The walker starts on WP0 and after 8 s is on WP1 with WP0 behind it.
		Assert.Equal("WP0", walker.curNode.name);
		Run("wait 8");
		Assert.Equal(new[] { "WP1", "WP0" }, new[] { walker.curNode.name, walker.preNode.name });
	}

	[Fact]
	public void Job20_DayAndNight()
	{
		Play();
		DayNight day = Obj("Sun").GetComponent<DayNight>();
		Light sun = Obj("Sun").GetComponent<Light>();
		float start = sun.intensity;
		// After 240 s at time scale 3 the sun intensity reads 1 minus its start, within 0.002.
		Run(Gc + "PauseUnpause 3", "wait 240");
		Assert.Equal(1 - start, sun.intensity, 0.002f);
		Color expected = Color.Lerp(day.nightCol, day.dayCol, sun.intensity);
		// Colours are compared as text, which the stub rounds to three decimals, so float noise in
		// the lerp does not fail the test.
		Assert.Equal(expected.ToString(), RenderSettings.fogColor.ToString());
		Assert.Equal(expected.ToString(), day.skyBox.GetColor("_Tint").ToString());
	}

	[Fact]
	public void Job21_Hud()
	{
		Play(0, 0, "money", 5000, "FUEL", 30f, "HEALTH", 40f);
		// Bars are fractions of the maxima: health 40 of 100 gives 0.4, and fuel 30 of 120 gives
		// 0.25.
		Assert.Equal(new[] { "Cargo: Iron ore", "Salary: 600", "Experience: 20", "5000", "1", "40", "Power: 5" }, Texts("Mission1Name", "Mission1Salary", "Mission1Xp", "Money", "Level", "SpeedPrice", "InfoPower"));
		Assert.Equal(new[] { 0.4f, 0.25f, 0f }, new[] { "HealthBar", "FuelBar", "XpBar" }.Select(Fill));
		Transform arrow = Obj("Loader/Arrow").transform;
		Vector3 to = Obj("LoadingPlace2").transform.position - arrow.position;
		// Only the horizontal direction is checked: y is zeroed before normalising.
		to.y = 0;
		Near(to / to.magnitude, arrow.rotation * Vector3.forward);
		Run("move Loader 100 5 200");
		// The minimap follows the loader in x and z but sits at height 0.
		Near(new Vector3(100, 0, 200), Obj("Minimap").transform.position);
		Image damage = Obj("Damage").GetComponent<Image>();
		Assert.Equal(0f, damage.color.a);
		// One damageShow leaves the overlay clear with its damage flag off 1 s later; 0.1 s after
		// a second one it is red at alpha 0.6 to 0.7.
		Run("click Damage damageShow", "wait 1");
		Assert.Equal(0f, damage.color.a);
		Assert.False(Obj("Damage").GetComponent<fader>().damage);
		Run("click Damage damageShow", "wait 0.1");
		Assert.Equal((1f, 0f), (damage.color.r, damage.color.g));
		Assert.InRange(damage.color.a, 0.6f, 0.7f);
		Assert.False(Obj("Hideme").GetComponent<Image>().enabled || Obj("Hideme").GetComponent<Button>().enabled);
		Run("enter Loader Fuel", Gc + "reSpawn true", "wait 0.3");
		// While refuelling, the fuel bar is tinted, with green below 0.9, and it is white again
		// once the 15 s refill ends.
		Assert.True(Obj("FuelBar").GetComponent<Image>().color.g < 0.9f);
		Run("wait 15");
		Assert.Equal(Color.white.g, Obj("FuelBar").GetComponent<Image>().color.g);
	}

	[Fact]
	public void Job22_LevelEditing()
	{
		Play();
		// CreateCube adds Road/Node at RoadEnd and links it as RoadEnd's first next waypoint; the
		// gizmos command then prints five lines, one of them a magenta segment.
		string o = Run("click RoadEnd CreateCube", "gizmos");
		GameObject node = Obj("Road/Node");
		Assert.Same(node.transform, Obj("RoadEnd").GetComponent<WP>().next_wps[0]);
		Assert.Equal(Obj("RoadEnd").transform.position, node.transform.position);
		Assert.Contains("line (650.0, 16.2, 800.0) -> (800.0, 16.2, 800.0) RGBA(1.000, 0.000, 1.000, 1.000)", o);
		Assert.Equal(5, o.Split("line ").Length - 1);
	}
}
