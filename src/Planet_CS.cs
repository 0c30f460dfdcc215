/*
 * A planet owned by a team: it regains life on a timer, spawns ships from a pool up to the team's
 * fleet cap, draws coloured lines to the planets it links to, and changes owner when damage
 * empties its life. InitialSet starts the repeating timers Recharge, UpdateFleet and SetColors,
 * plus a single delayed CreateLinks. SetPlanet sets the owner and reschedules CheckDefende or
 * ResetUnderAttack to suit it. SetSpaceshipPooling must be called before UpdateFleet first runs,
 * which can be as soon as 0.05 s after InitialSet. planetsLinks holds outgoing links;
 * planetsLinksOrigin holds planets linking here and drives colouring and conquest.
 */
using UnityEngine;
using System.Collections.Generic;

public class Planet_CS : MonoBehaviour {
	
	public TextMesh lifeLabel;
	public SpriteRenderer planetSprite;
	private float life;
	/// <summary>
	/// Worked out as lifeMaxDef + 50 * (health - 1); for example, health 3 gives 1100.
	/// </summary>
	private float lifeMax = 1000;
	private float lifeMaxDef = 1000;
	/// <summary>
	/// Last team health applied by SetLife, so each rise in health adds bonus life only once.
	/// </summary>
	private int prevHealth;


	public int planetCode = 0;
	public List<Planet_CS> planetsLinks = new List<Planet_CS>();
	public List<Planet_CS> planetsLinksOrigin = new List<Planet_CS>();
	private	List<PlanetsLinkLine_CS> planetsLinksLines = new List<PlanetsLinkLine_CS>();
	
	private float rechargeTimeStep = 0.5f;
	/// <summary>
	/// Life added every rechargeTimeStep. The player's team keeps 2; other teams get a value set by
	/// difficulty in InitialSet.
	/// </summary>
	private int rechargeValue = 2;
	public TeamData_CS teamData;

	public SpaceShip_CS spaceShipPrefab;

	Color32 grigioScuro = new Color32(104,104,104,255);
	Color32 grigioChiaro = new Color32(104,104,104,255);
	Color32 azzurroScuro = new Color32(0,117,177,255);
	Color32 azzurroChiaro = new Color32(0,204,255,255);
	Color32 violaScuro = new Color32(129,59,199,255);
	Color32 violaChiaro = new Color32(204,153,255,255);
	Color32 gialloScuro = new Color32(169,109,0,255);
	Color32 gialloChiaro = new Color32(255,174,25,255);
	Color32 verdeScuro = new Color32(0,111,0,255);
	Color32 verdeChiaro = new Color32(0,211,0,255);
	Color32 rossoScuro = new Color32(154,0,42,255);
	Color32 rossoChiaro = new Color32(242,2,67,255);

	/// <summary>
	/// Scales RGB for non-player planets and lines; for example, a channel of 177/255 becomes about
	/// 0.21.
	/// </summary>
	float noTeamColorMult = 0.3f;

	/// <summary>
	/// Set by AddDamage. For owners other than Team_0, ResetUnderAttack clears it every 2 s; for
	/// Team_0 that timer is cancelled, so it stays set until the next SetPlanet.
	/// </summary>
	private bool underAttack = false;

	private SpaceShipsPooling_CS spaceShipsPooling;

	public PlanetsLinkLine_CS planetsLinkLine;

	List<SpaceShip_CS> spaceShips = new List<SpaceShip_CS>(); 

	public PlanetEnergyBar_CS energyBar;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Difficulty scales recharge only for teams other than the player's. Example: difficulty 2
	/// gives 4 per 0.5 s, which is 8 life per second; difficulty 4 gives 5.
	/// </summary>
	public void InitialSet (TeamData_CS teamDataRec) {
		SetPlanet (teamDataRec);

		if (teamData.team != teamData.playerTeam) {
			if (teamData.difficultyLevel == 0) {
				rechargeValue = 1;
			} else if (teamData.difficultyLevel == 1) {
				rechargeValue = 2;
			} else if (teamData.difficultyLevel == 2) {
				rechargeValue = 4;
			} else if (teamData.difficultyLevel == 3) {
				rechargeValue = 8;
			} else if (teamData.difficultyLevel == 4) {
				rechargeValue = 5;
			}
		}

		InvokeRepeating("Recharge", rechargeTimeStep, rechargeTimeStep);

		// Team_0 planets spawn every 4 s instead of every 1 s; the random first delay staggers
		// planets.
		float updateFleetTimeStep = 1f;
		if (teamData.team == "Team_0") {
			updateFleetTimeStep = 4;
		}
		float updateFleetDelay = Random.Range (0.05f, 0.25f);
		InvokeRepeating("UpdateFleet", updateFleetDelay, updateFleetTimeStep);

		InvokeRepeating("SetColors", 0.1f, 1f);
		Invoke ("CreateLinks", 0.1f);
	}

