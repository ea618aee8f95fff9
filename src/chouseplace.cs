/*
 * Drives a menu of three places, each with three difficulties, with all state kept in PlayerPrefs.
 * Start counts entries to call GBNHZshow every fourth time, loads money, shows stars and unlocked
 * places. Plasepicking must run before DifficultyChoose, as it sets place and fills the difficulty
 * panel; DifficultyChoose then stores the needed loads and loads scene 2. BuyPlace spends money to
 * unlock places 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;


public class chouseplace : MonoBehaviour {

	/// <summary>
	/// Indexed by place 0 to 2; each entry needs Star1, Star2 and Star3 children for readStars.
	/// </summary>
	public GameObject[] difficultyButtons;
	public GameObject difficultyPanel;
	public GameObject[] buyButtons;
	int place;
	int loadsNeed;
	public Text moneyIcon;
	int money;
	public GameObject loadingPanel;
	public Image easyProgress;
	public Image mediumProgress;
	public Image hardProgress;
	/// <summary>
	/// Stars earned per place, read from keys stars0 to stars2; also decides which difficulties
	/// Plasepicking enables.
	/// </summary>
	int[] stars = new int[3];
	int secondPrice = 100;
	int thirdPrice = 500;
	int calls = 1;

	void Start(){
		readStars ();
		calls = PlayerPrefs.GetInt ("calls", 1);
		// The stored counter cycles 1, 2, 3, 4; reading 4 calls ShowNow and resets it to 1, so it
		// fires on every fourth Start.
		if (calls == 4) {
			GBNHZshow.instance.ShowNow ();
			calls = 1;
		} else {
			calls++;
		}
		PlayerPrefs.SetInt ("calls", calls);
		Debug.Log (PlayerPrefs.GetInt ("FirstLuch", 0));
		// FirstLuch marks that money was initialised; on the first run money starts at 0 and is
		// saved at once.
		if (PlayerPrefs.GetInt ("FirstLuch", 0) == 0) {
			money = 0;
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("FirstLuch", 1);
			PlayerPrefs.Save ();
		} else {
			money = PlayerPrefs.GetInt ("money");
		}
		moneyIcon.text = money.ToString ();
		// A locked place hides its select button and shows a buy button instead; buyButtons[0]
		// belongs to place 1, buyButtons[1] to place 2.
		if(PlayerPrefs.GetInt("isSecond", 0) == 1){
			difficultyButtons [1].SetActive (true);
			buyButtons [0].SetActive (false);
		}else{
			difficultyButtons [1].SetActive (false);
			buyButtons [0].SetActive (true);
		}
		if(PlayerPrefs.GetInt("isThird", 0) == 1){
			difficultyButtons [2].SetActive (true);
			buyButtons [1].SetActive (false);
		}else{
			difficultyButtons [2].SetActive (false);
			buyButtons [1].SetActive (true);
		}
	}

	void readStars(){
		for (int i = 0; i < 3; i++) {
			stars [i] = PlayerPrefs.GetInt ("stars" + i.ToString (), 0);
			// Only the child matching the exact star count is activated; 0 or values above 3
			// activate none.
			switch (stars [i]) {
			case 1:
				difficultyButtons [i].transform.FindChild ("Star1").gameObject.SetActive (true);
				break;
			case 2:
				difficultyButtons [i].transform.FindChild ("Star2").gameObject.SetActive (true);
				break;
			case 3:
				difficultyButtons [i].transform.FindChild ("Star3").gameObject.SetActive (true);
				break;
			}
		}
	}

	void Update(){
		if (Input.GetKeyDown(KeyCode.Z)) {
			// Pressing Z deletes every PlayerPrefs key, including money, stars and unlocks; fields
			// already in memory keep their values.
			PlayerPrefs.DeleteAll ();
		}
	}

	public void DifficultyChoose(int difficulty){
		loadingPanel.SetActive (true);
		PlayerPrefs.SetInt ("difficulty", difficulty);
		// Default loads grow with place and difficulty (place 0: 2/3/4, place 1: 4/6/8, place 2:
		// 6/9/12) and a stored per-pair key overrides them; e.g. place 1, difficulty 2 reads
		// loadsNeed12, default 8. Values outside 0 to 2 leave loadsNeed unchanged.
		switch (place) {
		
		case 0:
			switch (difficulty) {
			
			case 0:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),2);
				break;

			case 1:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),3);
				break;

			case 2:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),4);
				break;
			}
			break;

		case 1:
			switch (difficulty) {
			
			case 0:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),4);
				break;

			case 1:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),6);
				break;

			case 2:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),8);
				break;
			}
			break;

		case 2:
			switch (difficulty) {
			
			case 0:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),6);
				break;

			case 1:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),9);
				break;

			case 2:
				loadsNeed = PlayerPrefs.GetInt("loadsNeed" + place.ToString() + difficulty.ToString(),12);
				break;
			}
			break;
		}
		
		PlayerPrefs.SetInt ("loadsNeed", loadsNeed);
		Debug.Log(loadsNeed);
		PlayerPrefs.Save ();
		Application.LoadLevel (2);
	}

	public void BuyPlace(int number){
		// number 1 unlocks place 1 for 100 and number 2 unlocks place 2 for 500; with too little
		// money nothing changes, but the label is still refreshed and prefs saved.
		switch (number) {
		case 1:
			if (money >= secondPrice) {
				GBNHZshow.instance.ShowNow ();
				difficultyButtons [1].SetActive (true);
				buyButtons [0].SetActive (false);
				PlayerPrefs.SetInt ("isSecond", 1);
				money -= secondPrice;
				PlayerPrefs.SetInt ("money", money);
			}
			break;
		case 2:
			if (money >= thirdPrice) {
				GBNHZshow.instance.ShowNow ();
				difficultyButtons [2].SetActive (true);
				buyButtons [1].SetActive (false);
				PlayerPrefs.SetInt ("isThird", 1);
				money -= thirdPrice;
				PlayerPrefs.SetInt ("money", money);
			}
			break;
		}
		moneyIcon.text = money.ToString ();
		PlayerPrefs.Save ();
	}

	public void Plasepicking(int Place){
		place = Place;
		difficultyPanel.SetActive (true);
		PlayerPrefs.SetInt("Place", Place);
		Debug.Log ("Progress" + Place.ToString () + "0");
		// Keys are Progress plus place plus difficulty index, e.g. Progress10 for place 1, easy; a
		// missing key shows an empty bar.
		easyProgress.fillAmount = PlayerPrefs.GetFloat ("Progress" + Place.ToString () + "0", 0);
		mediumProgress.fillAmount = PlayerPrefs.GetFloat ("Progress" + Place.ToString () + "1", 0);
		hardProgress.fillAmount = PlayerPrefs.GetFloat ("Progress" + Place.ToString () + "2", 0);
		// Each star unlocks the next difficulty: 0 stars enable Easy only, 1 adds Medium, 2 adds
		// Hard; difficulties below the star count show a filled star, the rest an empty one.
		switch (stars [Place]) {
		case 0:
			SetDifficultyButton ("Easy", true, true, false);
			SetDifficultyButton ("Medium", false, true, false);
			SetDifficultyButton ("Hard", false, true, false);
			break;
		case 1:
			SetDifficultyButton ("Easy", true, false, true);
			SetDifficultyButton ("Medium", true, true, false);
			SetDifficultyButton ("Hard", false, true, false);
			break;
		case 2:
			SetDifficultyButton ("Easy", true, false, true);
			SetDifficultyButton ("Medium", true, false, true);
			SetDifficultyButton ("Hard", true, true, false);
			break;
		case 3:
			SetDifficultyButton ("Easy", true, false, true);
			SetDifficultyButton ("Medium", true, false, true);
			SetDifficultyButton ("Hard", true, false, true);
			break;
		}
		PlayerPrefs.Save ();
	}

	void SetDifficultyButton(string buttonName, bool interactable, bool emptyStar, bool filledStar){
		Transform button = difficultyPanel.transform.Find (buttonName);
		button.gameObject.GetComponent<Button> ().interactable = interactable;
		button.gameObject.transform.Find ("Star").gameObject.SetActive (emptyStar);
		button.gameObject.transform.Find ("StarFiled").gameObject.SetActive (filledStar);
	}
}
