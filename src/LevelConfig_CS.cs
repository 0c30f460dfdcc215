using UnityEngine;

/// <summary>
/// The rules of the level being played, copied from the chosen level item.
/// </summary>
public class LevelConfig_CS : MonoBehaviour {

	/// <summary>
	/// "DESTROY", "SURVIVE", "CONQUER" or "ROUTE".
	/// </summary>
	public string objectiveType;
	public string targetTeam;
	public string team;
	/// <summary>
	/// In minutes; 0 means no time limit.
	/// </summary>
	public int time;
	public float lightYear;
	public int levelNum;
	public string winMessage;
}
