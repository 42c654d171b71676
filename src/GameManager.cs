using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept singleton holding what the player made: the saved Jasmine, the party slot indices (-1 is
/// empty) and the designed fans.
/// </summary>
public class GameManager : MonoBehaviour
{
	public class DIYFan
	{
		public string sectorStyle;
		public string sectorColor;
		public string keelStyle;
		public string keelColor;
		public string pendant;
	}

	private static GameManager m_instance;

	public static GameManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("GameManager");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<GameManager>();
			}
			return m_instance;
		}
	}

	public GameObject savedJasmine;

	// Table and sofa start at 1, shown by default; every other slot starts empty.
	public int decoraIdx = -1;
	public int smallrugsIdx = -1;
	public int stationIdx = -1;
	public int tableIdx = 1;
	public int boardIdx = -1;
	public int cakesIdx = -1;
	public int lightingIdx = -1;
	public int sofaIdx = 1;
	public int carpetIdx = -1;

	// Newest first.
	public List<DIYFan> diyFans = new List<DIYFan>();

	public void ResetParty()
	{
		decoraIdx = smallrugsIdx = stationIdx = boardIdx = cakesIdx = lightingIdx = carpetIdx = -1;
		tableIdx = sofaIdx = 1;
	}
}
