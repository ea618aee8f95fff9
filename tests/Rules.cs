/*
 * Checks the game's rules by seeding saved values through the inherited Game helpers, driving the
 * game with command strings passed to Run, and then asserting on G's fields, PlayerPrefs, UI texts
 * and which objects are active. Each test starts from fresh saved state given as key and value
 * pairs, so the InlineData rows are the figures the rules must produce. Open is used for tests
 * that start at the menu, and Play for tests that start in a mission.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, each over the cases that tell its figures apart.
/// </summary>
public class Rules : Game
{
	[Theory]
	[InlineData(0, 0, 0, 2)]
	[InlineData(0, 1, 0, 3)]
	[InlineData(0, 2, 0, 4)]
	[InlineData(1, 0, 0, 4)]
	[InlineData(1, 1, 0, 6)]
	[InlineData(1, 2, 0, 8)]
	[InlineData(2, 0, 0, 6)]
	[InlineData(2, 1, 0, 9)]
	[InlineData(2, 2, 0, 12)]
	[InlineData(1, 1, 5, 5)]
	public void LoadsNeeded(int place, int difficulty, int saved, int loads)
	{
		// When saved is 0, the key "none" is seeded instead, so no stored loadsNeed exists and the
		// count is (place + 1) * (difficulty + 2); place 2 at difficulty 1 gives 3 * 3 = 9. A
		// stored value wins over the formula, as the saved 5 shows.
		Open("isSecond", 1, "isThird", 1, "stars" + place, 2, saved > 0 ? "loadsNeed" + place + difficulty : "none", saved);
		Run("click Menu START", "click Places Plasepicking " + place, "click Places DifficultyChoose " + difficulty);
		Assert.Equal(loads, G.loadsNeed);
	}

	[Theory]
	[InlineData(0, 1, 1, 1f)]
	[InlineData(1, 1, 2, 1f)]
	[InlineData(2, 1, 3, 1f)]
	[InlineData(2, 3, 0, 0.5f)]
	public void StarsAndProgress(int difficulty, int loads, int stars, float fill)
	{
		Play(0, difficulty, "stars0", 2, "loadsNeed0" + difficulty, loads);
		// Easy gives the bigger tank, hard the smaller.
		Assert.Equal(new[] { 120, 100, 90 }[difficulty], Tc().fuelMax);
		// With stars 0, no star is earned: stars0 keeps its seeded 2 and no star object is shown.
		Run(Gc + "SetTruck", "wait 2", "enter Truck UnloadingZone", "click Body unload", "wait 10.1");
		Assert.Equal(fill, Fill("MissionProgress"));
		Assert.Equal(fill, PlayerPrefs.GetFloat("Progress0" + difficulty));
		Assert.Equal(stars > 0 ? stars : 2, Int("stars0"));
		Assert.Equal(new[] { 1, 2, 3 }.Select(s => s == stars), Ons("Star1", "Star2", "Star3"));
		// After a star, the need resets to the place 0 formula, 2, 3 or 4 by difficulty.
		Assert.Equal(stars > 0 ? new[] { 2, 3, 4 }[difficulty] : 2, G.loadsNeed);
	}

	[Fact]
	public void MissionPayout()
	{
		Play();
		Transform from = Take(1);
		TruckManager l = Tm();
		// Half the trailer's pieces and half the inner cargo's are lost: half the pay is kept.
		Run("leave Loader/CargoTrailer1/Piece0 Loader/CargoTrailer1", "leave Loader/InnerCargo1/Piece0 Loader/InnerCargo1");
		Run("move Loader " + At(from, 21), "move Loader " + At(from));
		// finishCity counts from 1, hence the minus one.
		Transform to = l.misCube[l.finishCity - 1];
		Run("move Loader " + At(to), "enter Loader " + to.name);
		// (600 + 50 + 5 * ((42 + 403) / 21)) * 0.5
		Assert.Equal(377, G.money);
		Assert.EndsWith("Money for cargo:  650\n Money for distance:  105\n Penalty:  50%\n Total:  377", Text("WinText"));
		// Delivery clears the taken mission and hides both the used trailer and the destination
		// marker.
		Assert.False(l.truckContainer.missionTaked || l.trailers[1].activeSelf || to.gameObject.activeSelf);
		// The next mission is paid for its own trip alone: 400 + 50 + 5 * (403 / 21).
		Take(0);
		to = l.misCube[l.finishCity - 1];
		Run("move Loader " + At(to), "enter Loader " + to.name);
		Assert.Equal(377 + 545, G.money);
	}

	[Theory]
	[InlineData(0, true, 200)]
	[InlineData(1, false, 300)]
	public void MissionFailurePenalty(int mission, bool hits, int penalty)
	{
		Play();
		Take(mission);
		string hold = "Loader/" + (hits ? "CargoTrailer" : "InnerCargo") + mission;
		// Either two hits or two dropped pieces fail the mission. The fine depends on the mission,
		// 200 for mission 0 and 300 for mission 1, and takes money below zero.
		Run(hits ? new[] { "hit " + hold + " 99", "hit " + hold + " 1" } : new[] { "leave " + hold + "/Piece0 " + hold, "leave " + hold + "/Piece1 " + hold });
		Assert.Equal(-penalty, G.money);
		Assert.Equal("MISSION FAILED \n PENALITY: " + penalty, Text("FailText"));
	}

	[Theory]
	[InlineData(1, "lvlHealthLoader", 9, 5000, 10, 0, "InfoHealth", "Health: 300")]
	[InlineData(1, "lvlHealthLoader", 10, 9999, 10, 9999, "InfoHealth", "Health: 300")]
	[InlineData(2, "lvlFuelLoader", 7, 110, 8, 0, "ControlPrice", "MAX")]
	[InlineData(2, "lvlFuelLoader", 8, 999, 8, 999, "ControlPrice", "MAX")]
	[InlineData(3, "lvlSpeedLoader", 6, 99, 6, 99, "SpeedPrice", "100")]
	[InlineData(3, "lvlSpeedLoader", 6, 100, 7, 0, "SpeedPrice", "MAX")]
	[InlineData(3, "lvlSpeedLoader", 7, 999, 7, 999, "SpeedPrice", "MAX")]
	[InlineData(4, "lvlAccelerationLoader", 4, 80, 5, 0, "PowerPrice", "MAX")]
	[InlineData(4, "lvlAccelerationLoader", 5, 999, 5, 999, "PowerPrice", "MAX")]
	public void UpgradePricesAndCaps(int stat, string key, int level, int money, int after, int left, string label, string text)
	{
		// The rows show the caps as health 10, fuel 8, speed 7 and acceleration 5. At a cap,
		// nothing is spent. Buying the last level turns the price label to MAX. Speed at level 6
		// needs 100, so 99 buys nothing.
		Play(0, 0, key, level, "money", money);
		Run(Gc + "upgStats " + stat);
		Assert.Equal(left, G.money);
		Assert.Equal(after, Int(key));
		Assert.Equal(text, Text(label));
	}

	[Theory]
	[InlineData(0, 0, 5000, 1, "Price: 0", "SELECTED", 5000, 0, 0)]
	[InlineData(0, 0, 5000, 2, "Price: 3000", "BUY", 2000, 1, 1)]
	[InlineData(0, 0, 2999, 2, "Price: 3000", "BUY", 2999, 0, 0)]
	[InlineData(1, 1, 0, 1, "Price: 0", "SELECT", 0, 1, 0)]
	[InlineData(-1, 0, 5000, 2, "YOU MUST BUY THE PREVIOUS TRUCK", "BUY", 5000, -1, 0)]
	public void ShopLabelsAndOrder(int bought, int id, int money, int right, string price, string button, int left, int boughtAfter, int idAfter)
	{
		// With bought -1, the next truck is refused until the previous one is owned. Two arrow
		// clicks reach the 3000 truck, and buying it leaves 5000 - 3000 = 2000.
		Play(0, 0, "boughtTruck", bought, "idTruck", id, "money", money);
		for (int i = 0; i < right; i++)
		{
			Run("click Shop arrowControl true");
		}
		Assert.Equal(new[] { price, button }, Texts("Shop/Price", "BuyButton/Label"));
		Run(Gc + "buyCar");
		Assert.Equal(new[] { left, boughtAfter, idAfter }, new[] { G.money, G.boughtTruck, G.idTruck });
	}

	[Theory]
	[InlineData(true, 5000, 4000, true, false)]
	[InlineData(false, 2500, 1000, false, true)]
	[InlineData(true, 999, 999, false, false)]
	[InlineData(false, 1499, 499, true, false)]
	public void RefuelRepairPricesOneAtATime(bool fuel, int money, int left, bool refuels, bool repairs)
	{
		Play(0, 0, "money", money, "FUEL", 30f, "HEALTH", 40f);
		// A refuel costs 1000 and a repair 1500. While one is running, later requests are ignored.
		// A refused request starts nothing, so with 1499 the repair fails and the next reSpawn
		// true refuels, leaving 499.
		Run("enter Loader Fuel", "enter Loader Repair", Gc + "reSpawn " + fuel, Gc + "reSpawn true", Gc + "reSpawn false");
		Assert.Equal(left, G.money);
		Assert.Equal((refuels, repairs), (Tm().isRefuels, Tm().isRepair));
	}

	[Theory]
	[InlineData(61, 10.1, -500)]
	[InlineData(61, 9.9, 0)]
	[InlineData(60.9, 15, 0)]
	[InlineData(120, 20.2, -1000)]
	public void SpeedingFine(float kmh, float seconds, int money)
	{
		Play();
		// 61 and 120 km/h are fined, but 60.9 is not. Each full 10 seconds costs 500, so 20.2
		// seconds gives 1000 and 9.9 seconds gives nothing.
		Run("enter Loader Garage", "speed Loader " + kmh, "wait " + seconds);
		Assert.Equal(money, G.money);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 0)]
	public void LoadingPlaceWrap(int from, int to)
	{
		// The loading place advances by one and wraps after 2, and only the current place stays
		// active.
		Play(0, 0, "LoadingPlace", from);
		Run(Gc + "SetTruck", "wait 2");
		Assert.Equal(to, Int("LoadingPlace"));
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == to), G.loadPlaces.Select(p => p.activeSelf));
	}

	[Theory]
	[InlineData(1, 100, 0, true)]
	[InlineData(1, 99, 99, false)]
	[InlineData(2, 500, 0, true)]
	[InlineData(2, 499, 499, false)]
	public void LocationPrices(int place, int money, int left, bool bought)
	{
		Open("money", money);
		// The places cost 100 and 500. "[ad]" appears in the output only when a purchase goes
		// through, and the new money is written to disk.
		string o = Run("click Menu START", "click Places BuyPlace " + place);
		Assert.Equal(left.ToString(), Text("Money"));
		Assert.Equal(bought, On("Place" + place));
		Assert.Equal(!bought, On("BuyPlace" + place));
		Assert.Equal(bought, o.Contains("[ad]"));
		Assert.Contains("money\tint\t" + left, Disk);
	}
}
