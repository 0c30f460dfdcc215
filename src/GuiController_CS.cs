/*
 * Runs the game's menus and in-match HUD. SetPanel shows one panel at a time, and Start and
 * SetStart restore saved choices from PlayerPrefs before starting a repeating UpdateGui poll every
 * 0.25 s. A match begins through StartWithTeam or StartWithLevel, after which UpdateGui reads the
 * TeamData_CS given to SetTeamData to refresh labels, run a no-planets countdown and call
 * CheckTarget for win or loss. Won and Death each guard with a flag and open the end panel after a
 * delay, freezing time. Interstitial and rewarded-video ads are scheduled here and answered
 * through callbacks from Ads_CS and VideoAds_CS, with the time scale saved in prevTimeScale while
 * an ad covers the game.
 */
using UnityEngine;

public class GuiController_CS : MonoBehaviour {
	/// <summary>
	/// Seconds the no-planets countdown starts from; UpdateDeathTimer lowers it once per second, so
	/// the player has 60 s to regain a planet before the match is lost.
	/// </summary>
	private int deathTimerStart = 60;
	TeamData_CS playerTeamData;
	public GameController_CS gameController;
	public Transform attackButton;
	public Transform healthButton;
	public Transform speedButton;
	public UILabel attackValue;
	public UILabel healthValue;
	public UILabel speedValue;
	public Transform upgradesAvailableContainer;
	public UILabel upgradesAvailableValue;
	public UISlider energyBarSlider;
	/// <summary>
	/// Reciprocal of the team's energy maximum, set in SetTeamData; with a maximum of 200 it is
	/// 0.005, so an energy value of 100 puts the slider at 0.5.
	/// </summary>
	float energyBarScale;
	public UILabel winLabel;
	public UILabel resumeLabel;
	public UIPanel pausePanel;
	public UIPanel gamePanel;
	public UIPanel teamPanel;
	public UIPanel startPanel;
	public UIPanel androidBackPanel;
	public GameObject soundtrackToggle;
	public UIPanel deathPanel;
	public UIPanel wonPanel;
	public UIPanel videoPanel;
	public UIPanel videoPanelMoreTime;
	public UIPanel videoPanelRemoveAds;
	public UIPanel tutorialPanel;
	public UIPanel gameModePanel;
	public UIPanel levelsScrollPanel;
	public UIPanel levelPanel;
	public GameObject tutorial_1;
	public GameObject tutorial_2;
	public GameObject tutorial_3;
	public GameObject tutorial_4;
	/// <summary>
	/// True once a match has started; StartWithTeam, StartWithLevel and StartLevel do nothing more
	/// than reset time while it is set.
	/// </summary>
	bool isPlaying;
	/// <summary>
	/// True while a menu, video or end panel has stopped the match; UpdateGui skips all match logic
	/// while it is set.
	/// </summary>
	bool isPause;
	public UILabel difficultyEasyLabel;
	public UILabel difficultyNormalLabel;
	public UILabel difficultyHardLabel;
	public UILabel difficultyInsaneLabel;
	public UILabel difficultyBlindLabel;
	public UILabel galaxyDimSmall;
	public UILabel galaxyDimNormal;
	public UILabel galaxyDimBig;
	public UILabel galaxyDimHuge;
	/// <summary>
	/// Planet count the player must own to win a free match or a CONQUER level: 10, 18, 28 or 40
	/// from the galaxy-size setters, or the level's own planet count in StartWithLevel.
	/// </summary>
	int planetNum;
	public GameObject galaxyDimSmallButton;
	public GameObject galaxyDimNormalButton;
	public GameObject galaxyDimBigButton;
	public GameObject galaxyDimHugeButton;
	/// <summary>
	/// 0 to 4 (Easy to Blind), saved under "difficulty" and passed to the game controller when a
	/// match starts.
	/// </summary>
	int difficulty;
	/// <summary>
	/// 0 to 3 (Small to Huge), saved under "galaxyDim".
	/// </summary>
	int galaxyDim;
	public VideoAds_CS videoAds;
	public GameObject videoAddButton;
	public GameObject videoMoreTimeButton;
	public GoogleAnalytics googleA;
	public SoundsManager_CS soundsManager;
	public SpaceShipsPooling_CS spaceShipPooling;
	/// <summary>
	/// Guard flags so Won and Death each schedule their end panel only once per match.
	/// </summary>
	bool won;
	bool death;
	bool askInterst;
	/// <summary>
	/// Set two seconds after SetStart; Play and PlayLevels ignore taps until then.
	/// </summary>
	bool playReady;
	/// <summary>
	/// Last panel shown through SetPanel, except the quit prompt.
	/// </summary>
	UIPanel activePanel;
	/// <summary>
	/// Time scale saved before an interstitial, an app pause or the quit prompt changes it, and
	/// restored afterwards.
	/// </summary>
	float prevTimeScale;
	//Interstitials
	float interstitialsDelay = 1.0f;
	/// <summary>
	/// Time.time of the last interstitial shown; 0 means none recorded, so the next one is not held
	/// back by the interval.
	/// </summary>
	float lastInterstTime;
	/// <summary>
	/// Both intervals are in minutes and are multiplied by 60 before being compared with
	/// differences in Time.time, which are in seconds.
	/// </summary>
	float interstitialsMinTimeInterval = 3.0f; //3 Minutes
	float interstitialsPauseMinTimeInterval = 5.0f; //5 Minutes
	/// <summary>
	/// Result codes sent as the r parameter: "1" when an interstitial was clicked, "0" when it
	/// closed unclicked or was cancelled by a match starting.
	/// </summary>
	string interstitialsPostResultOk = "1";
	string interstitialsPostResultNo = "0";
	//App Open Stats
	float startTimer;
	//Death Timer
	bool deathTimerOn;
	/// <summary>
	/// Seconds left on the no-planets countdown; a completed more-time video adds 60.
	/// </summary>
	int deathTimer;
	public Bg_Anim_CS bgAnim;
	public UILabel deathTimerLabel;
	public GameObject deathTimerContainer;
	public GameObject deahtTimerAndVideoButtonContainer;
	//Game Timer
	public UILabel gameTimerLabel;
	/// <summary>
	/// Time.time at match start; elapsed time is Time.time minus this, used by the HUD clock, level
	/// time limits and end statistics.
	/// </summary>
	float gameTimerValue;
	//Stats
	public UILabel statTimeElapsed;
	public UILabel statLightyear;
	public UILabel statPlanetsConquered;
	public UILabel statShipsDestroyed;
	public UILabel endPanelTitle;
	//Interstitials
	bool interstitialsCountdownStart;
	bool interstitialsClosedByUser;
	/// <summary>
	/// Opened and Clicked decide which result OnInterstisialsClosed reports.
	/// </summary>
	bool interstitialsOpened;
	bool interstitialsClicked;
	/// <summary>
	/// Index of the visible tutorial page, 1 to 4.
	/// </summary>
	int tutorialN;
	/// <summary>
	/// Set when the pause menu shows an interstitial; OnInterstisialsClosed then posts no statistic
	/// and clears it.
	/// </summary>
	bool showInterstFromPause;
	//Levels
	public LevelMenuSettings_CS levelMenuSettings;
	/// <summary>
	/// Null for a free match; StartWithLevel sets it, and CheckTarget then follows the level's
	/// objective.
	/// </summary>
	LevelConfig_CS levelConfig;
	public UILabel inGameLightyearLabel;
	public UILabel inGameLightyearLabelTarget;
	public UILabel inGameTimeLabelTarget;
	/// <summary>
	/// timeMax is in minutes and lightyearMax in light-years, both copied from the level for the
	/// target labels; lightyearRouted grows in UpdateGui during play.
	/// </summary>
	int timeMax;
	float lightyearMax;
	float lightyearRouted;
	/// <summary>
	/// Local x position the clock and light-year labels move to when a target label is shown beside
	/// them.
	/// </summary>
	float valueWithTargetPos = 34f;
	//AdsOff
	UIPanel previousPanel;
	public GameObject adsBannerBg;
	/// <summary>
	/// Soundtrack-toggle state passed to the latest SetPanel call, reused by ResumePreviousPanel.
	/// </summary>
	bool audioTogglesPrevious;
	public GameObject noAdsButton_1;
	public GameObject noAdsButton_2;
	public bool removeAdsFlag;
	public GameObject targetTeam_1;
	public GameObject targetTeam_2;
	public GameObject targetTeam_3;
	public GameObject targetTeam_4;
	public GameObject targetTeam_5;
	Transform levelItemSelected;
	public UICenterOnChild uiCenterOnChild;
	/// <summary>
	/// Level-list entries collected each time the level list opens.
	/// </summary>
	LevelsScrollItem_CS[] levelItems;
	/// <summary>
	/// Runs once per scene load: restores ad and interstitial settings, defers SetStart by 0.2 s
	/// and sends an analytics ping after 60 s and then every 180 s.
	/// </summary>
	void Start () {
		lightyearRouted = 0.0f;
		lastInterstTime = PlayerPrefs.GetFloat("lastInterstTime");
		Invoke("SetStart",0.2f);
		InvokeRepeating("GoogleAnalyticsUpdate",60.0f,180.0f);
		interstitialsDelay = PlayerPrefs.GetFloat("rb_interstitialDelay");
		if(interstitialsDelay <= 0)
			interstitialsDelay = 1.0f;
		// "videoEndRemoveAds" is set to 1 by RemoveAdsByVideo and back to 0 when a match ends or
		// restarts, so a video hides ads only until then.
		int adsOff = PlayerPrefs.GetInt("videoEndRemoveAds");
		if(adsOff > 0){
			Ads_CS.Instance.HideAds();
			adsBannerBg.SetActive(false);
		} else {
			Ads_CS.Instance.DeHideAds();
		}
		// Outside a match the saved "toMenu" value picks the first panel: 1 (set by StartWithTeam)
		// reopens team selection and 2 (set by StartWithLevel) the level list, each with an
		// interstitial scheduled; anything else shows the start panel.
		if(isPlaying){
			SetPanel(gamePanel,false);
		}else{
			isPause = true;
			int toMenu = PlayerPrefs.GetInt("toMenu");
			if(toMenu == 1){
				SetPanel(teamPanel,true);
				StartInterst();
			}else if(toMenu == 2){
				SetPanel(levelsScrollPanel,true);
				StartInterst();
			}else{
				SetPanel(startPanel,true);
			}
		}
	}
	void GoogleAnalyticsUpdate(){
		googleA.LogScreen("Session Update");
	}
	/// <summary>
	/// Schedules an interstitial after interstitialsDelay seconds, at most once per 3 minutes
	/// (interstitialsMinTimeInterval * 60 = 180 s). lastInterstTime is read from PlayerPrefs, but
	/// Time.time starts again from zero on each launch. The stored value can therefore be larger
	/// than the current time, and Mathf.Abs makes that negative gap count as elapsed time.
	/// </summary>
	void StartInterst(){
		// Example: a saved time of 500 with Time.time at 20 gives a gap of 480 s, more than 180 s,
		// so an interstitial is scheduled.
		if(lastInterstTime > 0) {
			float time = Time.time - lastInterstTime;
			if(Mathf.Abs(time) > interstitialsMinTimeInterval * 60.0f){
				Invoke("ShowInterst",interstitialsDelay);
				interstitialsCountdownStart = true;
			}
		} else {
			Invoke("ShowInterst",interstitialsDelay);
			interstitialsCountdownStart = true;
		}
	}
	/// <summary>
	/// Hides every menu and match panel, sets the soundtrack toggle, then shows the requested
	/// panel. deathPanel and wonPanel are not in the hide list; only AskQuit turns them off.
	/// </summary>
	void SetPanel(UIPanel panel,bool soundTrackToggleActive){
		audioTogglesPrevious = soundTrackToggleActive;
		startPanel.gameObject.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		teamPanel.gameObject.SetActive(false);
		gamePanel.gameObject.SetActive(false);
		videoPanel.gameObject.SetActive(false);
		videoPanelMoreTime.gameObject.SetActive(false);
		videoPanelRemoveAds.gameObject.SetActive(false);
		androidBackPanel.gameObject.SetActive(false);
		tutorialPanel.gameObject.SetActive(false);
		gameModePanel.gameObject.SetActive(false);
		levelsScrollPanel.gameObject.SetActive(false);
		levelPanel.gameObject.SetActive(false);
		if(soundTrackToggleActive){
			soundtrackToggle.SetActive(true);
		}
		else
		{
			soundtrackToggle.SetActive(false);
		}
		panel.gameObject.SetActive(true);
		if(panel != androidBackPanel)
			activePanel = panel;

		// On the level list, finds the entry whose level matches the saved "levelItemSelected" and
		// centers the scroll view on it 0.1 s later; setting i to Length stops the loop at the
		// first match.
		if(panel == levelsScrollPanel){
			levelItems = uiCenterOnChild.GetComponentsInChildren<LevelsScrollItem_CS>();
			int lastSelected = PlayerPrefs.GetInt("levelItemSelected");
			Debug.Log("Items: " + levelItems.Length);
			Debug.Log("LastSelected: " + lastSelected);
			if(levelItems.Length >= 0 && lastSelected < levelItems.Length){
				Debug.Log("Call center");
				for(int i=0;i<levelItems.Length;i++){
					if(levelItems[i].level == lastSelected){
						levelItemSelected = levelItems[i].transform;
						i = levelItems.Length;
						Invoke("CenterLevelItem",0.1f);
					}
						
				}
			}
		}
	}
	/// <summary>
	/// Deferred target of SetPanel; does nothing when no entry matched.
	/// </summary>
	void CenterLevelItem(){
		if(levelItemSelected != null){
			uiCenterOnChild.CenterOn(levelItemSelected);
		}
	}
	/// <summary>
	/// Second stage of startup: clears end flags, starts UpdateGui every 0.25 s and reapplies the
	/// saved difficulty and galaxy size through their setters, which also set planetNum and the
	/// label colours. Unknown values fall back to Normal difficulty and Big galaxy. Play unlocks
	/// after 2 s, and this controller is registered with Ads_CS.
	/// </summary>
	void SetStart(){
		askInterst = false;
		Time.timeScale = 1;
		Debug.Log("SetStart");
		won = false;
		death = false;
		videoAddButton.SetActive(false);
		videoMoreTimeButton.SetActive(false);
		InvokeRepeating("UpdateGui",0.1f,0.25f);
		difficulty = PlayerPrefs.GetInt("difficulty");
		if(difficulty == 0){
			SetDifficultyEasy();
		}else if(difficulty == 1){
			SetDifficultyNormal();
		}else if(difficulty == 2){
			SetDifficultyHard();
		}else if(difficulty == 3){
			SetDifficultyInsane();
		}else if(difficulty == 4){
			SetDifficultyBlind();
		} else {
			SetDifficultyNormal();
		}
		galaxyDim = PlayerPrefs.GetInt("galaxyDim");
		if(galaxyDim == 0){
			SetGalaxySmall();
		}else if(galaxyDim == 1){
			SetGalaxyNormal ();
		}else if(galaxyDim == 2){
			SetGalaxyBig();
		}else if(galaxyDim == 3){
			SetGalaxyHuge();
		}else{
			SetGalaxyBig();
		}
		Invoke("SetPlayReady",2);
		Ads_CS.Instance.InitialSet(this);
	}
	/// <summary>
	/// Called by Ads_CS once an interstitial has loaded; ShowInterst and ShowInterstPause show one
	/// only while this flag is set.
	/// </summary>
	public void OnInterstisialsLoaded(){
		Debug.Log("Interst Loaded");
		Ads_CS.IsInterstisialsAdReady = true;
	}
	/// <summary>
	/// Freezes game time while the ad covers the screen and clears the ready flag, so another ad
	/// must load before the next showing.
	/// </summary>
	public void OnInterstisialsOpen(){
		Debug.Log("Interst Open");
		prevTimeScale = Time.timeScale;
		Time.timeScale = 0;
		Ads_CS.IsInterstisialsAdReady = false;
		interstitialsOpened = true;
		interstitialsCountdownStart = false;
		interstitialsClicked = false;
	}
	/// <summary>
	/// Restores time and requests the next interstitial. "0" is posted only for an ad that opened,
	/// was not clicked and did not come from the pause menu; a click was already posted by
	/// OnInterstitialsClicked, so here it only resets the flag.
	/// </summary>
	public void OnInterstisialsClosed(){
		Time.timeScale = prevTimeScale;
		Debug.Log("OnInterstClosed");
		Ads_CS.Instance.ReloadInterstitial();
		if(!showInterstFromPause){
			if(!interstitialsClicked && interstitialsOpened){
				Debug.Log("Interst Closed Not Clicked");
				InterstitialsStatsPost(interstitialsPostResultNo);
			}else{
				Debug.Log("Interst Closed Clicked");
				interstitialsClicked = false;
			}
		}
		showInterstFromPause = false;
		interstitialsClosedByUser = true;
		interstitialsCountdownStart = false;
	}

