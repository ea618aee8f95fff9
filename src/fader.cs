using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Flashes this Image red on damageShow, then each frame lerps it toward transparent red while
/// fadeTime counts down from 1 to zero.
/// </summary>
public class fader : MonoBehaviour {

	public bool damage;
	float fadeTime;
	Image thisImage;
	void Start () 
	{
		thisImage = GetComponent<Image> ();
	}

	void Update () 
	{
		if (damage) 
		{
			fadeTime -= Time.deltaTime;
			if (fadeTime <= 0) 
			{
				damage = false;
			}
			thisImage.color = Color.Lerp (thisImage.color, new Color (1, 0, 0, 0), 1 - fadeTime);
		}

	}

	public void damageShow()
	{
		thisImage.color = Color.red;
		fadeTime = 1;
		damage = true;
	}



}
