/*
 * Runs the computer-controlled teams. InitialInit gives each team a fixed stat profile and a
 * random upgrade temperament. For teams other than the player's and Team_0, it also schedules a
 * first move and then a repeating UpdateStrategy tick. On each tick the team chooses between
 * defending a threatened planet and picking an attack target, using random rolls weighted by
 * difficulty. The whole fleet is then sent to targetPos, and one upgrade point is spent if any is
 * available. All candidate targets come from planets linked to the team's own planets, and their
 * distance is measured from the average ship position.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManager_CS : MonoBehaviour {
	
	public TeamData_CS teamData;
	public GameController_CS gameController;
	public Planet_CS targetPlanet;
	/// <summary>
	/// True while targetPos points at a planet being attacked; Defend clears it so the next tick
	/// does not test the old target.
	/// </summary>
	private bool planetAttack;
	/// <summary>
	/// Point every ship is sent to by MoveFleetTo; attack and defend choices only change this, and
	/// movement happens later in the tick.
	/// </summary>
	private Vector2 targetPos;
	private float teamTemperamentAttack;
	private float teamTemperamentHealth;
	private bool firstMove = true;

	void Start () {
		
	}

	/// <summary>
	/// Difficulty shortens the repeat interval: 1 gives 3–4 s, 2 and 4 give 2–4 s, 3 gives 1.5–3 s,
	/// and any other value keeps the default of 5–8 s. Stats and temperament are set for every
	/// team, including the player's.
	/// </summary>
	public void InitialInit(){
		if(teamData.playerTeam != teamData.team && teamData.team != "Team_0") {	
			Invoke("FirstMove",1f);
			float firstUpdateDelay = UnityEngine.Random.Range(1.1f,2f);
			float updateInterval = UnityEngine.Random.Range(5f,8f);
			if(gameController.GetDifficulty() == 1) {
				updateInterval = UnityEngine.Random.Range(3f,4f);
			}
			else if(gameController.GetDifficulty() == 2) {
				updateInterval = UnityEngine.Random.Range(2f,4f);
			}
			else if(gameController.GetDifficulty() == 3) {
				updateInterval = UnityEngine.Random.Range(1.5f,3f);
			}
			else if(gameController.GetDifficulty() == 4) {
				updateInterval = UnityEngine.Random.Range(2f,4f);
			}
			
			InvokeRepeating("UpdateStrategy", firstUpdateDelay, updateInterval);
		}
		
		SetTeamCharacteristics();
		SetTeamTemperament();
	}
	
	/// <summary>
	/// These act as two thresholds for one roll in UpdateStrategy. The health threshold is never
	/// below the attack threshold, so the three upgrade bands never overlap.
	/// </summary>
	private void SetTeamTemperament()
	{
		teamTemperamentAttack = UnityEngine.Random.Range(0.1f, 0.8f);
		teamTemperamentHealth = UnityEngine.Random.Range(teamTemperamentAttack, 0.9f);
	}
	
	
	private void SetTeamCharacteristics()
	{
		// Overwrites attack, health and speed with a fixed profile for Team_1 to Team_5; any other
		// team keeps its current values.
		switch(teamData.team) {
			
		case "Team_1":
			teamData.attack = 1;
			teamData.health = 2;
			teamData.speed = 3;
			break;
			
		case "Team_2":
			teamData.attack = 3;
			teamData.health = 1;
			teamData.speed = 2;
			break;
			
			
		case "Team_3":
			teamData.attack = 1;
			teamData.health = 3;
			teamData.speed = 2;
			break;
			
			
		case "Team_4":
			teamData.attack = 1;
			teamData.health = 1;
			teamData.speed = 4;
			
			
			break;
		case "Team_5":
			teamData.attack = 4;
			teamData.health = 1;
			teamData.speed = 1;
			break;
			
		default:
			break;
		}
	}
	
	private void FirstMove(){
		AttackNearestPlanet();
	}
	
	private void UpdateStrategy()
	{
		// An attack is dropped once none of this team's planets links into the target.
		if(planetAttack && teamData.planets.Count>0) {
			if(!CheckAttackedPlanet()){
				targetPlanet = null;
				planetAttack = false;
			}
		}
		
		// With 80% odds the team first tries to defend, and only if nothing is under threat does
		// it attack. In that case the target is replaced only when there is none or it has already
		// been captured (its tag equals this team).
		if (UnityEngine.Random.value < 0.8f){
			if (!Defend()){
				if (targetPlanet != null){
					if (targetPlanet.tag == teamData.team){
						AttackAPlanet();
					}
				}
				else{
					AttackAPlanet();
				}
			}
		}
		else{
			// In the remaining 20%, an ongoing attack on a planet not yet taken is reconsidered
			// only 20% of the time. That reconsideration then attacks with 60% odds and defends
			// otherwise, about 2.4% and 1.6% of all ticks.
			if (planetAttack){
				if(targetPlanet.tag != teamData.team ){
					if (UnityEngine.Random.value < 0.2f){
						if (UnityEngine.Random.value < 0.6f){
							AttackAPlanet();
						}
						else{
							Defend();
						}
					}
				}
				else
				{
					AttackAPlanet();
				}
			}
			else{
				AttackAPlanet();
			}
		}
		
		// The first fleet move waits until there are more than 8 ships. After that the team moves
		// with more than 6 ships, or always when it has no planets left.
		if(firstMove){
			if(teamData.GetFleetDim()>8){
				MoveFleetTo(targetPos);
				firstMove = false;
			}
		}
		else{
			if(teamData.planets.Count>0){
				if(teamData.GetFleetDim()>6){
					MoveFleetTo(targetPos);
				}
			}
			else{
				MoveFleetTo(targetPos);
			}
		}
		
		//UPGRADE
		if (teamData.upgradesAvailable > 0){
			// Example: temperaments 0.3 and 0.6 with a roll of 0.45 buy a health upgrade. At most
			// one point is spent per tick.
			float rndVal = UnityEngine.Random.value;
			if (rndVal < teamTemperamentAttack){
				teamData.AttackUpgrade();
			}
			else if (rndVal < teamTemperamentHealth){
				teamData.HealthUpgrade();
			}
			else{
				teamData.SpeedUpgrade();
			}
		}
	}

	/// <summary>
	/// The roll picks the nearest player planet below the first limit, the nearest Team_0 planet
	/// below the second, and a random linked planet otherwise. With difficulty 2 these bands are
	/// 0–0.3, 0.3–0.7 and 0.7–1. If a choice leaves no target or one the team already owns, a
	/// random linked planet is tried instead.
	/// </summary>
	private void AttackAPlanet(){
		if(teamData.planets.Count > 0 ){
			float rndVal = UnityEngine.Random.value;
			float nearestPlayerPlanetLimit =0.2f;
			float nearestPlanetLimit =0.5f;

			if( gameController.GetDifficulty() == 0){
				nearestPlayerPlanetLimit =0.025f;
				nearestPlanetLimit =0.3f;
			}
			else if( gameController.GetDifficulty() == 1){
				nearestPlayerPlanetLimit =0.2f;
				nearestPlanetLimit =0.5f;
			}
			else if( gameController.GetDifficulty() == 2){
				nearestPlayerPlanetLimit =0.3f;
				nearestPlanetLimit =0.7f;
			}
			else if( gameController.GetDifficulty() == 3){
				nearestPlayerPlanetLimit =0.4f;
				nearestPlanetLimit =0.8f;
			}
			else if( gameController.GetDifficulty() == 4){
				nearestPlayerPlanetLimit =0.3f;
				nearestPlanetLimit =0.7f;
			}

			if (rndVal < nearestPlayerPlanetLimit){
				AttackNearestPlayerPlanet();
				if( targetPlanet == null || targetPlanet.tag == teamData.team ){
					AttackRandomPlanet();
				}
			}
			else{
				if (rndVal < nearestPlanetLimit){
					AttackNearestPlanet();
					if( targetPlanet == null || targetPlanet.tag == teamData.team ){
						AttackRandomPlanet();
					}
				}
				else{
					AttackRandomPlanet();
				}
			}
		}
		else {
			// A team without planets has no links to choose from, so it keeps its current target
			// or picks any planet in the game.
			if(targetPlanet == null) {
				AttackAnyPlanet();
			}
			else {
				planetAttack = true;
				targetPos = new Vector2(targetPlanet.transform.position.x, targetPlanet.transform.position.y);
			}
		}
	}
	
	private bool Defend(){
		// Only teams with one to three planets defend.
		if (teamData.planets.Count <= 3 && teamData.planets.Count > 0){
			GameObject thePlanet = GetAnAttackedPlanet();
			if (thePlanet != null){
				planetAttack = false;
				targetPos = new Vector2(thePlanet.transform.position.x, thePlanet.transform.position.y);
				return true;
			}
			else{
				return false;
			}
		}
		else{
			return false;
		}
	}
	
	/// <summary>
	/// Returns the last owned planet that reports being under attack, or null if none does.
	/// </summary>
	private GameObject GetAnAttackedPlanet(){
		GameObject returnPlanet = null;
		for (int i = 0; i < teamData.planets.Count; i++){
			if (teamData.planets[i].IsUnderAttack()){
				returnPlanet = teamData.planets[i].gameObject;
			}
		}
		return returnPlanet;
	}

	private bool CheckAttackedPlanet(){
		bool attackOngoing = false;
		for(int i=0;i<targetPlanet.planetsLinksOrigin.Count;i++){
			if(targetPlanet.planetsLinksOrigin[i].teamData.team == teamData.team ){
				attackOngoing = true;
			}
		}
		return attackOngoing;
	}

	/// <summary>
	/// If no player-owned neighbour exists, this falls back to the nearest neighbour of any other
	/// team. If both lookups fail, the previous target is kept and re-aimed.
	/// </summary>
	private void AttackNearestPlayerPlanet()
	{
		GameObject thePlanet = GetNearestPlayerPlanet();
		if (thePlanet != null){
			targetPlanet = thePlanet.GetComponent<Planet_CS>();
		}
		else{
			thePlanet = GetNearestPlanet();
			if (thePlanet != null){
				targetPlanet = thePlanet.GetComponent<Planet_CS>();
			}
		}
		if (targetPlanet != null){
			planetAttack = true;
			targetPos = new Vector2(targetPlanet.transform.position.x, targetPlanet.transform.position.y);
		}
	}
	
	private void AttackNearestPlanet()
	{
		GameObject thePlanet = GetNearestFreePlanet();
		if (thePlanet != null){
			targetPlanet = thePlanet.GetComponent<Planet_CS>();
		}
		else{
			thePlanet = GetNearestPlanet();
			if (thePlanet != null){
				targetPlanet = thePlanet.GetComponent<Planet_CS>();
			}
		}
		if (targetPlanet != null){
			planetAttack = true;
			targetPos = new Vector2(targetPlanet.transform.position.x, targetPlanet.transform.position.y);
		}
	}

	private void AttackAnyPlanet(){
		int planetTargetNumber = UnityEngine.Random.Range(0,gameController.planetsAll.Count);
		targetPlanet = gameController.planetsAll[planetTargetNumber];
		if (targetPlanet != null){
			planetAttack = true;
			targetPos = new Vector2(targetPlanet.transform.position.x, targetPlanet.transform.position.y);
		}
	}
	
	/// <summary>
	/// The pool is not filtered by owner, so this can return one of the team's own planets. A
	/// planet linked from several owned planets appears once for each link, which raises its odds.
	/// </summary>
	private void AttackRandomPlanet()
	{
		GameObject thePlanet = GetRandomPlanet();
		if (thePlanet != null){
			targetPlanet = thePlanet.GetComponent<Planet_CS>();
		}
		if (targetPlanet != null){
			planetAttack = true;
			targetPos = new Vector2(targetPlanet.transform.position.x, targetPlanet.transform.position.y);
		}
	}
	
	/// <summary>
	/// Centroid of all ships, used as the origin for every distance check.
	/// </summary>
	private Vector2 FleetMidPos()
	{
		float meanX = 0, meanY = 0;
		for (int i = 0; i < teamData.spaceShips.Count; i++){
			meanX += teamData.spaceShips[i].transform.position.x;
			meanY += teamData.spaceShips[i].transform.position.y;
		}
		
		meanX /= teamData.spaceShips.Count;
		meanY /= teamData.spaceShips.Count;
		
		return new Vector2(meanX, meanY);
	}
	
	private GameObject GetRandomPlanet()
	{
		List<Planet_CS> planetsPools = new List<Planet_CS>();
		
		for (int i = 0; i < teamData.planets.Count; i++){
			for (int j = 0; j < teamData.planets[i].planetsLinks.Count; j++){
				planetsPools.Add(teamData.planets[i].planetsLinks[j]);
			}
		}
		
		GameObject returnGameObject = null;
		if (planetsPools.Count > 0){
			returnGameObject = planetsPools[UnityEngine.Random.Range(0, planetsPools.Count)].gameObject;
		}
		
		return returnGameObject;
	}
	
	private GameObject GetNearestPlayerPlanet()
	{
		Vector2 fleetPos = FleetMidPos();
		
		List<Planet_CS> planetsPools = new List<Planet_CS>();
		
		for (int i = 0; i < teamData.planets.Count; i++){
			for (int j = 0; j < teamData.planets[i].planetsLinks.Count; j++){
				planetsPools.Add(teamData.planets[i].planetsLinks[j]);
			}
		}
		
		// Starting at 1000 means planets farther than that from the fleet centre are never chosen.
		// Using <= means that on a tie, the later planet in the pool wins.
		float minDist = 1000;
		GameObject returnGameObject = null;
		for (int i = 0; i < planetsPools.Count; i++){
			if (planetsPools[i].tag != teamData.team){
				if (planetsPools[i].tag == gameController.playerTeam){
					Vector2 deltaPos = fleetPos - new Vector2(planetsPools[i].transform.position.x, planetsPools[i].transform.position.y);
					if (Mathf.Abs(deltaPos.magnitude) <= minDist){
						minDist = Mathf.Abs(deltaPos.magnitude);
						returnGameObject = planetsPools[i].gameObject;
					}
				}
			}
			
		}
		
		return returnGameObject;
	}

	private GameObject GetNearestFreePlanet(){

		Vector2 fleetPos = FleetMidPos();
		
		List<Planet_CS> planetsPools = new List<Planet_CS>();
		
		for (int i = 0; i < teamData.planets.Count; i++){
			for (int j = 0; j < teamData.planets[i].planetsLinks.Count; j++){
				planetsPools.Add(teamData.planets[i].planetsLinks[j]);
			}
		}
		
		float minDist = 1000;
		GameObject returnGameObject = null;
		for (int i = 0; i < planetsPools.Count; i++){
			if (planetsPools[i].tag != teamData.team){
				// The tag Team_0 marks an unowned planet, so this finds the nearest unowned
				// neighbour.
				if (planetsPools[i].tag == "Team_0"){
					Vector2 deltaPos = fleetPos - new Vector2(planetsPools[i].transform.position.x, planetsPools[i].transform.position.y);
					if (Mathf.Abs(deltaPos.magnitude) <= minDist){
						minDist = Mathf.Abs(deltaPos.magnitude);
						returnGameObject = planetsPools[i].gameObject;
					}
				}
			}
			
		}
		
		return returnGameObject;
	}
	
	private GameObject GetNearestPlanet()
	{
		Vector2 fleetPos = FleetMidPos();
		
		List<Planet_CS> planetsPools = new List<Planet_CS>();
		
		for (int i = 0; i < teamData.planets.Count; i++){
			for (int j = 0; j < teamData.planets[i].planetsLinks.Count; j++){
				planetsPools.Add(teamData.planets[i].planetsLinks[j]);
			}
		}
		
		float minDist = 1000;
		GameObject returnGameObject = null;
		for (int i = 0; i < planetsPools.Count; i++){
			if (planetsPools[i].tag != teamData.team){
				Vector2 deltaPos = fleetPos - new Vector2(planetsPools[i].transform.position.x, planetsPools[i].transform.position.y);
				if (Mathf.Abs(deltaPos.magnitude) <= minDist){
					minDist = Mathf.Abs(deltaPos.magnitude);
					returnGameObject = planetsPools[i].gameObject;
				}
			}
		}
		
		return returnGameObject;
	}
	
	private void MoveFleetTo(Vector2 targetPos)
	{
		for (int i = 0; i < teamData.spaceShips.Count; i++){
			teamData.spaceShips[i].MoveTo(targetPos);
		}
	}
	
	
}