	public void SetSpaceshipPooling (SpaceShipsPooling_CS spaceShipsPoolingRec) {
		spaceShipsPooling = spaceShipsPoolingRec;
	}

	/// <summary>
	/// Runs only while Team_0 owns the planet. It collects colliders named Ship within radius 2
	/// whose tag is not Team_0, then tells every ship in the team to defend against them, or to
	/// stop if none are found.
	/// </summary>
	void CheckDefende () {
		Collider2D[] collider2DArray = Physics2D.OverlapCircleAll(transform.position, 2);
		spaceShips = new List<SpaceShip_CS>();

		for (int i=0; i < collider2DArray.Length; i++) {
			if (collider2DArray[i].name == "Ship") {
				if (collider2DArray[i].tag != "Team_0") {					
					SpaceShip_CS spaceShipRec = collider2DArray[i].GetComponent<SpaceShip_CS>();
					if (spaceShipRec != null) {
						spaceShips.Add(spaceShipRec);	
					}
				}
			}
		}
		
		if (spaceShips.Count > 0) {
			for (int j=0; j < teamData.spaceShips.Count; j++) {
				teamData.spaceShips[j].Defend(spaceShips, this);
			}
		} else {
			for (int j=0; j < teamData.spaceShips.Count; j++) {
				teamData.spaceShips[j].StopDefend();
			}
		}
	}

	void ResetUnderAttack () {
		underAttack = false;
	}

	public bool IsUnderAttack () {
		return underAttack;
	}

	/// <summary>
	/// Example: health 2 gives lifeMax 1050; life 1049 plus 2 is clamped to 1050.
	/// </summary>
	void Recharge () {
		
		lifeMax = lifeMaxDef + 50 * (teamData.health - 1);
		
		life += rechargeValue;
		if (life > lifeMax) {
			life = lifeMax;
		}
		SetLife();
	}
	
	/// <summary>
	/// The health bonus is added after Recharge's clamp, so life can sit above lifeMax until the
	/// next Recharge.
	/// </summary>
	void SetLife () {
		
		if (teamData.health > prevHealth) {
			life += 50 * (teamData.health - prevHealth);
			prevHealth = teamData.health;
		}	
		
		lifeLabel.text = "" + (int)life;
		
		energyBar.SetValue(life/lifeMax);
	}
	
	/// <summary>
	/// Each axis gets a random offset of 0.4 to 0.7 with a random sign, putting the ship in one of
	/// four quadrants around the planet. The ship is parented to the planet so localPosition is
	/// relative to it, then reparented to the team, which keeps its world position.
	/// </summary>
	void UpdateFleet () {
			if (teamData.GetFleetDim() < teamData.GetFleetDimMax()) {
				
				SpaceShip_CS spaceShipRec = spaceShipsPooling.GetSpaceShip();
				
				spaceShipRec.spaceshipsPooling = spaceShipsPooling;
					
				spaceShipRec.transform.parent = transform;
				
				float xSymm = 1;
				if (Random.value > 0.5f) {
					xSymm = -1;
				}
				
				float ySymm = 1;
				if (Random.value > 0.5f) {
					ySymm = -1;
				}
				
				Vector2 spawnPos = new Vector2 (Random.Range (0.4f, 0.7f) * xSymm, Random.Range (0.4f, 0.7f) * ySymm);
	
				spaceShipRec.transform.localPosition = new Vector3(spawnPos.x, spawnPos.y, 0);
				spaceShipRec.gameObject.layer = LayerMask.NameToLayer ("SpaceShips" + teamData.team);
				spaceShipRec.gameObject.SetActive(true);
				spaceShipRec.transform.parent = teamData.transform;

				spaceShipRec.SetSpaceship(teamData);
				spaceShipRec.MoveTo(transform.position);
				spaceShipRec.NotDefend();

				// Ship life depends on the owner: 10 for Team_0, which also guards this planet, 20
				// for the player, 25 for others.
				if (teamData.team == "Team_0") {
					spaceShipRec.life = 10;
					spaceShipRec.DefendAPlanet(this);
				} else if (teamData.team == teamData.playerTeam) {
					spaceShipRec.life = 20;
				} else {
					spaceShipRec.life = 25;
				}
				
				teamData.AddAShip(spaceShipRec);
			}
	}
	
