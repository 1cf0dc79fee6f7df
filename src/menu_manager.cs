/*
 * Drives the main menu and level-select screen. Start picks which panel to show, copies saved
 * progress from PlayerPrefs into playerInfo, and marks the buttons of levels that cannot be
 * reached yet. LoadLevel checks a requested level against that progress, saves it as the current
 * level and loads one of two scenes. The "levels" pref works as a one-shot request to open the
 * level panel directly.
 */
using UnityEngine;
using System;
using TexturePacker_JsonArray;
using UnityEngine.UI;

public class menu_manager : MonoBehaviour {
	public bool ON;
	public GameObject MainMenu;
	public GameObject LevelMenu;
	public Sprite blocked;
	public Sprite[] star;
	public GameObject[] lvlButton;
	public GameObject[] lvlButtonback;
	public GameObject textLoading;

	[Serializable]
	public struct PlayerData 
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;
		public int Score;
	}
	/// <summary>
	/// LevelMax is never read from PlayerPrefs, so it keeps its Inspector value and caps which
	/// levels can open.
	/// </summary>
	public PlayerData playerInfo;
	
	// Use this for initialization
	void Start () 
	{
		HidePanel(LevelMenu);
		if (PlayerPrefs.HasKey("levels"))
		{
			if (PlayerPrefs.GetInt("levels")==1)
			{
				ShowPanel(LevelMenu);
				HidePanel(MainMenu);
				// Resetting the flag makes the next start show the main menu again.
				PlayerPrefs.SetInt("levels",0);
			}
		}
		LoadPlayerData ();
		UpdateStars (lvlButton.Length);
	}
	
	private void ShowHideTrans(GameObject trans)
	{	
		trans.SetActive(ON);		
	}
	private void LoadPlayerData()
	{
		if (PlayerPrefs.HasKey("LevelCurrent"))
		{
			playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");							
		}
		if (PlayerPrefs.HasKey("LevelEnded"))
		{
			playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");							
		}
		if (PlayerPrefs.HasKey("Score"))
		{
			playerInfo.Score = PlayerPrefs.GetInt("Score");							
		}
	}
	private void SavePlayerData()
	{
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score", playerInfo.Score);
		PlayerPrefs.Save();
	}
	public void ShowPanel(GameObject panelRect)
	{
		panelRect.SetActive(true);
	}
	public void HidePanel(GameObject panelRect)
	{
		panelRect.SetActive(false);
	}
	public void LoadLevel(int levelID)
	{
		// Level 15 skips the progress check and loads "level1".
		if (levelID==15)
		{
			playerInfo.LevelCurrent = levelID;
			textLoading.GetComponent<Text>().enabled = true;
			SavePlayerData();
			Application.LoadLevel("level1");
		}
		else if (levelID<=playerInfo.LevelEnded+1&&levelID<=playerInfo.LevelMax)
		{
			playerInfo.LevelCurrent = levelID;
			SavePlayerData();
			textLoading.GetComponent<Text>().enabled = true;
			Debug.Log("Level "+levelID+" loaded");
			// Odd IDs load "level1" and even IDs load "level2", so level 4 loads "level2".
			if (levelID%2==1)
				Application.LoadLevel("level1");
			else
				Application.LoadLevel("level2");
		}
	}
	void UpdateStars(int n)
	{
		for (int q = 0; q<n; q++)
		{
			// With LevelEnded 2 and LevelMax 10, indexes 0 to 2 stay open and indexes 3 and up get
			// the hidden label and the locked backing.
			if (q>playerInfo.LevelEnded||playerInfo.LevelMax<=q)
			{
				lvlButton[q].transform.FindChild("Text").GetComponent<Text>().enabled = false;
				lvlButtonback[q].SetActive(true);
				continue;
			}
		}
	}
}
