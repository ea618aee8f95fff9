/*
 * Shows one truckShop entry at a time: arrowControl steps the index i, and setItemId fills the
 * name, stats, image and the buy/select button. The button reads SELECT for free trucks and BUY
 * otherwise, or SELECTED and disabled for currentTruck.
 */
using UnityEngine;
using UnityEngine.UI;

public class truckShopManager : MonoBehaviour {

	public Text truckName;
	public Text Price;
	public Text maxSpeed;
	public Text Health;
	public Text accel;
	public Image truckImage;

	public Text buyChangeBtn;

	[System.Serializable]
	public struct truckId{
		public string truckName;
		public int Price;
		public int maxSpeed;
		public int Health;
		public int accel;
		public Sprite truckImage;
	}

	/// <summary>
	/// Index of the shown entry; arrowControl keeps it at 0 or 1.
	/// </summary>
	public int i;

	public truckId[] truckShop = new truckId[5];

	public int currentTruck;

	// Use this for initialization
	void Start () {
		// Replaces any assigned truckImage with this object's own Image, so the component must sit
		// on an Image.
		truckImage = GetComponent<Image> ();
		setItemId ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void setItemId(){
		
		

			
			truckName.text = truckShop [i].truckName + ":";
			// Button state is only updated for entries other than 2; entry 2 keeps the previous
			// button text and state.
			if (i != 2) {
				Price.text = "Price: " + truckShop [i].Price.ToString ();
				if(truckShop [i].Price == 0){
					buyChangeBtn.text = "SELECT";
				} else {
					buyChangeBtn.text = "BUY";
					buyChangeBtn.GetComponentInParent<Button> ().interactable = true;
				}
				if (i == currentTruck) {
					buyChangeBtn.text = "SELECTED";
					buyChangeBtn.GetComponentInParent<Button> ().interactable = false;
				} else {
					buyChangeBtn.GetComponentInParent<Button> ().interactable = true;
				}
			}
			if(i == 5 && PlayerPrefs.GetInt("isTrailer") == 1){
					buyChangeBtn.text = "SELECTED";
					buyChangeBtn.GetComponentInParent<Button> ().interactable = false;
				}
			maxSpeed.text = "Max Speed: " + truckShop [i].maxSpeed.ToString ();
			// The Health stat is shown under the Reward label.
			Health.text = "Reward: " + truckShop [i].Health.ToString ();
			accel.text = "Acceleration: " + truckShop [i].accel.ToString ();
			Price.text = "Price: " + truckShop [i].Price.ToString ();
			truckImage.sprite = truckShop [i].truckImage;

	}

	public void arrowControl(bool right){
		if (right)
			i++;
		else
			i--;

		// Wraps over two entries: stepping right from 1 gives 2, reset to 0; stepping left from 0
		// gives -1, set to 1.
		if(i > 1){
			i = 0;
		}
		if (i < 0) {
			i = 1;
		}
		Price.text = "Price: " + truckShop [i].Price.ToString ();
		setItemId ();
		if(truckShop [i].Price == 0){
			buyChangeBtn.text = "SELECT";
		} else {
			buyChangeBtn.text = "BUY";
			buyChangeBtn.GetComponentInParent<Button> ().interactable = true;
		}
		if (i == currentTruck) {
			buyChangeBtn.text = "SELECTED";
			buyChangeBtn.GetComponentInParent<Button> ().interactable = false;
		} else {
			buyChangeBtn.GetComponentInParent<Button> ().interactable = true;
		}
		if(i == 5 && PlayerPrefs.GetInt("isTrailer") == 1){
			buyChangeBtn.text = "SELECTED";
			buyChangeBtn.GetComponentInParent<Button> ().interactable = false;
		}
	}
}