	/// <summary>
	/// Posts result "1" and restores the time scale saved when the ad opened.
	/// </summary>
	public void OnInterstitialsClicked(){
		Debug.Log("Interst OnInterstitialLeftApplication");
		Time.timeScale = prevTimeScale;
		Debug.Log("OnInterstClicked");
		interstitialsCountdownStart = false;
		interstitialsClicked = true;
		InterstitialsStatsPost(interstitialsPostResultOk);
	}

	/// <summary>
	/// Going to the background saves the scale and sets it to 1; on return, time is set to 0 only
	/// while the pause panel is showing, otherwise to 1.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
	    if (pauseStatus) {
			prevTimeScale = Time.timeScale;
			Time.timeScale = 1;
			Debug.Log("OnApplicationPause: Pause On");
		}else{
			Debug.Log("OnApplicationPause: Pause Off");
			if(isPause && pausePanel.gameObject.activeInHierarchy){
				Time.timeScale = 0;
			}else{
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Sends a GET request to the remote stats endpoint with the fixed command and OS values plus
	/// the URL-escaped app id, version and current interstitialsDelay, and the given result code.
	/// </summary>
	void InterstitialsStatsPost(string result){
		
		string url = string.Empty;
		string id = WWW.EscapeURL("YOUR_APP_ID");
		string version = WWW.EscapeURL("1.1");
		
		
		string intervalSeconds = WWW.EscapeURL(interstitialsDelay.ToString());
		
		url = "http://cloud.stats-host.example/product/generic/remote_stats.php?"
				+ "cmd=" + "interstitial"
				+ "&os=" 		+ "and"
				+ "&c="		+ id
				+ "&v=" 		+ version
				+ "&d="		+ intervalSeconds
				+ "&r="		+ result
				+ "";
		WWW request = new WWW(url);
		
	}
	void SetPlayReady(){
		playReady = true;
	}
	/// <summary>
	/// Unity reports the Android back button as KeyCode.Escape, so this key drives back navigation.
	/// </summary>
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			BackButtonTouched();
		}
	}
	
