/*
 * Builds a galaxy of planets, hands them out to teams and then sends the player's taps to that
 * team's ships. StartNewGame turns a size setting into a planet count, creates that many planets,
 * places them on widening elliptical rings, links each planet to nearby ones and gives one random
 * planet to each of five teams. StartLevel does the same from a level prefab's own planet list and
 * keeps the prefab's positions. As teams claim planets they move from planetsNeutral to
 * planetsUsed, and each planet still unclaimed gets its own "Team_0" team data. The camera bounds
 * grow from planet positions, so they must start inverted, which Start restores.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameController_CS : MonoBehaviour 
{
	// ---------------------------------
	// public variables
	// ---------------------------------
	public Transform aPlanet;
	/// <summary>
	/// Template only: each team gets its own Instantiate'd copy, whose settings are then filled in
	/// per team.
	/// </summary>
	public TeamData_CS teamData;
	public CameraManager_CS gameCamera;
	/// <summary>
	/// Compared with the generated names "Team_1" to "Team_5" and also used as the tag for finding
	/// the player's ships in SimpleTap.
	/// </summary>
	public string playerTeam;
	private TeamData_CS playerTeamData;
	public SpaceShipsPooling_CS spaceShipsPooling;
	public GuiController_CS guiController;
	public GameObject gameContainer;
	/// <summary>
	/// Indexed with i-1 for teams 1 to 5, so it needs at least five entries.
	/// </summary>
	public UILabel[] teamInfoLabels;

	// ---------------------------------
	// privates
	// ---------------------------------
	private int galaxyDimension;
	private int difficulty;

	// ---------------------------------
	// privates
	// ---------------------------------
	private List<Planet_CS> planetsNeutral = new List<Planet_CS>();
	private List<Planet_CS> planetsUsed = new List<Planet_CS>();
	public List<Planet_CS> planetsAll = new List<Planet_CS>();

	public List<TeamData_CS> teamDataList = new List<TeamData_CS>();

	private int gridSide = 4; // 3x3=9;4x4=16,5x5=25
	private float distUnit = 5;

	/// <summary>
	/// The bounds start inverted so that the first planet scanned replaces both extremes; a first
	/// planet at x=3 sets both left and right to 3.
	/// </summary>
	public float worldBoundTop = -10000f;
	public float worldBoundBottom = 10000f;
	public float worldBoundLeft = 10000f;
	public float worldBoundRight = -10000f;

	/// <summary>
	/// Overwritten by StartNewGame or StartLevel before any planets are created.
	/// </summary>
	private int planetsNum = 18;



	// =================================================================================
	// Gameobject Messages
	// =================================================================================
	void Start()
	{
		worldBoundTop = -10000f;
		worldBoundBottom = 10000f;
		worldBoundLeft = 10000f;
		worldBoundRight = -10000f;

		// Seeds Unity's Random from the tick count, so layouts and starting planets differ from
		// run to run.
		Random.seed = System.Environment.TickCount;
	}



	// =================================================================================
	// Gameobject Messages
	// =================================================================================
	public void StartNewGame( string teamName, int difficultyRec, int galaxyDim )
	{
		galaxyDimension = galaxyDim;
		// Settings 0 to 3 give 10, 18, 28 and 40 planets; any other value falls back to 18.
		switch( galaxyDim )
		{
		case 0: planetsNum = 10; break;
		case 1: planetsNum = 18; break;
		case 2: planetsNum = 28; break;
		case 3: planetsNum = 40; break;
		default: planetsNum = 18; break; 
		}

		difficulty = difficultyRec;
		playerTeam = teamName;

		// The pool learns the player team before any planet or team data is created.
		spaceShipsPooling.SetPlayerTeam(  playerTeam );

		Debug.Log("Start New Game");
		InitNewGame();
	}
	
	public void StartLevel( GameObject aLevel, string levelTeamRec, int levelDifficultyRec )
	{
		// The level copy's LevelData_CS planets list supplies planets that are already placed, so
		// the ring layout is skipped on this path.
		GameObject aLevelNew = (GameObject)Instantiate( aLevel );
		LevelData_CS lvlData = aLevelNew.GetComponent<LevelData_CS>();

		// Fixed to the largest size setting whatever the level's real planet count.
		galaxyDimension = 3;
		planetsNum = lvlData.planets.Count;
		difficulty = levelDifficultyRec;
		playerTeam = levelTeamRec;
		
		spaceShipsPooling.SetPlayerTeam(  playerTeam );
		
		PlanetsGenerationLevel( aLevelNew );
		// Bounds are taken from the level's own positions here; on the generated path
		// PlanetsPositions sets them.
		SetCameraBounds(this.planetsNeutral);
		PlanetsLinksGeneration();
		PlanetsInitLevel();
		// playerTeam must name one of Team_1 to Team_5, otherwise Find returns null and reading
		// its transform throws.
		gameCamera.SetInitialPos( planetsUsed.Find( item => item.teamData.team == playerTeam ).transform.position ); 
	}

	private void SetCameraBounds(List<Planet_CS> planetsList)
	{

		// Only x and y are scanned; the results are kept in the fields, so the bounds can only
		// widen from their current values.
		for( int i= 0; i < planetsList.Count; i ++ )
		{
			float x_ = planetsList[i].transform.position.x;
			float y_ = planetsList[i].transform.position.y;
			
			if( x_ > worldBoundRight )
			{
				worldBoundRight = x_;
			}
			if( x_ < worldBoundLeft )
			{
				worldBoundLeft = x_;
			}
			if( y_ > worldBoundTop )
			{
				worldBoundTop = y_;
			}
			if( y_ < worldBoundBottom )
			{
				worldBoundBottom = y_;
			}
		}
		// Passed in top, bottom, left, right order.
		gameCamera.SetBounds(worldBoundTop, worldBoundBottom, worldBoundLeft, worldBoundRight); 

	}

	private void PlanetsGenerationLevel( GameObject aLevel )
	{
		LevelData_CS lvlData = aLevel.GetComponent<LevelData_CS>();
		for( int i= 0; i < lvlData.planets.Count; i ++ )
		{
			lvlData.planets[i].gameObject.name = "Planet";
			lvlData.planets[i].transform.parent = gameContainer.transform;
			Planet_CS aPlanet_ = lvlData.planets[i].GetComponent<Planet_CS>();

			// planetCode is the planet's index in the level list; link generation tells planets
			// apart by this code.
			aPlanet_.planetCode = i;
			aPlanet_.SetSpaceshipPooling( this.spaceShipsPooling );

			planetsNeutral.Add( aPlanet_ );
			planetsAll.Add( aPlanet_ );
			// Indexing with i matches the planet just added only while planetsNeutral was empty
			// before the loop.
			planetsNeutral[i].gameObject.SetActive( true );
		}
	}
	
	private void PlanetsInitLevel()
	{
		// 5 Teams
		
		// pick random planet, for team i
		// remove it from neutral; add it to used
		// do the same for the neutral team
		for( int i = 1; i < 6; i ++ )
		{
			// The integer Random.Range excludes its upper bound, so the index always lies inside
			// the shrinking neutral list; five claims need at least five planets.
			int planetNeutralIndex = Random.Range( 0, planetsNeutral.Count );
			Planet_CS planetRandom = planetsNeutral[ planetNeutralIndex ] ;
			
			string teamName = "Team_"+i;
			
			// init teamdata
			TeamData_CS teamDataNew = (TeamData_CS)Instantiate( teamData );
			teamDataNew.transform.parent = gameContainer.transform; 
			teamDataNew.gameObject.SetActive(true);
			teamDataNew.team = teamName;
			teamDataNew.playerTeam = playerTeam;
			// Each playing team starts with 10 ships, can reach 20 and gains 2 new ships per
			// planet.
			teamDataNew.initialFleetDim = 10;
			teamDataNew.fleetDimMax = 20;
			teamDataNew.newShipsPerPlanet = 2;
			teamDataNew.difficultyLevel = this.difficulty;
			teamDataNew.SetCameraManager( gameCamera );
			teamDataNew.gameController = this;
			teamDataNew.teamInfoLabel = teamInfoLabels[i-1];
			teamDataNew.InitSet();

			teamDataList.Add( teamDataNew );
			
			TeamManager_CS teamManager_ = teamDataNew.GetComponent<TeamManager_CS>();
			teamManager_.gameController = this;
			teamManager_.InitialInit();

			planetRandom.InitialSet( teamDataNew );
			this.planetsUsed.Add( planetRandom );
			// Removing the claimed planet stops two teams from getting the same one and leaves
			// only unclaimed planets for the neutral loop below.
			this.planetsNeutral.Remove( planetRandom );


			// set player data
			if( teamName == playerTeam )
			{
				playerTeamData = teamDataNew;
				guiController.SetTeamData( playerTeamData );
			}

		}

		
		// Each leftover planet gets a separate team data instance named "Team_0", capped at 10
		// ships with no new ships; unlike the five teams it gets no info label and no InitSet
		// call.
		for( int i = 0; i < planetsNeutral.Count; i ++ )
		{
			string teamName = "Team_"+0;
			// init teamdata
			TeamData_CS teamDataNew = (TeamData_CS)Instantiate( teamData );
			teamDataNew.transform.parent = gameContainer.transform; 
			teamDataNew.gameObject.SetActive(true);
			teamDataNew.team = teamName;
			teamDataNew.initialFleetDim = 10;
			teamDataNew.fleetDimMax = 10;
			teamDataNew.newShipsPerPlanet = 0;
			teamDataNew.difficultyLevel = this.difficulty;
			teamDataNew.SetCameraManager( gameCamera );
			teamDataNew.gameController = this;
			teamDataNew.playerTeam = playerTeam;

			this.planetsNeutral[i].InitialSet( teamDataNew );

			TeamManager_CS teamManager_ = teamDataNew.GetComponent<TeamManager_CS>();
			teamManager_.gameController = this;
			teamManager_.InitialInit();
		}
	}
	
	
	// =================================================================================
	// main functions
	// =================================================================================
	private void InitNewGame()
	{
		// contruct planet grid
		PlanetsGeneration();
		// Must follow PlanetsGeneration: it places and activates the planets that step left
		// inactive, and it sets the camera bounds.
		PlanetsPositions();
		
		// generate links for every planet
		PlanetsLinksGeneration();
		
		// make some planet belong to the players
		PlanetsInit();
		
		gameCamera.SetInitialPos( planetsUsed.Find( item => item.teamData.team == playerTeam ).transform.position ); 
	}
	
	private void PlanetsGeneration()
	{
		for( int p = 0; p < planetsNum; p ++ )
		{
			// instantiate planet
			Transform aPlanetNew = (Transform)Instantiate( aPlanet );
			aPlanetNew.gameObject.name = "Planet";
			aPlanetNew.parent = gameContainer.transform;
			
			Planet_CS aPlanet_ = aPlanetNew.GetComponent<Planet_CS>();
			aPlanet_.planetCode = p;

			aPlanet_.SetSpaceshipPooling( this.spaceShipsPooling );
			
			// enqueue all planets
			planetsNeutral.Add( aPlanet_ );
			planetsAll.Add( aPlanet_ );
			// Kept hidden until PlanetsPositions gives the planet a place.
			planetsNeutral[p].gameObject.SetActive( false );
		}
	}
	
	private void PlanetsPositions()
	{
		bool makingGrid = false;
		
		int rowNum = 1;
		// Ring r has radius 4.5*r, squashed to 0.7 vertically, and holds 2 more planets than the
		// ring inside it; 18 planets fill rings of 4, 6 and 8 exactly, and 10, 28 and 40 also end
		// on a full ring.
		int planetsInRow = 4;
		float distUnitLocal = 4.5f;
		
		int i = 0;

		float ringScaleY = 0.7f;
		float noisePos = 0.2f;
		
		while(!makingGrid)
		{
			// Planets on a ring are spaced evenly from a random start angle in [0, π), and each
			// axis gets up to 0.2 of random noise.
			float stepAngle = 2*Mathf.PI/planetsInRow;
			float angle = Random.Range(0f, Mathf.PI );
			
			for(int c = 0; c < planetsInRow; c ++ )
			{
				float xPos = distUnitLocal*rowNum*Mathf.Cos( angle ) + Random.Range( -noisePos, noisePos );
				float yPos = distUnitLocal*rowNum*Mathf.Sin( angle )*ringScaleY + Random.Range( -noisePos, noisePos );

				planetsNeutral[i].transform.position = new Vector3( xPos, yPos, planetsNeutral[c].transform.position.z );
				planetsNeutral[i].gameObject.SetActive(true);

				i ++;
				
				if(i == planetsNeutral.Count)
				{
					// Setting c ends the inner loop once every planet is placed, and makingGrid
					// ends the outer loop.
					c = planetsInRow;
					makingGrid = true;
				}
				
				angle += stepAngle;
			}
			
			planetsInRow += 2;
			rowNum ++;
		}
		SetCameraBounds(this.planetsNeutral);
	}
	
	private void PlanetsLinksGeneration()
	{
		// First pass: each planet gets outgoing links to its 2 nearest planets that it hasn't
		// already picked and that don't already link to it.
		for(int p = 0; p < planetsNeutral.Count; p++ )
		{
			Planet_CS aPlanet_ = planetsNeutral[p];
		
			int numConnect = 2;
			List<Planet_CS> planetLinks = new List<Planet_CS>();
			planetLinks.Add( aPlanet_ );
			for(int n = 0; n < numConnect; n++)
			{
				float lengthCmp = 100000f;
				Planet_CS planetCompared= null; 
				for(int t = 0; t < planetsNeutral.Count; t++ )
				{
					Planet_CS aPlanetNext_ = planetsNeutral[t];
					
					if( aPlanetNext_.planetCode != aPlanet_.planetCode && planetLinks.Count > 0 ) 
					{
						bool haveLink = false;
						for(int q = 0; q < planetLinks.Count; q++ )
						{
							if( planetLinks[q].planetCode == aPlanetNext_.planetCode )
							{
								haveLink = true;
							}
						}
						// Skips a candidate that already links to this planet, so a pair never
						// ends up linked in both directions.
						for(int m = 0; m < aPlanetNext_.planetsLinks.Count; m++ )
						{
							if( aPlanetNext_.planetsLinks[m].planetCode == aPlanet_.planetCode )
							{
								haveLink = true;
							}
						}
						
						if( !haveLink )
						{
							Vector2 distDif = new Vector2( aPlanetNext_.transform.position.x, aPlanetNext_.transform.position.y) - new Vector2(aPlanet_.transform.position.x, aPlanet_.transform.position.y);
							// Because of <=, a later planet at the same distance replaces an
							// earlier one.
							if( Mathf.Abs(distDif.magnitude) <= lengthCmp)
							{
								lengthCmp = Mathf.Abs(distDif.magnitude);
								planetCompared = aPlanetNext_;
							}
						}
					}
				}
				
				planetLinks.Add( planetCompared );
			}
			
			// Removes the seed entry so only the chosen neighbours are stored as links.
			planetLinks.Remove(aPlanet_);
			for( int l = 0; l < planetLinks.Count; l++ )
			{
				aPlanet_.planetsLinks.Add(planetLinks[l]);
				// planetsLinks holds outgoing links and planetsLinksOrigin holds the matching
				// incoming ones, so both sides stay in step.
				planetLinks[l].planetsLinksOrigin.Add( aPlanet_ );
			}
		}
		
		// for planets with no origin connections
		int numConnect_ = 2;
		// Second pass: each planet that no other planet links to gets 2 incoming links from its
		// nearest planets within 1000 units that aren't linked to it either way.
		for(int p = 0; p < planetsNeutral.Count; p++ )
		{
			Planet_CS aPlanet_ = planetsNeutral[p];
			
			
			if(planetsNeutral[p].planetsLinksOrigin.Count == 0)
			{
				
				for(int n = 0; n < numConnect_ ; n++)
				{
					float lengthCmp = 1000f;
					Planet_CS planetCompared= null; 
					
					for(int t = 0; t < planetsNeutral.Count; t++ )
					{
						Planet_CS aPlanetNext_ = planetsNeutral[t];
						
						if( aPlanetNext_.planetCode != aPlanet_.planetCode ) 
						{
							bool haveLink = false;
							
							for(int m = 0; m < aPlanetNext_.planetsLinks.Count; m++ )
							{
								if( aPlanetNext_.planetsLinks[m].planetCode == aPlanet_.planetCode )
								{
									haveLink = true;
								}
							}
							
							for(int m = 0; m < aPlanet_.planetsLinks.Count; m++ )
							{
								if( aPlanet_.planetsLinks[m].planetCode == aPlanetNext_.planetCode )
								{
									haveLink = true;
								}
							}
							
							if( !haveLink )
							{
								Vector2 distDif = new Vector2( aPlanetNext_.transform.position.x, aPlanetNext_.transform.position.y) - new Vector2(aPlanet_.transform.position.x, aPlanet_.transform.position.y);
								if( Mathf.Abs(distDif.magnitude) <= lengthCmp)
								{
									lengthCmp = Mathf.Abs(distDif.magnitude);
									planetCompared = aPlanetNext_;
								}
							}
						}
					}
					// The direction is reversed from the first pass: the neighbour gains an
					// outgoing link to this planet.
					planetCompared.planetsLinks.Add(aPlanet_);
					aPlanet_.planetsLinksOrigin.Add( planetCompared );
				}
			}
		}
	}
	
	/// <summary>
	/// Same team assignment as PlanetsInitLevel, run on the generated galaxy after positions and
	/// links exist.
	/// </summary>
	private void PlanetsInit()
	{
		// 5 Teams
		for( int i = 1; i < 6; i ++ )
		{
			int planetNeutralIndex = Random.Range( 0, planetsNeutral.Count );
			Planet_CS planetRandom = planetsNeutral[ planetNeutralIndex ] ;
			
			string teamName = "Team_"+i;
			
			// init teamdata
			TeamData_CS teamDataNew = (TeamData_CS)Instantiate( teamData );
			teamDataNew.transform.parent = gameContainer.transform; 
			teamDataNew.gameObject.SetActive(true);
			teamDataNew.team = teamName;
			teamDataNew.playerTeam = playerTeam;
			teamDataNew.initialFleetDim = 10;
			teamDataNew.fleetDimMax = 20;
			teamDataNew.newShipsPerPlanet = 2;
			teamDataNew.difficultyLevel = this.difficulty;
			teamDataNew.SetCameraManager( gameCamera );
			teamDataNew.gameController = this;
			teamDataNew.teamInfoLabel = teamInfoLabels[i-1];
			teamDataNew.InitSet();
			
			teamDataList.Add( teamDataNew );
			
			TeamManager_CS teamManager_ = teamDataNew.GetComponent<TeamManager_CS>();
			teamManager_.gameController = this;
			teamManager_.InitialInit();
			
			planetRandom.InitialSet( teamDataNew );
			this.planetsUsed.Add( planetRandom );
			this.planetsNeutral.Remove( planetRandom );
			
			// set player data
			if( teamName == playerTeam )
			{
				playerTeamData = teamDataNew;
				guiController.SetTeamData( playerTeamData );
			}
		}
		
		
		for( int i = 0; i < planetsNeutral.Count; i ++ )
		{
			string teamName = "Team_"+0;
			// init teamdata
			TeamData_CS teamDataNew = (TeamData_CS)Instantiate( teamData );
			teamDataNew.transform.parent = gameContainer.transform; 
			teamDataNew.gameObject.SetActive(true);
			teamDataNew.team = teamName;
			teamDataNew.initialFleetDim = 10;
			teamDataNew.fleetDimMax = 10;
			teamDataNew.newShipsPerPlanet = 0;
			teamDataNew.difficultyLevel = this.difficulty;
			teamDataNew.SetCameraManager( gameCamera );
			teamDataNew.gameController = this;
			teamDataNew.playerTeam = playerTeam;
			
			this.planetsNeutral[i].InitialSet( teamDataNew );
			
			TeamManager_CS teamManager_ = teamDataNew.GetComponent<TeamManager_CS>();
			teamManager_.gameController = this;
			teamManager_.InitialInit();
		}
	}
	
	
	
	
	// ---------------------------------
	// INTERACTION
	// ---------------------------------
	public void SimpleTap( Vector2 tapPos )
	{
		// Ships carry their team name as tag; only objects named "Ship" under the player's tag are
		// sent to the tap position.
		GameObject[] spaceShips = GameObject.FindGameObjectsWithTag( playerTeam );

		for ( int s = 0; s< spaceShips.Length; s++)
		{ 
			if( spaceShips[s].name == "Ship")
			{
				spaceShips[s].GetComponent<SpaceShip_CS>().MoveTo(tapPos);
			}
		}
	}
	
	
	// ---------------------------------
	// GETS AND SETS
	// ---------------------------------
	public int GetDifficulty() { return this.difficulty; }
}