	/// <summary>
	/// Draws one line per planetsLinks entry in the owner's colour. Non-player lines are dimmed,
	/// and at difficulty 4 their alpha is 0. Unlike AddAnExitLink, it does not touch
	/// planetsLinksOrigin.
	/// </summary>
	void CreateLinks () {		
		for (int i=0; i < planetsLinks.Count; i++) {
			PlanetsLinkLine_CS planetsLinkLineRec = (PlanetsLinkLine_CS)Instantiate (planetsLinkLine);
			
			Color lineColor;
			switch (teamData.team) {
				case "Team_0":
					lineColor = grigioScuro;
					break;
				case "Team_1":
					lineColor = azzurroScuro;
					break;
				case "Team_2":
					lineColor = violaScuro;
					break;
				case "Team_3":
					lineColor = gialloScuro;
					break;
				case "Team_4":
					lineColor = verdeScuro;
					break;
				case "Team_5":
					lineColor = rossoScuro;
					break;
				default:
					lineColor = grigioScuro;
					break;
			}
			
			
			if (teamData.team != teamData.playerTeam) {
				if (teamData.difficultyLevel == 4) {
					lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, 0f);
				} else {
					lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, lineColor.a);
				}
			}
			
			planetsLinkLineRec.SetLink(transform.position, planetsLinks[i].transform.position, lineColor);
			planetsLinkLineRec.transform.parent = transform;
			planetsLinkLineRec.gameObject.SetActive(true);
			