	/// <summary>
	/// Checks panels in a fixed order and acts on the first active one. The game panel pauses,
	/// pause resumes, and the team and level lists return to game mode. A level returns to the
	/// list, the start panel asks to quit and the quit prompt cancels. The tutorial hides all pages
	/// and returns to game mode, and any other panel goes through ResumePreviousPanel.
	/// </summary>
	void BackButtonTouched(){
		if(gamePanel.gameObject.activeInHierarchy){
			Pause();
		}else if(pausePanel.gameObject.activeInHierarchy){
			Resume();
		}else if(teamPanel.gameObject.activeInHierarchy){
			SetPanel(gameModePanel,true);
		}else if(gameModePanel.gameObject.activeInHierarchy){
			SetPanel(startPanel,true);
		}else if(levelsScrollPanel.gameObject.activeInHierarchy){
			SetPanel(gameModePanel,true);
		}else if(levelPanel.gameObject.activeInHierarchy){
			SetPanel(levelsScrollPanel,true);
		}else if(startPanel.gameObject.activeInHierarchy){
			AskQuit();
		}else if(androidBackPanel.gameObject.activeInHierarchy){
			CancelQuit();
		}else if(tutorialPanel.gameObject.activeInHierarchy){
			tutorial_1.SetActive(false);
			tutorial_2.SetActive(false);
			tutorial_3.SetActive(false);
			tutorial_4.SetActive(false);
			SetPanel(gameModePanel,true);
		}else{
			ResumePreviousPanel();
		}
	}
	/// <summary>
	/// Polled every 0.25 s from SetStart. Match logic runs only while playing and not paused; the
	/// ad-button block at the end runs on every poll.
	/// </summary>
	void UpdateGui(){
		if(isPlaying){
			if(!isPause){
				// With no planets the 60 s countdown starts once, and with no ships left as well
				// the match is lost at once; regaining any planet stops the countdown.
				if(playerTeamData.planets.Count <= 0){
					if(!deathTimerOn && !death){
						StartDeathTimer();
					}
					
					if(playerTeamData.spaceShips.Count <= 0){
						Death();
					}
				}else{
					if(deathTimerOn)
						StopDeathTimer();
				}
				
				CheckTarget();
				
				
				// The three upgrade buttons appear while upgrades are available; SetUpgradesOff
				// hides them again after one is bought.
				if(playerTeamData.upgradesAvailable > 0){
					upgradesAvailableValue.text = "" + playerTeamData.upgradesAvailable;
					attackButton.gameObject.SetActive(true);
					healthButton.gameObject.SetActive(true);
					speedButton.gameObject.SetActive(true);
				}
				// energyBarScale is 1 / max (set in SetTeamData), so this scales the team's energy
				// into the slider's 0..1 range.
				energyBarSlider.value = energyBarScale * playerTeamData.GetEnergyBarValue();
				
				// Example: 135.7 s elapsed gives minutes 2 and seconds 15, shown as "02:15".
				float t = Time.time - gameTimerValue;
				int minutes = Mathf.FloorToInt(t / 60f);
				int seconds = Mathf.FloorToInt(t - minutes * 60);
				gameTimerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
				
				if(timeMax > 0){
					inGameTimeLabelTarget.text = timeMax.ToString() + ":00";
				}
				
				// Each poll adds ships produced × 0.25 × speed / 1,000,000; 40 ships at speed
				// 50000 add 10 × 0.05 = 0.5 per poll, or 2 per second of play.
				lightyearRouted = lightyearRouted + (playerTeamData.TotShipsProduced() * 0.25f * (playerTeamData.speed / 1000000f));
				inGameLightyearLabel.text = lightyearRouted.ToString("F3");
				
				if(lightyearMax > 0){
					inGameLightyearLabelTarget.text = lightyearMax.ToString("F2");
				}
				
				
				
			}
		}
		
		// Video buttons follow the rewarded ad's readiness; the no-ads buttons are shown only when
		// a video is ready and banner ads are still active.
		if(videoAds.AdsIsReady()){
			videoAddButton.SetActive(true);
			videoMoreTimeButton.SetActive(true);
			if(Ads_CS.Instance.IsAdsActive()){
				noAdsButton_1.gameObject.SetActive(true);
				noAdsButton_2.gameObject.SetActive(true);
			}
		}else{
			videoAddButton.SetActive(false);
			videoMoreTimeButton.SetActive(false);
			noAdsButton_1.gameObject.SetActive(false);
			noAdsButton_2.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Decides win or loss on each poll. A free match is won once the player owns planetNum
	/// planets; a level follows its objectiveType. Level time limits are minutes compared with
	/// elapsed seconds, so a time of 5 trips after 300 s.
	/// </summary>
	void CheckTarget(){
		//Normal Match
		if(levelConfig == null){
			if(playerTeamData.planets.Count >= planetNum){
				Won();
			}
		}else{
			float t = Time.time - gameTimerValue;
			
			// Target names Team_1 to Team_5 map to teamDataList indices 0 to 4; any other name
			// leaves no target and the match is lost. The match is won once the target has neither
			// planets nor ships.
			if(levelConfig.objectiveType == "DESTROY"){
				if(levelConfig.time > 0){
					if((levelConfig.time * 60f) < t){
						Death();
					}
				}
				TeamData_CS targetTeamData = null;
				switch (levelConfig.targetTeam){
					case "Team_1":
						targetTeamData = gameController.teamDataList[0];
						break;
					case "Team_2":
						targetTeamData = gameController.teamDataList[1];
						break;
					case "Team_3":
						targetTeamData = gameController.teamDataList[2];
						break;
					case "Team_4":
						targetTeamData = gameController.teamDataList[3];
						break;
					case "Team_5":
						targetTeamData = gameController.teamDataList[4];
						break;
				}
				
				if(targetTeamData != null){
					if(targetTeamData.planets.Count <= 0 && targetTeamData.spaceShips.Count <= 0){
						Won();
					}
				}else{
					Death();
				}
				
			}else if(levelConfig.objectiveType == "SURVIVE"){
				if((levelConfig.time * 60f) < t){
					Won();
				}else if(playerTeamData.planets.Count >= planetNum){
					Won();
				}
				
			}else if(levelConfig.objectiveType == "CONQUER"){
				
				if(levelConfig.time > 0){
					if((levelConfig.time * 60f) < t){
						Death();
					}
				}
				
				if(playerTeamData.planets.Count >= planetNum){
					Won();
				}
				
				
			}else if(levelConfig.objectiveType == "ROUTE"){
				
				
				
				if(levelConfig.lightYear < lightyearRouted){
					Won();
				}else if(levelConfig.time > 0){
					if((levelConfig.time * 60f) < t){
						Death();
					}
				}else if(playerTeamData.planets.Count >= planetNum){
					Won();
				}
				
				
				
			}
		}
		
		
		
	}
	/// <summary>
	/// Pops the countdown in with an iTween scale from 0.7 over 0.35 s and ticks it every second,
	/// starting one second from now.
	/// </summary>
	void StartDeathTimer(){
		deathTimerOn = true;
		deathTimer = deathTimerStart;
		deathTimerLabel.text = "" + deathTimer;
		deahtTimerAndVideoButtonContainer.SetActive(true);
		iTween.ScaleFrom(deathTimerContainer, iTween.Hash("x", 0.7f, "y", 0.7f,"time",0.35f,"easeType", "easeInOutBack", "loopType", "none","delay",0f));
		InvokeRepeating("UpdateDeathTimer",1,1);
	}
	void StopDeathTimer(){
		deathTimerOn = false;
		deahtTimerAndVideoButtonContainer.SetActive(false);
		CancelInvoke("UpdateDeathTimer");
	}
	/// <summary>
	/// On reaching 0 this sets death itself and opens the end panel after 1 s, instead of the 3 s
	/// delay used by Death.
	/// </summary>
	void UpdateDeathTimer(){
		deathTimer--;
		deathTimerLabel.text = "" + deathTimer;
		iTween.ScaleFrom(deathTimerContainer, iTween.Hash("x", 0.7, "y", 0.7,"time",0.35f,"easeType", "easeInOutBack", "loopType", "none","delay",0f));
		if(deathTimer <= 0){
			CancelInvoke("UpdateDeathTimer");
			death = true;
			Invoke("StartDeathPanel",1);
		}
	}
	/// <summary>
	/// Called after a successful upgrade; refreshes the remaining count and hides the buttons until
	/// UpdateGui finds upgrades again.
	/// </summary>
	void SetUpgradesOff(){
		upgradesAvailableValue.text = "" + playerTeamData.upgradesAvailable;
		attackButton.gameObject.SetActive(false);
		healthButton.gameObject.SetActive(false);
		speedButton.gameObject.SetActive(false);
	}
	/// <summary>
	/// Receives the player's team, fills the stat labels, hides the upgrade buttons and computes
	/// energyBarScale from the team's energy maximum.
	/// </summary>
	public void SetTeamData(TeamData_CS playerTeamDataRec){
		playerTeamData = playerTeamDataRec;
		attackButton.gameObject.SetActive(false);
		healthButton.gameObject.SetActive(false);
		speedButton.gameObject.SetActive(false);
		attackValue.text = "" + playerTeamData.attack;
		healthValue.text = "" + playerTeamData.health;
		speedValue.text = "" + playerTeamData.speed;
		upgradesAvailableValue.text = "" + playerTeamData.upgradesAvailable;
		energyBarScale = 1.0f / playerTeamData.GetEnergyBarMaxValue();
	}
	/// <summary>
	/// AttackUpgrade, HealthUpgrade and SpeedUpgrade report success; on failure the player is
	/// offered a video whose reward (VideoEnd) adds one upgrade.
	/// </summary>
	public void AttackButtonTouched(){
		if(playerTeamData.AttackUpgrade()){
			attackValue.text = "" + playerTeamData.attack;
			SetUpgradesOff();
		}else{
			OpenVideo();
		}
	}
	public void HealthButtonTouched(){
		if(playerTeamData.HealthUpgrade()){
			healthValue.text = "" + playerTeamData.health;
			SetUpgradesOff();
		}else{
			OpenVideo();
		}
	}
	public void SpeedButtonTouched(){
		if(playerTeamData.SpeedUpgrade()){
			speedValue.text = "" + playerTeamData.speed;
			SetUpgradesOff();
		}else{
			OpenVideo();
		}
	}
	/// <summary>
	/// Before the first tutorial ("firstStart" unset) the tutorial is shown instead;
	/// ActivateTutorial sets the flag, so the last tutorial page comes back here and takes the
	/// first branch.
	/// </summary>
	public void ToGameMode(){
		if(PlayerPrefs.GetInt("firstStart") > 0){
			StartInterst();
			SetPanel(gameModePanel,true);
		}else{
			ActivateTutorial();
		}
	}
	
	/// <summary>
	/// Resetting "toMenu" makes the next scene load open the start panel.
	/// </summary>
	public void ToHome(){
		SetPanel(startPanel,true);
		PlayerPrefs.SetInt("toMenu", 0);
		PlayerPrefs.Save();
	}
	public void ToLevelsScroll(){
		SetPanel(levelsScrollPanel,true);
	}
	/// <summary>
	/// The saved level is what SetPanel centers the level list on next time.
	/// </summary>
	public void ToLevel(LevelsScrollItem_CS levelItem){
		PlayerPrefs.SetInt("levelItemSelected", levelItem.level);
		PlayerPrefs.Save();
		levelMenuSettings.SetLevelData(levelItem);
		SetPanel(levelPanel,true);
	}
	/// <summary>
	/// Starts a free match once: cancels a pending interstitial and reports "0", starts the game
	/// controller with the chosen team, difficulty and galaxy, zeroes the clock and hides the
	/// light-year labels. "toMenu" = 1 brings a reload back to team selection.
	/// </summary>
	public void StartWithTeam(string teamName){
		Time.timeScale = 1;
		if(!isPlaying){
			googleA.LogScreen("Match Started With Difficulty " + difficulty + " Galaxy " + galaxyDim);
			if(interstitialsCountdownStart){
				interstitialsCountdownStart = false;
				CancelInvoke("ShowInterst");
				InterstitialsStatsPost(interstitialsPostResultNo);
			}
			startTimer = Time.time;
			SetPanel(gamePanel,false);
			
			
			isPlaying = true;
			isPause = false;
			
			gameController.StartNewGame(teamName,difficulty,galaxyDim);
			bgAnim.SetMove(false);
			
			gameTimerValue = Time.time;
			gameTimerLabel.text = "00:00";
			inGameLightyearLabel.text = "0.0";
			
			//#levels
			inGameLightyearLabelTarget.gameObject.SetActive(false);
			inGameLightyearLabel.gameObject.SetActive(false);
			
			PlayerPrefs.SetInt("toMenu", 1);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// levelConfig is assigned even when a match is already running; the rest runs only when not
	/// playing. planetNum comes from the level's planet list, overriding the galaxy-size value.
	/// </summary>
	public void StartWithLevel(GameObject aLevel, LevelConfig_CS levelConfigRec){
		Time.timeScale = 1;
		levelConfig = levelConfigRec;
		if(!isPlaying){
			googleA.LogScreen("Level " + levelConfig.levelNum + " Started With Difficulty " + difficulty);
			if(interstitialsCountdownStart){
				interstitialsCountdownStart = false;
				CancelInvoke("ShowInterst");
				InterstitialsStatsPost(interstitialsPostResultNo);
			}
			startTimer = Time.time;
			SetPanel(gamePanel,false);
			
			
			isPlaying = true;
			isPause = false;
			
			LevelData_CS levelData = aLevel.GetComponent<LevelData_CS>();
			planetNum = levelData.planets.Count;
			gameController.StartLevel(aLevel, levelConfig.team, difficulty);
			bgAnim.SetMove(false);
			
			
			
			winLabel.text = levelConfig.winMessage;
			
			gameTimerValue = Time.time;
			gameTimerLabel.text = "00:00";
			
			inGameLightyearLabel.text = "0.0";
			
			timeMax = levelConfig.time;
			lightyearMax = levelConfig.lightYear;
			//#levels
			if(levelConfig.time > 0){
				inGameTimeLabelTarget.gameObject.SetActive(true);
				gameTimerLabel.gameObject.transform.localPosition = new Vector3(valueWithTargetPos,0,0);
				if(levelConfig.objectiveType == "SURVIVE")
					inGameTimeLabelTarget.color = Color.green;
			}
			
			if(levelConfig.lightYear > 0){
				inGameLightyearLabelTarget.gameObject.SetActive(true);
				inGameLightyearLabel.gameObject.transform.localPosition = new Vector3(valueWithTargetPos,0,0);
				inGameLightyearLabel.gameObject.SetActive(true);
			}else{
				inGameLightyearLabelTarget.gameObject.SetActive(false);
				inGameLightyearLabel.gameObject.SetActive(false);
			}
			
			
			
			// Shows the marker for the level's target team, if it names one of the five.
			if(levelConfig.targetTeam != null){
				switch (levelConfig.targetTeam){
					case "Team_1":
						targetTeam_1.SetActive(true);
						break;
					case "Team_2":
						targetTeam_2.SetActive(true);
						break;
					case "Team_3":
						targetTeam_3.SetActive(true);
						break;
					case "Team_4":
						targetTeam_4.SetActive(true);
						break;
					case "Team_5":
						targetTeam_5.SetActive(true);
						break;
					default:
						break;
				}
			}
			
			
			// "toMenu" = 2 brings a reload back to the level list.
			PlayerPrefs.SetInt("toMenu", 2);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Same start bookkeeping as the methods above, without starting the game controller or
	/// touching levelConfig and planetNum.
	/// </summary>
	public void StartLevel(){
		Time.timeScale = 1;
		
		if(!isPlaying){
			googleA.LogScreen("Match Started With Difficulty " + difficulty + " Galaxy " + galaxyDim);
			if(interstitialsCountdownStart){
				interstitialsCountdownStart = false;
				CancelInvoke("ShowInterst");
				InterstitialsStatsPost(interstitialsPostResultNo);
			}
			startTimer = Time.time;
			SetPanel(gamePanel,false);
			
			
			isPlaying = true;
			isPause = false;
			
			bgAnim.SetMove(false);
			
			gameTimerValue = Time.time;
			gameTimerLabel.text = "00:00";
		}
	}
	
	/// <summary>
	/// Loss entry point: runs once per match, stops the countdown and opens the end panel after 3
	/// s.
	/// </summary>
	void Death(){
		if(!death){
			death = true;
			StopDeathTimer();
			Invoke("StartDeathPanel",3);
		}
	}
	
	/// <summary>
	/// Clears the remove-ads flag, logs the loss, plays the loss sound and fills the end
	/// statistics. It then freezes time and shows wonPanel titled "GAME OVER".
	/// </summary>
	void StartDeathPanel(){
		PlayerPrefs.SetInt("videoEndRemoveAds", 0);
		PlayerPrefs.Save();
		if(levelConfig != null){
			googleA.LogScreen("Death Level " + levelConfig.levelNum + " With Difficulty " + difficulty);
		}else{
			googleA.LogScreen("Death With Difficulty " + difficulty);
		}
		soundsManager.PlayPlanetLostSound();
		PlayerPrefs.SetInt("videoEndRemoveAds", 0);
		PlayerPrefs.Save();
		endPanelTitle.text = "GAME OVER";
		
		//feedback
		float t = Time.time - gameTimerValue;
        int minutes = Mathf.FloorToInt(t / 60f);
        int seconds = Mathf.FloorToInt(t - minutes * 60);
		statTimeElapsed.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		statShipsDestroyed.text = playerTeamData.TotShipsDestroyed().ToString();
		statPlanetsConquered.text = playerTeamData.TotPlanetsConquered().ToString();
		statLightyear.text = lightyearRouted.ToString("F1");
		
		isPause = true;
		Time.timeScale = 0;
		SetPanel(wonPanel,false);
	}
	
	/// <summary>
	/// Clears all ships and opens the win panel after 2 s. For a level, "levelReached" becomes
	/// levelNum + 1 unless already past it. "difficultyReachedLevel_N" keeps the highest difficulty
	/// won plus one: winning level 4 on Hard (2) stores 3 unless 3 or more is saved.
	/// </summary>
	void Won(){
		if(!won){
			spaceShipPooling.DestroyAllSpaceships();
			won = true;
			StopDeathTimer();
			Invoke("StartWinPanel",2); 
			
			//Levels
			if(levelConfig != null){
				int levelReached = PlayerPrefs.GetInt("levelReached");
				if(levelReached <= levelConfig.levelNum){
					PlayerPrefs.SetInt("levelReached",levelConfig.levelNum + 1);
				}
				//difficulty levels
				int difficultyReachedLevel = PlayerPrefs.GetInt("difficultyReachedLevel_" + levelConfig.levelNum);
				int difficultyWon = difficulty + 1;
				if(difficultyReachedLevel < difficultyWon){
					PlayerPrefs.SetInt("difficultyReachedLevel_" + levelConfig.levelNum,difficultyWon);
				}
				PlayerPrefs.Save();
				googleA.LogScreen("Won Level " + levelConfig.levelNum + " With Difficulty " + difficulty);
			}else{
				googleA.LogScreen("Won With Difficulty " + difficulty);
			}
		}
	}
	
	
	
	/// <summary>
	/// Only free matches set the title here; for a level the title text stays as it is.
	/// </summary>
	void StartWinPanel(){
		PlayerPrefs.SetInt("videoEndRemoveAds", 0);
		PlayerPrefs.Save();
		if(levelConfig == null){
			endPanelTitle.text = "GALAXY CONQUERED";
		}
		
		//feedback
		float t = Time.time - gameTimerValue;
        int minutes = Mathf.FloorToInt(t / 60f);
        int seconds = Mathf.FloorToInt(t - minutes * 60);
		statTimeElapsed.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		statShipsDestroyed.text = playerTeamData.TotShipsDestroyed().ToString();
		statPlanetsConquered.text = playerTeamData.TotPlanetsConquered().ToString();
		statLightyear.text = lightyearRouted.ToString("F1");
		soundsManager.PlayPlanetConqueredSound();
		
		
		isPause = true;
		Time.timeScale = 0;
		SetPanel(wonPanel,false);
	}
	
	/// <summary>
	/// May show an interstitial first, throttled by the 5-minute interval in ShowInterstPause.
	/// </summary>
	public void Pause(){
		ShowInterstPause();
		isPause = true;
		Time.timeScale = 0;
		SetPanel(pausePanel,true);
	}
	
	/// <summary>
	/// Detaches this controller from Ads_CS before reloading the "Game" scene; the saved "toMenu"
	/// value then decides which menu Start shows.
	/// </summary>
	public void Restart(){
		isPause = false;
		Time.timeScale = 1;
		PlayerPrefs.SetInt("videoEndRemoveAds", 0);
		PlayerPrefs.Save();
		if(Ads_CS.Instance != null){
			Ads_CS.Instance.RemoveListeners(this);
		}
		Application.LoadLevel("Game");
	}
	
	public void Resume(){
		isPause = false;
		Time.timeScale = 1;
		SetPanel(gamePanel,false);
	}
	/// <summary>
	/// Returns to previousPanel with the saved time scale and toggle state, or to the start panel
	/// at normal speed when none is set.
	/// </summary>
	public void ResumePreviousPanel(){
		if(previousPanel != null){
			Time.timeScale = prevTimeScale;
			SetPanel(previousPanel,audioTogglesPrevious);
		}else{
			Time.timeScale = 1;
			SetPanel(startPanel,true);
		}
		
	}

	/// <summary>
	/// The first three times (counted by "videoEndUpgradesNum") an explanation panel is shown;
	/// after that the video plays directly.
	/// </summary>
	public void OpenVideo(){
		isPause = true;
		Time.timeScale = 0;
		int videoEndUpgradesNum = PlayerPrefs.GetInt("videoEndUpgradesNum");
		if(videoEndUpgradesNum < 3){
			SetPanel(videoPanel,true);
		}else{
			PlayVideo();
		}
	}
	public void OpenVideoMoreTime(){
		isPause = true;
		Time.timeScale = 0;
		int videoEndMoreTimeNum = PlayerPrefs.GetInt("videoEndMoreTimeNum");
		if(videoEndMoreTimeNum < 3){
			SetPanel(videoPanelMoreTime,true);
		}else{
			PlayVideoMoreTime();
		}
	}
	/// <summary>
	/// Remembers the calling panel so VideoRemoveAdsEnd can return to it; unlike the other two, it
	/// leaves the time scale alone.
	/// </summary>
	public void OpenVideoRemoveAds(UIPanel panelRec){
		int videoEndRemoveAdsNum = PlayerPrefs.GetInt("videoEndRemoveAdsNum");
		previousPanel = panelRec;
		if(videoEndRemoveAdsNum < 3){
			SetPanel(videoPanelRemoveAds,true);
		}else{
			PlayVideoRemoveAds();
		}
	}
	/// <summary>
	/// The video result comes back through VideoEnd, VideoMoreTimeEnd or VideoRemoveAdsEnd; the
	/// panel stays up meanwhile.
	/// </summary>
	public void PlayVideo(){
		isPause = true;
		googleA.LogScreen("Video Started Upgrades");
		videoAds.ShowAds();
		SetPanel(videoPanel,true);
	}
	public void PlayVideoMoreTime(){
		isPause = true;
		googleA.LogScreen("Video Started MoreTime");
		videoAds.ShowAdsMoreTime();
		SetPanel(videoPanelMoreTime,true);
	}
	public void PlayVideoRemoveAds(){
		isPause = true;
		googleA.LogScreen("Video Started RemoveAds");
		videoAds.ShowAdsRemoveAds();
		SetPanel(videoPanelRemoveAds,true);
	}
	/// <summary>
	/// A completed video adds one upgrade, which UpdateGui shows on its next poll; either way the
	/// game resumes at normal speed.
	/// </summary>
	public void VideoEnd(bool result){
		if(result){
			playerTeamData.upgradesAvailable ++;
			
			int videoEndUpgradesNum = PlayerPrefs.GetInt("videoEndUpgradesNum");
			videoEndUpgradesNum++;
			PlayerPrefs.SetInt("videoEndUpgradesNum",videoEndUpgradesNum);
			PlayerPrefs.Save();
			
			Time.timeScale = 1;
			isPause = false;
			SetPanel(gamePanel,false);
			googleA.LogScreen("Video Upgrade End: " + videoEndUpgradesNum);
		}else{
			Time.timeScale = 1;
			isPause = false;
			SetPanel(gamePanel,false);
		}
	}
	/// <summary>
	/// A completed video adds 60 s to the running countdown, so 12 seconds left becomes 72.
	/// </summary>
	public void VideoMoreTimeEnd(bool result){
		if(result){
			deathTimer += 60;
			
			int videoEndMoreTimeNum = PlayerPrefs.GetInt("videoEndMoreTimeNum");
			videoEndMoreTimeNum++;
			PlayerPrefs.SetInt("videoEndMoreTimeNum",videoEndMoreTimeNum);
			PlayerPrefs.Save();
			
			Time.timeScale = 1;
			isPause = false;
			SetPanel(gamePanel,false);
			googleA.LogScreen("Video MoreTime End: " + videoEndMoreTimeNum);
		}else{
			Time.timeScale = 1;
			isPause = false;
			SetPanel(gamePanel,false);
		}
	}
	/// <summary>
	/// Returns to the panel that opened the offer, or to game mode when none was recorded.
	/// </summary>
	public void VideoRemoveAdsEnd(bool result){
		if(result){
			RemoveAdsByVideo();
		}
			Time.timeScale = 1;
			isPause = false;
		if(previousPanel != null){
			SetPanel(previousPanel,true);
		}else{
			SetPanel(gameModePanel,true);
		}
		
	}
	/// <summary>
	/// Saving "videoEndRemoveAds" = 1 makes the next Start hide ads as well.
	/// </summary>
	void RemoveAdsByVideo(){
		RemoveAds();
		int videoEndRemoveAdsNum = PlayerPrefs.GetInt("videoEndRemoveAdsNum");
		videoEndRemoveAdsNum++;
		PlayerPrefs.SetInt("videoEndRemoveAdsNum",videoEndRemoveAdsNum);
		PlayerPrefs.SetInt("videoEndRemoveAds",1);
		PlayerPrefs.Save();
		googleA.LogScreen("Video RemoveAds End: " + videoEndRemoveAdsNum);
	}
	void RemoveAds(){
		Ads_CS.Instance.HideAds();
		adsBannerBg.SetActive(false);
		removeAdsFlag = true;
		noAdsButton_1.gameObject.SetActive(false);
		noAdsButton_2.gameObject.SetActive(false);
	}
	/// <summary>
	/// Opens team selection only after playReady has been set.
	/// </summary>
	public void Play(){
		Time.timeScale = 1;
		if(playReady){
			SetPanel(teamPanel,true);
		}
		
	}
	public void PlayLevels(){
		Time.timeScale = 1;
		if(playReady){
			SetPanel(levelsScrollPanel,true);
		}
	}
	
	/// <summary>
	/// Sets "firstStart" so the tutorial opens automatically only once, and makes game mode the
	/// back-navigation target.
	/// </summary>
	public void ActivateTutorial(){
		PlayerPrefs.SetInt("firstStart", 1);
		PlayerPrefs.Save();
		previousPanel = gameModePanel;
		SetPanel(tutorialPanel,false);
		tutorial_1.SetActive(true);
		tutorialN = 1;
	}
	
	/// <summary>
	/// Steps through pages 1 to 4; past the last page ToGameMode opens game mode and schedules an
	/// interstitial, since "firstStart" is now set.
	/// </summary>
	public void NextTutorial(){
		if(tutorialN == 1){
			tutorialN ++;
			tutorial_1.SetActive(false);
			tutorial_2.SetActive(true);
		}else if(tutorialN == 2){
			tutorialN ++;
			tutorial_2.SetActive(false);
			tutorial_3.SetActive(true);
		}else if(tutorialN == 3){
			tutorialN ++;
			tutorial_3.SetActive(false);
			tutorial_4.SetActive(true);
		}else{
			tutorial_4.SetActive(false);
			ToGameMode();
		}
	}
	
	/// <summary>
	/// Shows an interstitial only when one is loaded, saving the time so the interval survives a
	/// restart; otherwise nothing happens.
	/// </summary>
	void ShowInterst(){
		if(Ads_CS.IsInterstisialsAdReady){
			lastInterstTime = Time.time;
			PlayerPrefs.SetFloat("lastInterstTime",lastInterstTime);
			PlayerPrefs.Save();
			Ads_CS.Instance.ShowInterstitial();
		}
	}
	/// <summary>
	/// Same idea as StartInterst with a 5-minute interval and no delay; the pause flag keeps the
	/// close handler from posting a result.
	/// </summary>
	void ShowInterstPause(){
		if(lastInterstTime > 0) {
			float time = Time.time - lastInterstTime;
			if(Mathf.Abs(time) > interstitialsPauseMinTimeInterval * 60.0f && Ads_CS.IsInterstisialsAdReady){
					showInterstFromPause = true;
					lastInterstTime = Time.time;
					Ads_CS.Instance.ShowInterstitial();
			}
		} else if(Ads_CS.IsInterstisialsAdReady){
			showInterstFromPause = true;
			lastInterstTime = Time.time;
			PlayerPrefs.SetFloat("lastInterstTime",lastInterstTime);
			PlayerPrefs.Save();
			Ads_CS.Instance.ShowInterstitial();
			

		}
	}
	
	/// <summary>
	/// Each difficulty setter marks its label red and the others white, then saves the value;
	/// SetStart calls them to restore the saved choice.
	/// </summary>
	public void SetDifficultyEasy(){
		difficultyEasyLabel.color = Color.red;
		difficultyNormalLabel.color = Color.white;
		difficultyHardLabel.color = Color.white;
		difficultyInsaneLabel.color = Color.white;
		difficultyBlindLabel.color = Color.white;
		difficulty = 0;
		PlayerPrefs.SetInt("difficulty",difficulty);
		PlayerPrefs.Save();
	}
	public void SetDifficultyNormal(){
		difficultyEasyLabel.color =Color.white;
		difficultyNormalLabel.color =Color.red;
		difficultyHardLabel.color =Color.white;
		difficultyInsaneLabel.color =Color.white;
		difficultyBlindLabel.color =Color.white;
		
		difficulty = 1;
		PlayerPrefs.SetInt("difficulty",difficulty);
		PlayerPrefs.Save();
	}
	public void SetDifficultyHard(){
		difficultyEasyLabel.color =Color.white;
		difficultyNormalLabel.color =Color.white;
		difficultyHardLabel.color = Color.red;
		difficultyInsaneLabel.color =Color.white;
		difficultyBlindLabel.color =Color.white;
		
		difficulty = 2;
		PlayerPrefs.SetInt("difficulty",difficulty);
		PlayerPrefs.Save();
	}
	public void SetDifficultyInsane(){
		difficultyEasyLabel.color =Color.white;
		difficultyNormalLabel.color =Color.white;
		difficultyHardLabel.color =Color.white;
		difficultyInsaneLabel.color = Color.red;
		difficultyBlindLabel.color =Color.white;
		
		difficulty = 3;
		PlayerPrefs.SetInt("difficulty",difficulty);
		PlayerPrefs.Save();
	}
	public void SetDifficultyBlind(){
		difficultyEasyLabel.color = Color.white;
		difficultyNormalLabel.color = Color.white;
		difficultyHardLabel.color =  Color.white;
		difficultyInsaneLabel.color = Color.white;
		difficultyBlindLabel.color = Color.red;
		
		difficulty = 4;
		PlayerPrefs.SetInt("difficulty",difficulty);
		PlayerPrefs.Save();
	}
	public int GetDifficulty(){
		return difficulty;
	}
	
	/// <summary>
	/// Each galaxy setter also sets the planet count needed to win a free match: Small 10, Normal
	/// 18, Big 28, Huge 40.
	/// </summary>
	public void SetGalaxySmall(){
		galaxyDim = 0;
		planetNum = 10;
		PlayerPrefs.SetInt("galaxyDim",galaxyDim);
		PlayerPrefs.Save();
		
		galaxyDimSmall.color = Color.red;
		galaxyDimNormal.color = Color.white;
		galaxyDimBig.color = Color.white;
		galaxyDimHuge.color = Color.white;
	}
	public void SetGalaxyNormal(){
		galaxyDim = 1;
		planetNum = 18;
		PlayerPrefs.SetInt("galaxyDim",galaxyDim);
		PlayerPrefs.Save();
		
		galaxyDimSmall.color = Color.white;
		galaxyDimNormal.color = Color.red;
		galaxyDimBig.color = Color.white;
		galaxyDimHuge.color = Color.white;
	}
	public void SetGalaxyBig(){
		galaxyDim = 2;
		planetNum = 28;
		PlayerPrefs.SetInt("galaxyDim",galaxyDim);
		PlayerPrefs.Save();
		
		galaxyDimSmall.color = Color.white;
		galaxyDimNormal.color = Color.white;
		galaxyDimBig.color = Color.red;
		galaxyDimHuge.color = Color.white;
	}
	
	public void SetGalaxyHuge(){
		galaxyDim = 3;
		planetNum = 40;
		PlayerPrefs.SetInt("galaxyDim",galaxyDim);
		PlayerPrefs.Save();
		
		galaxyDimSmall.color = Color.white;
		galaxyDimNormal.color = Color.white;
		galaxyDimBig.color = Color.white;
		galaxyDimHuge.color = Color.red;
	}
	
	

	/// <summary>
	/// Saves and freezes time, then hides panels including the end panels that SetPanel leaves
	/// alone. It passes the current toggle state so the soundtrack toggle stays as it was.
	/// </summary>
	public void AskQuit(){
		isPause = true;
		prevTimeScale = Time.timeScale;
		Time.timeScale = 0;
		startPanel.gameObject.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		teamPanel.gameObject.SetActive(false);
		gamePanel.gameObject.SetActive(false);
		deathPanel.gameObject.SetActive(false);
		wonPanel.gameObject.SetActive(false);
		videoPanel.gameObject.SetActive(false);
		videoPanelMoreTime.gameObject.SetActive(false);
		
		androidBackPanel.gameObject.SetActive(true);
		SetPanel(androidBackPanel,soundtrackToggle.activeInHierarchy);
	}
		
	/// <summary>
	/// Restores the saved time scale and always returns to the start panel.
	/// </summary>
	public void CancelQuit(){
		Time.timeScale = prevTimeScale;
		androidBackPanel.gameObject.SetActive(false);
		SetPanel(startPanel,true);
	}
	
	public void Quit(){
		Time.timeScale = 1;
		Application.Quit();
	}
}
