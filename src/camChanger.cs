/*
 * Cycles a car camera through three preset height, offset and distance views, wrapping back to the
 * first after the third.
 */
using UnityEngine;
public class camChanger : MonoBehaviour
{
	public int idCam;

	/// <summary>
	/// From the default idCam of 0, two calls move it to 1 and then 2, so play starts on the third
	/// view.
	/// </summary>
	private void Start()
	{
		CamChange();
		CamChange();
	}
	public void CamChange()
	{
		idCam++;
		if (idCam > 2)
		{
			idCam = 0;
		}
		if (idCam == 0)
		{
			GetComponent<RCCCarCamera>().height = 12;
			GetComponent<RCCCarCamera>().heightOffset = 6;
			GetComponent<RCCCarCamera>().distance = 20;
		}
		else if (idCam == 1)
		{
			GetComponent<RCCCarCamera>().height = 32;
			GetComponent<RCCCarCamera>().heightOffset = 6;
			GetComponent<RCCCarCamera>().distance = 9;
		}
		else if (idCam == 2)
		{
			GetComponent<RCCCarCamera>().height = 8;
			GetComponent<RCCCarCamera>().heightOffset = 5.6f;
			GetComponent<RCCCarCamera>().distance = 10.7f;
		}
	}
}
