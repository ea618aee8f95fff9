/*
 * Menu buttons: Easy, Medium and Hard store difficulty 1, 2 or 3 and load scene 1; START loads
 * scene 1 without changing the stored difficulty.
 */
using UnityEngine;

public class startGame : MonoBehaviour {
	
	// Use this for initialization

	public GameObject map;
	public GameObject DifficultyPanel;


	void Awake()
	{
	}

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Easy()
	{
		PlayerPrefs.SetInt ("difficulty", 1);
		Application.LoadLevel (1);
	}

	public void Medium()
	{
		PlayerPrefs.SetInt ("difficulty", 2);
		Application.LoadLevel (1);
	}

	public void Hard()
	{
		PlayerPrefs.SetInt ("difficulty", 3);
		Application.LoadLevel (1);
	}

	public void START()
	{
		Application.LoadLevel (1);
	}
}
