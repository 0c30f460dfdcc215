using UnityEngine;

/// <summary>
/// One level in the level list, with everything its level panel and its match need.
/// </summary>
public class LevelsScrollItem_CS : MonoBehaviour {

	public int level;
	public string title;
	public string objectiveDescription;
	public UI2DSprite previewSprite;
	public GameObject levelPrefab;
	public string objectiveType;
	public string targetTeam;
	public string team;
	public int time;
	public float lightyear;
	public string winMessage;

	/// <summary>
	/// The highest difficulty won on this level plus one, as Won saves it; 0 when never won.
	/// </summary>
	public int GetDifficulty () {
		return PlayerPrefs.GetInt("difficultyReachedLevel_" + level);
	}
}
