/*
 * Keeps one team's state: the planets and ships it owns, its attack, health and speed levels, an
 * energy bar that turns into upgrade points, and running totals for stats. Other code reports
 * events through AddAPlanet, RemoveAPlanet, AddAShip, RemoveAShip, SpaceshipDestroyed and
 * PlanetConquered, and these update the lists, the counters and the team's on-screen label.
 * SetCameraManager should run before play starts, because it is the only place the sound manager
 * is looked up. Planet-conquest sounds therefore play only for the player's team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamData_CS : MonoBehaviour {

	public string team;
	private int energyBarValue;
	/// <summary>
	/// Points needed for one upgrade; SpaceshipDestroyed adds 1 and PlanetConquered adds 4.
	/// </summary>
	private int energyBarValueMax = 10;
	public int upgradesAvailable;
	// Player's Upgrades (temporanee)
	
	public int attack = 1; // fixed value for each team
	public int health = 1; // fixed value for each team
	public int speed = 1; // fixed value for each team
	
	public int initialFleetDim = 12;
	public int newShipsPerPlanet = 2;
	public int difficultyLevel = 1; // default
	public int fleetDimMax = 30;
	
	public List<SpaceShip_CS> spaceShips = new List<SpaceShip_CS>();
	public List<Planet_CS> planets = new List<Planet_CS>();

	private CameraManager_CS cameraManager;
	public GameController_CS gameController;

	UnityEngine.Color32 grigioScuro = new Color32( 104, 104, 104, 255 );
	UnityEngine.Color32 grigioChiaro = new Color32( 104, 104, 104, 255 );
	UnityEngine.Color32 azzurroScuro = new Color32( 0, 117, 177, 255 );
	UnityEngine.Color32 azzurroChiaro = new Color32( 0, 204, 255, 255 );
	UnityEngine.Color32 violaScuro = new Color32( 129, 59, 199, 255 );
	UnityEngine.Color32 violaChiaro = new Color32( 204, 153, 255, 255 );
	UnityEngine.Color32 gialloScuro = new Color32( 169, 109, 0, 255 );
	UnityEngine.Color32 gialloChiaro = new Color32( 255, 174, 25, 255 );
	UnityEngine.Color32 verdeScuro = new Color32( 0, 111, 0, 255 );
	UnityEngine.Color32 verdeChiaro = new Color32( 0, 211, 0, 255 );
	UnityEngine.Color32 rossoScuro = new Color32( 154, 0, 42, 255 );
	UnityEngine.Color32 rossoChiaro = new Color32( 242, 2, 67, 255 );

	public UILabel teamInfoLabel;
	// SoundManager
	private SoundsManager_CS soundsManager;
	// Stats 
	public string playerTeam;
	private bool isPlaying;
	private int totPlanetsConquered;
	private int totShipsDestroyed;
	private int totShipsProduced;
	
	/// <summary>
	/// Resets the inspector values at startup, so fleetDimMax is 20 at runtime whatever the
	/// declared default says.
	/// </summary>
	void Start () {
		upgradesAvailable = 0;
		initialFleetDim = 12;
		fleetDimMax = 20;
		newShipsPerPlanet = 2;
	
	}


	/// <summary>
	/// Teams other than the player's have their label group shrunk to 80%, which leaves the
	/// player's label the largest.
	/// </summary>
	public void InitSet(){
		if( teamInfoLabel != null && team != playerTeam ){
			teamInfoLabel.transform.parent.transform.localScale = new UnityEngine.Vector3(0.8f,0.8f,1);

		}
	}
	
	public int GetFleetDim(){
		return spaceShips.Count;
	}

	/// <summary>
	/// The base cap grows by newShipsPerPlanet for each planet after the first. With 20 and 2 and
	/// four planets this gives 20 + 2*3 = 26; with no planets it gives 18.
	/// </summary>
	public int GetFleetDimMax()
	{
		return fleetDimMax + newShipsPerPlanet * (planets.Count - 1);
	}

	public void AddAPlanet(Planet_CS aPlanet)
	{
		planets.Add(aPlanet);
		// The first planet added only marks the team as playing, so the starting planet makes no
		// sound and creates no link.
		if( !isPlaying ){
			isPlaying = true;
		}
		else{
			if(soundsManager != null ){
				soundsManager.PlayPlanetConqueredSound();
			}
			// Creazione Linea casuale
			CheckLinks();
		}

		if(teamInfoLabel!=null)
		{
			teamInfoLabel.text = ""+planets.Count;

			// Only the player's label pops: it drops to 70% and eases back to full size over 0.35
			// s.
			if(team == playerTeam){
				teamInfoLabel.transform.parent.localScale = new UnityEngine.Vector3(0.7f,0.7f,1);
				iTween.ScaleTo(teamInfoLabel.transform.parent.gameObject, iTween.Hash("x",1f,"y",1f,"time",0.35f,"easeType","easeInOutBack","loopType", "none","delay",0.0f));
			}
		}
	}

	/// <summary>
	/// Checks whether any owned planet links to a planet of another team. If none does, it adds one
	/// link from a random owned planet to a planet not owned by this team. A candidate is added
	/// once for every non-owned neighbour it has, so planets with more such links are more likely
	/// to be picked.
	/// </summary>
	private void CheckLinks() {
		bool collocamento = false;
		for( int i =0;i<planets.Count;i++)
		{
			for( int j = 0;j<planets[i].planetsLinks.Count;j++)
			{
				if( planets[i].planetsLinks[j].GetTeam() != team ){
					collocamento = true;
				}
			}
		}

		if( collocamento == false ){
			UnityEngine.Debug.Log("Crates New Link");
			Planet_CS planetOrigin = planets[UnityEngine.Random.Range(0,planets.Count)];
			List<Planet_CS> planetsToLink = new List<Planet_CS>();
			for( int i = 0; i<gameController.planetsAll.Count;i++){
				if( gameController.planetsAll[i].GetTeam() != team ){
					for(int j = 0;j<gameController.planetsAll[i].planetsLinks.Count;j++){
						if( gameController.planetsAll[i].planetsLinks[j].GetTeam() != team ){
							planetsToLink.Add(gameController.planetsAll[i]);
						}
					}
				}
			}

			// If every other planet belongs to this team or has only owned neighbours, no link is
			// made.
			if( planetsToLink.Count > 0 ){
				Planet_CS planetDest = planetsToLink[UnityEngine.Random.Range(0,planetsToLink.Count)];
				planetOrigin.AddAnExitLink( planetDest );
			}
		}
	}

	public void RemoveAPlanet(Planet_CS aPlanet)
	{
		if(soundsManager != null ){soundsManager.PlayPlanetLostSound();}
		
		planets.Remove(aPlanet);
		if(teamInfoLabel!=null)
		{
			teamInfoLabel.text = ""+planets.Count;
			if(team == playerTeam){
				teamInfoLabel.transform.parent.localScale = new UnityEngine.Vector3(0.7f,0.7f,1);
				iTween.ScaleTo(teamInfoLabel.transform.parent.gameObject, iTween.Hash("x",1f,"y",1f,"time",0.35f,"easeType","easeInOutBack","loopType", "none","delay",0.0f));
			}
		}

	}

	public void AddAShip(SpaceShip_CS aSpaceShip)
	{
		totShipsProduced ++;
		spaceShips.Add(aSpaceShip);
	}
	
	public void RemoveAShip(SpaceShip_CS aSpaceShip)
	{
		spaceShips.Remove(aSpaceShip);

		// A team other than Team_0 that has lost its last planet and its last ship gets its
		// label's sprite tinted with its dark colour at half alpha.
		if(team != "Team_0" && planets.Count <= 0 && spaceShips.Count <= 0 && teamInfoLabel != null){
			UnityEngine.Color colore;
			UI2DSprite line = teamInfoLabel.transform.parent.gameObject.GetComponentInChildren<UI2DSprite>();

			switch (team){
			case "Team_0":
				colore = grigioScuro;
				break;
			case "Team_1":
				colore = azzurroScuro;
				break;
			case "Team_2":
				colore = violaScuro;
				break;
			case "Team_3":
				colore = gialloScuro;
				break;
			case "Team_4":
				colore = verdeScuro;
				break;
			case "Team_5":
				colore = rossoScuro;
				break;
			default:
				colore = grigioScuro;
				break;
			}

			line.color = new UnityEngine.Color(colore.r,colore.g,colore.b,0.5f);
		}

	}

	/// <summary>
	/// The bar rolls over at energyBarValueMax and any excess is dropped. Starting from 9, one kill
	/// reaches 10, which resets the bar to 0 and adds one upgrade.
	/// </summary>
	public void SpaceshipDestroyed(){
		totShipsDestroyed ++;

		energyBarValue ++;
		if( energyBarValue >= energyBarValueMax ){
			energyBarValue = 0;
			upgradesAvailable ++;
		}
	}

	public void PlanetConquered(){
		totPlanetsConquered ++;

		// From 8, a conquest gives 12, which resets the bar to 0 and adds one upgrade; the extra 2
		// are lost.
		energyBarValue += 4;
		if( energyBarValue >= energyBarValueMax ){
			energyBarValue = 0;
			upgradesAvailable ++;
		}
	}

	/// <summary>
	/// Each upgrade method spends one point and raises its stat by 1. It returns false and changes
	/// nothing when no points are left.
	/// </summary>
	public bool AttackUpgrade()
	{
		if( upgradesAvailable > 0){
			upgradesAvailable --;
			attack ++;
			return true;
		}
		else {
			return false;
		}
		
	}
	
	public bool HealthUpgrade()
	{
		if( upgradesAvailable > 0){
			upgradesAvailable --;
			health ++;
			return true;
		}
		else {
			return false;
		}
	}
	
	public bool SpeedUpgrade()
	{
		if( upgradesAvailable > 0){
			upgradesAvailable --;
			speed ++;
			return true;
		}
		else {
			return false;
		}
	}

	public int GetEnergyBarValue()
	{
		return energyBarValue;
	}

	public int GetEnergyBarMaxValue()
	{
		return energyBarValueMax;
	}

	public CameraManager_CS GetCameraManager(){
		return cameraManager;
	}
	public void SetCameraManager(CameraManager_CS cameraManagerRec ){
		cameraManager = cameraManagerRec;
		// Only the player's team fetches a sound manager, so soundsManager stays null for every
		// other team and their sound calls are skipped.
		if(team == playerTeam) {
			if(cameraManager != null) {
				soundsManager = cameraManager.gameObject.GetComponentInChildren<SoundsManager_CS>();
			}
			else {
				UnityEngine.Debug.Log("TeamData: cameraManager = null");
			}
		}
	}

	public int TotPlanetsConquered(){
		return totPlanetsConquered;
	}

	public int TotShipsProduced(){
		return totShipsProduced;
	}

	public int TotShipsDestroyed(){
		return totShipsDestroyed;
	}
}