			planetsLinksLines.Add(planetsLinkLineRec);
		}
	}

	/// <summary>
	/// Records the link on both planets, outgoing here and incoming on planetRec, so SetColors and
	/// AddDamage on planetRec can see this planet.
	/// </summary>
	public void AddAnExitLink (Planet_CS planetRec) {
		PlanetsLinkLine_CS planetsLinkLineRec = (PlanetsLinkLine_CS)Instantiate (planetsLinkLine);
			
		Color lineColor;
		switch (teamData.team) {
			case "Team_0":
				lineColor = grigioScuro;
				break;
			case "Team_1":
				lineColor = azzurroScuro;
				break;
			case "Team_2":
				lineColor = violaScuro;
				break;
			case "Team_3":
				lineColor = gialloScuro;
				break;
			case "Team_4":
				lineColor = verdeScuro;
				break;
			case "Team_5":
				lineColor = rossoScuro;
				break;
			default:
				lineColor = grigioScuro;
				break;
		}
		
		
		if (teamData.team != teamData.playerTeam) {
			if (teamData.difficultyLevel == 4) {
				lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, 0f);
			} else {
				lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, lineColor.a);
			}
		}
		planetsLinks.Add (planetRec);
		planetRec.planetsLinksOrigin.Add(this);
		
		planetsLinkLineRec.SetLink(transform.position, planetRec.transform.position, lineColor);
		planetsLinkLineRec.transform.parent = transform;
		planetsLinkLineRec.gameObject.SetActive(true);
			
		planetsLinksLines.Add(planetsLinkLineRec);
	}

	/// <summary>
	/// Recolours existing lines after an owner change, using the same colour rules as CreateLinks.
	/// </summary>
	void UpdateLinks () {
		Color lineColor;
		
		switch (teamData.team) {
			case "Team_0":
				lineColor = grigioScuro;
				break;
			case "Team_1":
				lineColor = azzurroScuro;
				break;
			case "Team_2":
				lineColor = violaScuro;
				break;
			case "Team_3":
				lineColor = gialloScuro;
				break;
			case "Team_4":
				lineColor = verdeScuro;
				break;
			case "Team_5":
				lineColor = rossoScuro;
				break;
			default:
				lineColor = grigioScuro;
				break;
		}

		if (teamData.team != teamData.playerTeam) {
			if (teamData.difficultyLevel == 4) {
				lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, 0f);
			} else {
				lineColor = new Color(lineColor.r * noTeamColorMult, lineColor.g * noTeamColorMult, lineColor.b * noTeamColorMult, lineColor.a);
			}
		}

		for (int i=0; i < planetsLinksLines.Count; i++) {
			planetsLinksLines[i].SetColor (lineColor);
		}
	}

	/// <summary>
	/// Moves the planet from its old team to the new one. A conquered planet starts at half life;
	/// for example, health 1 gives 500. The first assignment starts at full life.
	/// </summary>
	public void SetPlanet (TeamData_CS teamDataRec) {
		bool hasTeamData = false;
		if (teamData != null) {
			hasTeamData = true;
			teamData.RemoveAPlanet (this);
		}
		teamData = teamDataRec;
		teamData.AddAPlanet (this);
		
		gameObject.tag = teamData.team;
		underAttack = false;
		prevHealth = teamData.health;
		lifeMax = lifeMaxDef + 50 * (teamData.health - 1);
		if (hasTeamData) {
			life = lifeMax * 0.5f;
		} else {
			life = lifeMax;
		}
		SetLife ();
		
		Invoke ("SetColors", 0.05f);	
		Invoke ("UpdateLinks", 0.12f);		

		CancelInvoke ("ResetUnderAttack");
		CancelInvoke ("CheckDefende");
		if (teamData.team == "Team_0") {
			float delay = Random.Range (0.05f, 0.2f);
			InvokeRepeating ("CheckDefende", delay, 1f);
		} else {
			float delay = Random.Range (0.05f, 0.25f);
			InvokeRepeating("ResetUnderAttack", delay, 2f);
		}
	}

	/// <summary>
	/// A non-player planet is shown in full colour only if some planet linking into it belongs to
	/// the player; otherwise it is dimmed. Unknown teams keep grigioScuro.
	/// </summary>
	public void SetColors() {
		Color newColor = grigioScuro;
		
		switch (teamData.team) {
			case "Team_0":
				newColor = grigioScuro;
			break;
			
			case "Team_1":
				newColor = azzurroScuro;
			break;
			
			case "Team_2":
				newColor = violaScuro;
			break;
			
			case "Team_3":
				newColor = gialloScuro;
			break;
			
			case "Team_4":
				newColor = verdeScuro;
			break;
			
			case "Team_5":
				newColor = rossoScuro;
			break;
			
			default:
				
			break;
		}
		
		if (teamData.team != teamData.playerTeam) {
			bool isAdjacent = false;
			for (int i=0; i < planetsLinksOrigin.Count; i++) {
				if (planetsLinksOrigin[i].teamData.team == teamData.playerTeam) {
					isAdjacent = true;
				}
			}
			if (!isAdjacent) {
				planetSprite.color = new Color (newColor.r * noTeamColorMult, newColor.g * noTeamColorMult, newColor.b * noTeamColorMult,newColor.a);
				energyBar.SetColor (teamData.team, noTeamColorMult);
			} else {
				planetSprite.color = new Color (newColor.r, newColor.g, newColor.b, newColor.a);
				energyBar.SetColor (teamData.team, 1);
			}
		} else {
			planetSprite.color = new Color (newColor.r, newColor.g, newColor.b, newColor.a);
			energyBar.SetColor (teamData.team, 1);
		}		
	}
		
	/// <summary>
	/// At zero life, the planet changes owner only if the attacker's team has no planets, or a
	/// planet linking here belongs to teamSpaceship. Setting i to Count ends the loop after the
	/// first match. Otherwise life stays at 0.
	/// </summary>
	public void AddDamage (int value, TeamData_CS teamSpaceship, SpaceShip_CS attackerShip) {
		
		life -= value;
		
		if (life <= 0) {
			life = 0;
		
			if (attackerShip.teamData.planets.Count == 0) {
				attackerShip.teamData.PlanetConquered();
				SetPlanet (teamSpaceship);	
			} else {
				for (int i=0; i<planetsLinksOrigin.Count; i++) {
					if (teamSpaceship.team == planetsLinksOrigin[i].GetTeam()) {
						i = planetsLinksOrigin.Count;
						attackerShip.teamData.PlanetConquered();
						SetPlanet (teamSpaceship);	
					}
				}
			}
		}
		
		SetLife();

		// Runs after any conquest above, so a conquered planet comes out marked under attack even
		// though SetPlanet cleared the flag.
		if (!underAttack) {
			underAttack = true;
		}
	}

	public string GetTeam () {
		return teamData.team;
	}
	
}
