/*
 * Shows the details of a chosen level and prepares it to start. SetLevelData copies the chosen
 * scroll item's text, preview, prefab and settings into this panel and into levelConfig. It also
 * unlocks difficulty buttons up to the level's reached difficulty and restores the difficulty
 * saved in PlayerPrefs. Each SetDifficulty method calls SetButton to reset every unlocked button
 * to unselected and every label to white, passes the choice to guiController, and then marks one
 * button and label red. StartGame hands the stored prefab and config to guiController.
 * SetLevelData must run first, because it sets difficultyReached, which SetButton reads.
 */
using UnityEngine;

public class LevelMenuSettings_CS : MonoBehaviour {

	public GuiController_CS guiController;

	public UILabel titleLabel;
	public UI2DSprite previewSprite;
	public UI2DSprite teamSprite;
	public UILabel objectiveLabel;

	public GameObject levelPrefab;

	public LevelConfig_CS levelConfig;

	/// <summary>
	/// Assigned only in SetLevelData, when the saved difficulty is within reach; the SetDifficulty
	/// methods do not change it.
	/// </summary>
	public int difficultSelected;
	/// <summary>
	/// Highest unlocked difficulty index, taken from the level item; SetButton reads it to decide
	/// how many buttons to enable.
	/// </summary>
	private int difficultyReached;
	/// <summary>
	/// Indexed 0 to 3 for easy, normal, hard and insane; both arrays need at least four entries
	/// because index 3 is used directly.
	/// </summary>
	public UIButton[] difficultButtons;
	public UILabel[] difficultLabels;

	Color32 grigioScuro = new Color32(104,104,104,255);
	Color32 azzurroScuro = new Color32(0,117,177,255);
	Color32 violaScuro = new Color32(129,59,199,255);
	Color32 gialloScuro = new Color32(169,109,0,255);
	Color32 verdeScuro = new Color32(0,111,0,255);
	Color32 rossoScuro = new Color32(154,0,42,255);

	Color selectedColor = new Color(1f,1f,1f,1f);
	Color notSelectedColor = new Color(1f,1f,1f,1f);
	Color disabledColor = new Color (0f,0f,1f,0.4f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetLevelData(LevelsScrollItem_CS levelItem) {
	
		titleLabel.text = levelItem.title;
		objectiveLabel.text = levelItem.objectiveDescription;
		previewSprite.sprite2D = levelItem.previewSprite.sprite2D;
		
		levelPrefab = levelItem.levelPrefab;
		
		levelConfig.objectiveType = levelItem.objectiveType;
		levelConfig.targetTeam = levelItem.targetTeam;
		levelConfig.team = levelItem.team;
		levelConfig.time = levelItem.time;
		levelConfig.lightYear = levelItem.lightyear;
		levelConfig.levelNum = levelItem.level;
		levelConfig.winMessage = levelItem.winMessage;

		// Buttons 1 to 3 are disabled before being re-enabled, so a level shown earlier with a
		// higher reach leaves none of them on. Example: reached 2 enables buttons 1 and 2; 3 or
		// more enables all four.
		difficultyReached = levelItem.GetDifficulty ();
		difficultButtons[0].isEnabled = true;
		difficultButtons[0].defaultColor = selectedColor;
		difficultLabels[0].color = Color.red;
		difficultButtons[1].isEnabled = false;
		difficultButtons[2].isEnabled = false;
		difficultButtons[3].isEnabled = false;

		if (difficultyReached == 1) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
		} else if (difficultyReached == 2) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
			difficultButtons[2].isEnabled = true;
			difficultButtons[2].defaultColor = notSelectedColor;
		} else if (difficultyReached >= 3) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
			difficultButtons[2].isEnabled = true;
			difficultButtons[2].defaultColor = notSelectedColor;
			difficultButtons[3].isEnabled = true;
			difficultButtons[3].defaultColor = notSelectedColor;
		}

		// An unknown team string falls back to grigioScuro, the same tint as Team_0.
		switch (levelItem.team) {
			case "Team_0":
				teamSprite.color = grigioScuro;
			break;

			case "Team_1":
				teamSprite.color = azzurroScuro;
			break;

			case "Team_2":
				teamSprite.color = violaScuro;
			break;

			case "Team_3":
				teamSprite.color = gialloScuro;
			break;

			case "Team_4":
				teamSprite.color = verdeScuro;
			break;

			case "Team_5":
				teamSprite.color = rossoScuro;
			break;

			default:
				teamSprite.color = grigioScuro;
			break;
		}
	
		// GetInt returns 0 when the key is missing, which selects easy. A saved value above the
		// reach also falls back to easy; for example, saved 3 with reached 1 gives easy. A
		// negative saved value passes the test and reaches the final else, which also gives easy.
		int difficultLoaded = PlayerPrefs.GetInt ("difficulty");
		if (difficultLoaded <= difficultyReached) {
			difficultSelected = difficultLoaded;
			
			if (difficultLoaded == 0) {
				SetDifficultyEasy();
			} else if (difficultLoaded == 1) {
				SetDifficultyNormal();
			} else if (difficultLoaded == 2) {
				SetDifficultyHard();
			} else if (difficultLoaded == 3) {
				SetDifficultyInsane();
			} else {
				SetDifficultyEasy();
			}
		} else {
			SetDifficultyEasy();
		}
	}
	
	/// <summary>
	/// Resets every unlocked button to notSelectedColor and, through the loop below, every label to
	/// white, leaving no selection marked.
	/// </summary>
	private void SetButton () {
		difficultButtons[0].isEnabled = true;
		difficultButtons[0].defaultColor = notSelectedColor;

		if (difficultyReached == 1) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
		} else if (difficultyReached == 2) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
			difficultButtons[2].isEnabled = true;
			difficultButtons[2].defaultColor = notSelectedColor;
		} else if (difficultyReached >= 3) {
			difficultButtons[1].isEnabled = true;
			difficultButtons[1].defaultColor = notSelectedColor;
			difficultButtons[2].isEnabled = true;
			difficultButtons[2].defaultColor = notSelectedColor;
			difficultButtons[3].isEnabled = true;
			difficultButtons[3].defaultColor = notSelectedColor;
		}

		for (int i=0; i < difficultLabels.Length; i++) {
			difficultLabels[i].color = Color.white;
		}
	}

	/// <summary>
	/// SetButton runs first so its reset does not overwrite the red mark applied afterwards.
	/// </summary>
	public void SetDifficultyEasy () {
		SetButton ();
		guiController.SetDifficultyEasy ();
		difficultButtons[0].defaultColor = selectedColor;
		difficultLabels[0].color = Color.red;
	}

	public void SetDifficultyNormal () {
		SetButton ();
		guiController.SetDifficultyNormal ();
		difficultButtons[1].defaultColor = selectedColor;
		difficultLabels[1].color = Color.red;
	}

	public void SetDifficultyHard () {
		SetButton ();
		guiController.SetDifficultyHard ();
		difficultButtons[2].defaultColor = selectedColor;
		difficultLabels[2].color = Color.red;
	}

	public void SetDifficultyInsane () {
		SetButton ();
		guiController.SetDifficultyInsane ();
		difficultButtons[3].defaultColor = selectedColor;
		difficultLabels[3].color = Color.red;
	}

	/// <summary>
	/// Uses the levelPrefab and levelConfig from the most recent SetLevelData call.
	/// </summary>
	public void StartGame () {
		guiController.StartWithLevel (levelPrefab, levelConfig);
	}
}
