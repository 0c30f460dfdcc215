/*
 * Runs one pooled ship unit on repeating timers started with InvokeRepeating rather than per-frame
 * updates. SetSpaceship resets the ship from its team data and difficulty, records its home point
 * and starts four timers: steering (FixedUpdate_2), firing (Fire_2), thrust (MovementUpdate) and
 * sprite rotation (UpdateDirection). The steering and defence methods write a unit direction into
 * force2D and a point into targetPos, and MovementUpdate and UpdateDirection read these. Defend
 * starts a second timer set that takes its targets from a list supplied by the caller. AddDamage
 * accumulates hits until a health threshold is passed, then returns the ship to the pool, so
 * SetSpaceship must run again before the ship is reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpaceShip_CS : MonoBehaviour
{
	/// <summary>
	/// Base values that SetSpaceship copies into life and firePower before applying the difficulty
	/// multipliers.
	/// </summary>
	public int lifeDef = 10;
	public int firePowerDef = 2;
	/// <summary>
	/// Point the ship steers toward while not idle; UpdateDirection also faces it when there is no
	/// close target.
	/// </summary>
	private Vector2 targetPos;
	private bool isIdle = true;
	public Transform spriteContainer;
	/// <summary>
	/// Scan radii for FindTarget: 0.5 for normal teams and 1.5 for "Team_0".
	/// </summary>
	private float targetRange = 0.5f;
	private float targetRangeNeutral = 1.5f;
	/// <summary>
	/// Ship-to-ship firing distance; planets are hit from four times this value. Defend triples it,
	/// and SetSpaceship restores the default.
	/// </summary>
	private float targetFireRange = 0.3f;
	private float targetFireRangeDefault = 0.3f;
	/// <summary>
	/// Repeat intervals in seconds for the steering, thrust and firing timers.
	/// </summary>
	private float updateTime = 0.35f;
	private float movementUpdateTime = 0.2f;
	private float fireUpdateTime = 1f;
	public GameObject targetObj;
	public string team;
	public SpriteRenderer spaceshipSprite;
	public TeamData_CS teamData;
	/// <summary>
	/// True while heading home after leaving a target. SetIdle skips recording a new home point
	/// while it is set.
	/// </summary>
	private bool returning = false;
	public int life = 10;
	public int firePower = 2;
	/// <summary>
	/// Hits received since the last SetSpaceship, compared against life plus the team health bonus
	/// in AddDamage.
	/// </summary>
	private float damage;
	/// <summary>
	/// Home point: leaving it by more than 2 units drops the current target, and an idle ship sent
	/// back to it.
	/// </summary>
	private Vector2 originalPos;
	/// <summary>
	/// Unit direction, or zero, that MovementUpdate scales into a physics force on each thrust
	/// tick.
	/// </summary>
	private Vector2 force2D = Vector2.zero;
	public bool planetDef = false;
	public SpaceShipsFireLine_CS spaceShipsFireLine;
	private bool death = false;
	private bool attacking = false;
	public SpaceShipsPooling_CS spaceshipsPooling;
	/// <summary>
	/// Toggled on every FindTarget call, so a real scan happens only on every second firing tick.
	/// </summary>
	private bool findTargetFlag = false;
	private Planet_CS aPlanet;
	/// <summary>
	/// Candidate targets for FireDefend, supplied by Defend.
	/// </summary>
	public List<SpaceShip_CS> spaceShips;
	public bool defendMode;
	public bool findT = false;
	public bool foundT = false;
	public bool check_1 = false;
	/// <summary>
	/// Darker team colours are picked by the team switch in SetSpaceship.
	/// </summary>
	private Color32 grigioScuro = new Color32(104, 104, 104, 255);
	private Color32 grigioChiaro = new Color32(104, 104, 104, 255);
	private Color32 azzurroScuro = new Color32(0, 117, 177, 255);
	private Color32 azzurroChiaro = new Color32(0, 204, 255, 255);
	private Color32 violaScuro = new Color32(129, 59, 199, 255);
	private Color32 violaChiaro = new Color32(204, 153, 255, 255);
	private Color32 gialloScuro = new Color32(169, 109, 0, 255);
	private Color32 gialloChiaro = new Color32(255, 174, 25, 255);
	private Color32 verdeScuro = new Color32(0, 111, 0, 255);
	private Color32 verdeChiaro = new Color32(0, 211, 00, 255);
	private Color32 rossoScuro = new Color32(154, 0, 42, 255);
	private Color32 rossoChiaro = new Color32(242, 2, 67, 255);

	void Start ()
	{
		
	}

	public void SetSpaceship (TeamData_CS teamDataRec)
	{
		// Timers from both the defence set and the attack set are cancelled, so a pooled ship
		// never keeps timers from its previous use.
		CancelInvoke ("FireDefend");
		CancelInvoke ("FixedUpdateDefend");
		CancelInvoke ("MovementUpdate");
		CancelInvoke ("UpdateDirection");
		
		
		CancelInvoke ("Fire_2");
		CancelInvoke ("FixedUpdate_2");
		CancelInvoke ("MovementUpdate");
		CancelInvoke ("UpdateDirection");
		
		defendMode = false;
		death = false;
		isIdle = false;
		returning = false;
		
		// targetPos starts at the current position, so UpdateDirection has a defined point to face
		// before any order arrives.
		targetPos = new Vector2 (transform.position.x, transform.position.y);
		teamData = teamDataRec;
		team = teamDataRec.team;
		// The tag and the name "Ship" are what FindTarget checks on colliders to tell enemy ships
		// from friendly ones.
		gameObject.tag = teamDataRec.team;
		name = "Ship";
		damage = 0;
		targetFireRange = targetFireRangeDefault;
		planetDef = false;
		aPlanet = null;
		
		spaceShipsFireLine.gameObject.SetActive (false);
		
		targetObj = null;
		life = lifeDef;
		firePower = firePowerDef;
		// Non-player teams scale both stats by the difficulty level: 1 gives x2, 2 gives x3, 3
		// gives x6 and 4 gives x4. With lifeDef 10 at level 3, life becomes 60.
		if (teamData.team != teamData.playerTeam) {		
			if (teamData.difficultyLevel != 0) {
				if (teamData.difficultyLevel == 1) {				
					life = life * 2;
					firePower = firePower * 2;
				} else if (teamData.difficultyLevel == 2) {				
					life = life * 3;
					firePower = firePower * 3;
				} else if (teamData.difficultyLevel == 3) {				
					life = life * 6;
					firePower = firePower * 6;
				} else if (teamData.difficultyLevel == 4) {				
					life = life * 4;
					firePower = firePower * 4;
				}
			}
		}
		if (teamData.team == teamData.playerTeam) {
			if (teamData.difficultyLevel == 0) {
				// The player team at difficulty 0 gets triple stats: 10 + 10*2 = 30.
				life = life + life * 2;
				firePower = firePower + firePower * 2;
			}
		}
		switch (teamData.team) {
		case "Team_0":
			spaceshipSprite.color = grigioScuro;
			break;
		case "Team_1":
			spaceshipSprite.color = azzurroScuro;
			break;
		case "Team_2":
			spaceshipSprite.color = violaScuro;
			break;
		case "Team_3":
			spaceshipSprite.color = gialloScuro;
			break;
		case "Team_4":
			spaceshipSprite.color = verdeScuro;
			break;
		case "Team_5":
			spaceshipSprite.color = rossoScuro;
			break;
		default:
			spaceshipSprite.color = grigioScuro;
			break;
		}
		
		// isIdle and returning were just cleared, so SetIdle records the current position as home
		// and marks the ship idle.
		SetIdle();
		
		// Only non-"Team_0" ships get the timers. Random phase delays spread the timer calls of
		// many ships over different moments.
		if (team != "Team_0") {
			rigidbody2D.isKinematic = false;
			float phaseDelay = Random.Range (0.05f, 0.3f);
			InvokeRepeating ("Fire_2", phaseDelay, fireUpdateTime);
			phaseDelay = Random.Range (0.05f, 0.3f);
			InvokeRepeating ("FixedUpdate_2", phaseDelay, updateTime);
			phaseDelay = Random.Range (0.05f, 0.3f);
			InvokeRepeating ("MovementUpdate", phaseDelay, movementUpdateTime);
			phaseDelay = Random.Range (0.05f, 0.1f);
			InvokeRepeating ("UpdateDirection", phaseDelay, 0.1f);
		} else {
			rigidbody2D.isKinematic = true;
		}
	}
	
	public void Defend (List<SpaceShip_CS> spaceShipsRec, Planet_CS planetRec)
	{
		// The list and the planet are replaced on every call, but the timers are only restarted on
		// the first call until defendMode is cleared.
		spaceShips = spaceShipsRec;
		aPlanet = planetRec;
		if (defendMode == false) {
			CancelInvoke ("FireDefend");
			CancelInvoke ("FixedUpdateDefend");
			CancelInvoke ("MovementUpdate");
			CancelInvoke ("UpdateDirection");
			
			defendMode = true;
			rigidbody2D.isKinematic = false;
			// With the default 0.3 this gives 0.9 as the firing distance while defending.
			targetFireRange = targetFireRangeDefault * 3;
			float phaseDelay = Random.Range (0.05f, 0.3f);
			InvokeRepeating ("FireDefend", phaseDelay, fireUpdateTime);
			// Each timer starts 0.1 s after the previous one, so they never all begin on the same
			// tick.
			InvokeRepeating ("FixedUpdateDefend", phaseDelay + 0.1f, updateTime);
			InvokeRepeating ("MovementUpdate", phaseDelay + 0.2f, movementUpdateTime);
			InvokeRepeating ("UpdateDirection", phaseDelay + 0.3f, 0.1f);
		}
	}

	public void  StopDefend ()
	{
		// Clearing the flag does not stop the defence timers. FixedUpdateDefend then steers home
		// and cancels them itself once near the planet.
		defendMode = false;
	}

	void  MovementUpdate ()
	{
		// For example, teamData.speed 5 gives 50 * 0.2 * 1.5 = 15 per tick. A zero force2D adds no
		// force.
		var acc = 50 * movementUpdateTime * (1 + teamData.speed * 0.1f);
		rigidbody2D.AddForce (force2D * acc, ForceMode2D.Force);
	}

	/// <summary>
	/// Runs only after Defend and reads aPlanet, so Defend must have supplied a planet.
	/// </summary>
	void  FixedUpdateDefend ()
	{
		// After StopDefend the ship heads back to the planet. Within 1.2 units it cancels its own
		// defence timers and turns kinematic to hold still.
		if (defendMode == false) {
			var veloc = Vector2.zero;
			var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
			targetPos = new Vector2 (aPlanet.transform.position.x, aPlanet.transform.position.y);
			veloc = targetPos - spaceShipPos;
			var moveVector = veloc.normalized;
			force2D = moveVector;
			if (veloc.magnitude < 1.2f) {
				CancelInvoke ("FireDefend");
				CancelInvoke ("FixedUpdateDefend");
				CancelInvoke ("MovementUpdate");
				CancelInvoke ("UpdateDirection");
				rigidbody2D.isKinematic = true;
				spaceShipsFireLine.gameObject.SetActive (false);
				attacking = false;
			} 
		} else if (targetObj != null) { 
			rigidbody2D.isKinematic = false;
			var veloc = Vector2.zero;
			var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
			targetPos = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
			veloc = targetPos - spaceShipPos;
			var moveVector = veloc.normalized;
			force2D = moveVector;	
		} else {
			var veloc = Vector2.zero;
			var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
			targetPos = new Vector2 (aPlanet.transform.position.x, aPlanet.transform.position.y);
			veloc = targetPos - spaceShipPos;
			var moveVector = veloc.normalized;
			force2D = moveVector;
			
			spaceShipsFireLine.gameObject.SetActive (false);
			attacking = false;
		}
	}

	void  FixedUpdate_2 ()
	{
		// A target that was pooled or disabled is dropped before any steering reads it.
		if (targetObj != null) {
			if (!targetObj.activeInHierarchy) {
				targetObj = null;
			}
		}
		var veloc = Vector2.zero;
		if (teamData.team == "Team_0") { 
			// "Team_0" ships only steer while guarding a planet: toward the target if active,
			// otherwise back to the planet.
			if (planetDef && aPlanet != null) {
				if (targetObj != null) {
					if (targetObj.activeInHierarchy) {
						var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
						targetPos = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
						veloc = targetPos - spaceShipPos;
						var moveVector = veloc.normalized;
						force2D = moveVector;
					} else {
						var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
						targetPos = new Vector2 (aPlanet.transform.position.x, aPlanet.transform.position.y);
						veloc = targetPos - spaceShipPos;
						var moveVector = veloc.normalized;
						force2D = moveVector;
					}
				} else {
					var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
					targetPos = new Vector2 (aPlanet.transform.position.x, aPlanet.transform.position.y);
					veloc = targetPos - spaceShipPos;
					var moveVector = veloc.normalized;
					force2D = moveVector;
				}
				
			}
		} else {
			if (isIdle == false) {
				var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
				veloc = targetPos - spaceShipPos;
				
				// sqrMagnitude 0.06 is a distance of about 0.245. Closer than that counts as
				// arrival.
				if (veloc.sqrMagnitude > 0.06f) {
					var moveVector = veloc.normalized;
					force2D = moveVector;
				} else {
					// returning is cleared first so that SetIdle records the arrival point as the
					// new home, which can be off by the ±0.2 jitter from MoveTo.
					returning = false;
					SetIdle ();
				}
			} else if (targetObj != null) {
				if (targetObj.activeInHierarchy) {
					var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
					var origPos = originalPos - spaceShipPos;
					
					// A chase that takes the ship more than 2 units from home drops the target and
					// starts one return trip. The returning flag stops MoveTo from being repeated
					// on every tick.
					if (origPos.magnitude > 2) {
						if (returning == false) {
							targetObj = null;
							returning = true;
							MoveTo (originalPos);
						}
					} else {
						// This local shadows the field, so chasing leaves the stored targetPos
						// unchanged.
						var targetPos = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
						veloc = targetPos - spaceShipPos;
						var moveVector = veloc.normalized;
						force2D = moveVector;
					}
				}
			} else {
				var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
				var origPos = originalPos - spaceShipPos;
				// An idle ship with no target that has drifted more than 0.1 from home is sent
				// back to it.
				if (origPos.magnitude > 0.1f && returning == false) {
					targetObj = null;
					returning = true;
					MoveTo (originalPos);
				}
			}
		}
	}

	private void  UpdateDirection ()
	{
		var p2Direction = targetPos;
		
		if (targetObj != null) {
			if (targetObj.activeInHierarchy) {
				var spaceShipPos = new Vector2 (transform.position.x, transform.position.y);
				var targetObjPos = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
				var toTarget = targetObjPos - spaceShipPos;
				// Outside defend mode, a target more than 1 unit away is dropped here, and the
				// ship faces targetPos instead.
				if (toTarget.sqrMagnitude > 1 && defendMode == false) {
					targetObj = null;
				} else {
					p2Direction = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
				}
			}
		}
		
		var p1Direction = new Vector2 (transform.position.x, transform.position.y);
		var distanceVector = p2Direction - p1Direction;
		// Atan2 gives the heading in radians; subtracting 90 degrees makes rotation 0 point
		// along +Y. A target straight to the right gives 0 - 90 = -90 degrees.
		var angleToRotate = Mathf.Atan2 (distanceVector.y, distanceVector.x) * Mathf.Rad2Deg - 90.0f;
		spriteContainer.rotation = Quaternion.AngleAxis (angleToRotate, Vector3.forward);
	}


	public void MoveTo (Vector2 posTo)
	{
		isIdle = false;
		var rangeVariation = 0.2f;
		// Each axis gets up to ±0.2 of random offset, so ships sent to the same point spread out
		// around it.
		posTo = new Vector2 (posTo.x + Random.Range (-rangeVariation, rangeVariation), posTo.y + Random.Range (-rangeVariation, rangeVariation));
		targetPos = posTo;
	}

	/// <summary>
	/// The home position is recorded when the ship is set up or a move ends, never on a return trip.
	/// This keeps the point reached by an order as the place the ship guards and comes back to.
	/// </summary>
	public void SetIdle ()
	{
		if (returning == false && isIdle == false) {
			originalPos = new Vector2 (transform.position.x, transform.position.y);
			isIdle = true;
		}
	}

	private void  Fire_2 ()
	{
		// Damage per shot is the ship's firePower plus the team's attack bonus.
		var attack = firePower + teamData.attack;
		// On the ticks with no scan, the target from the previous scan or from SetTarget is kept.
		FindTarget (); 
		if (targetObj != null) {
			if (targetObj.activeInHierarchy) {
				var targetPlanet = targetObj.GetComponent<Planet_CS> ();
				if (targetPlanet != null) { 
					if (targetPlanet.teamData.team != teamData.team) { 
						var direction = new Vector2 (targetPlanet.transform.position.x, targetPlanet.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
						// Planets are hit from four times the ship range, 1.2 with the default. An
						// out-of-range or same-team planet leaves the fire line and attacking as
						// they were.
						if (Mathf.Abs (direction.magnitude) <= targetFireRange * 4) {
							targetPlanet.AddDamage (attack, teamData, this);
							attacking = true;
							// The fire line is only drawn when the camera is zoomed in below 70%
							// of its maximum size.
							if (teamData.GetCameraManager ().GetActualSize () < teamData.GetCameraManager ().GetMaxSize () * 0.7f) {
								spaceShipsFireLine.gameObject.SetActive (true);
								spaceShipsFireLine.SetLink (transform.position, targetPlanet.transform.position, spaceshipSprite.color);
							} else {
								spaceShipsFireLine.gameObject.SetActive (false);
							}
						}
					}
					targetPlanet = null;
				} else {
					var targetShip = targetObj.GetComponent<SpaceShip_CS> ();
					if (targetShip != null) {
						var direction = new Vector2 (targetShip.transform.position.x, targetShip.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
						if (Mathf.Abs (direction.magnitude) <= targetFireRange) {
							if (targetShip.isDeath () == false) {
								targetShip.AddDamage (attack, this); 
								attacking = true;
								if (teamData.GetCameraManager ().GetActualSize () < teamData.GetCameraManager ().GetMaxSize () * 0.7f) {
									spaceShipsFireLine.gameObject.SetActive (true);
									spaceShipsFireLine.SetLink (transform.position, targetShip.transform.position, spaceshipSprite.color);
								} else {
									spaceShipsFireLine.gameObject.SetActive (false);
								}
							} else { 
								spaceShipsFireLine.gameObject.SetActive (false);
								attacking = false;
							}
						} else { 
							spaceShipsFireLine.gameObject.SetActive (false);
							attacking = false;
						}
					} else { 
						spaceShipsFireLine.gameObject.SetActive (false);
						attacking = false;
					}
				}
			} else { 
				spaceShipsFireLine.gameObject.SetActive (false);
				attacking = false;
			}
		} else { 
			spaceShipsFireLine.gameObject.SetActive (false);
			attacking = false;
		}
	}

	private void  FireDefend ()
	{
		var attack = firePower + teamData.attack;
		var targetDistance = 1000f;
		
		// The target is chosen again from scratch on every defence tick, from the supplied list
		// rather than from a physics scan.
		targetObj = null;
		findT = true;
		
		// The nearest listed ship wins, measured from its parent's position, with no team or range
		// filter. With "<=", the later of two equally distant ships is chosen.
		for (int i = 0; i < spaceShips.Count; i++) {
			var direction = new Vector2 (spaceShips [i].transform.parent.transform.position.x, spaceShips [i].transform.parent.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
			if (Mathf.Abs (direction.magnitude) <= targetDistance) {
				targetDistance = Mathf.Abs (direction.magnitude);
				targetObj = spaceShips [i].gameObject;
				foundT = true;
			}
		}
		if (targetObj != null) {
			if (targetObj.activeInHierarchy) {
				var targetShip = targetObj.GetComponent<SpaceShip_CS> ();
				if (targetShip != null) { 
					var direction = new Vector2 (targetShip.transform.position.x, targetShip.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
					if (Mathf.Abs (direction.magnitude) <= targetFireRange) {
						if (targetShip.isDeath () == false) {
							targetShip.AddDamage (attack, this); 
							attacking = true;
							if (teamData.GetCameraManager ().GetActualSize () < teamData.GetCameraManager ().GetMaxSize () * 0.7f) {
								spaceShipsFireLine.gameObject.SetActive (true);
								spaceShipsFireLine.SetLink (transform.position, targetShip.transform.position, spaceshipSprite.color);
							} else {
								spaceShipsFireLine.gameObject.SetActive (false);
							}
						} else { 
							spaceShipsFireLine.gameObject.SetActive (false);
							attacking = false;
						}
					} else { 
						spaceShipsFireLine.gameObject.SetActive (false);
						attacking = false;
					}
				} else { 
					spaceShipsFireLine.gameObject.SetActive (false);
					attacking = false;
				}
			} else { 
				spaceShipsFireLine.gameObject.SetActive (false);
				attacking = false;
			}
		} else { 
			// An empty list ends here, with no target and the fire line hidden.
			spaceShipsFireLine.gameObject.SetActive (false);
			attacking = false;
		}
	}

	public bool  IsAttacking ()
	{
		return attacking;
	}

	public void  SetTarget (GameObject aTarget)
	{
		// Marks the ship as guarding, so FindTarget scans around aPlanet if one is set. The next
		// scan clears this target.
		planetDef = true;
		targetObj = aTarget;
	}

	public void  DefendAPlanet (Planet_CS aPlanetRec)
	{
		planetDef = true;
		// Setting isIdle keeps FixedUpdate_2 from steering toward a stale targetPos.
		isIdle = true;
		aPlanet = aPlanetRec;
	}

	public void  NotDefend ()
	{
		planetDef = false;
		aPlanet = null;
	}
	 
	private void  FindTarget ()
	{	
		if (findTargetFlag) {
			findTargetFlag = false;
			// "Team_0" ships scan a radius of 1.5 instead of 0.5. Guarding ships centre the circle
			// on their planet, not on themselves.
			var r = targetRange;
			if (teamData.team == "Team_0") {
				r = targetRangeNeutral;
			}
			var col2D = new Collider2D[0];
			if (planetDef && aPlanet != null) {
				col2D = Physics2D.OverlapCircleAll (aPlanet.transform.position, r);
			} else {
				col2D = Physics2D.OverlapCircleAll (transform.position, r);
			}
			var targetDistance = 1000f;
			// Cleared before the search, so a scan that finds no enemy leaves the ship with no
			// target.
			targetObj = null;
			for (int i =0; i<col2D.Length; i++) {
				// Enemy ships take priority: planets are only considered if no ship was found, and
				// never by "Team_0".
				if (col2D [i].name == "Ship") {
					if (col2D [i].tag != gameObject.tag) {
						if (col2D [i].gameObject.activeInHierarchy) {
							// Distance is measured to the collider's parent transform. On a tie,
							// the later collider wins.
							var direction = new Vector2 (col2D [i].transform.parent.transform.position.x, col2D [i].transform.parent.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
							if (Mathf.Abs (direction.magnitude) <= targetDistance) {
								targetDistance = Mathf.Abs (direction.magnitude);
								targetObj = col2D [i].gameObject;
							}
						}
					}
				}
			}
			if (teamData.team != "Team_0" && targetObj == null) {
				for (int i =0; i<col2D.Length; i++) {
					// Planet colliders are named "PlanetBody", and their parent holds the team tag
					// and becomes the target.
					if (col2D [i].name == "PlanetBody") {
						if (col2D [i].transform.parent.tag != gameObject.tag) {
							var direction = new Vector2 (col2D [i].transform.parent.transform.position.x, col2D [i].transform.parent.transform.position.y) - new Vector2 (transform.position.x, transform.position.y);
							if (Mathf.Abs (direction.magnitude) <= targetDistance) {
								targetDistance = Mathf.Abs (direction.magnitude);
								targetObj = col2D [i].transform.parent.gameObject;
							}
						}
					}
				}
			}
		} else {
			findTargetFlag = true;
		}
	}
	
	public bool  isDeath ()
	{
		return death;
	}
	public void  DestroySpaceship ()
	{
		// Marks the ship dead before removing it, so other ships' isDeath checks stop firing at
		// it.
		death = true;
		CancelInvoke ("Fire_2");
		CancelInvoke ("FixedUpdate_2");
		CancelInvoke ("MovementUpdate");
		// The ship is removed from its team's count and handed back to the pool for a later
		// SetSpaceship.
		teamData.RemoveAShip (this);
		spaceshipsPooling.PutSpaceship (this);
	}

	public void  AddDamage (int damageVal, SpaceShip_CS attackingSpaceShip)
	{
		// Hits after death are ignored, so one ship cannot be killed twice or credited twice.
		if (death == false) { 
			damage += damageVal;
			// For example, life 10 and teamData.health 3 give a threshold of 16. At attack 2 the
			// ship dies on the 8th hit.
			var health = life + teamData.health * 2;
			if (damage >= health) {
				death = true;
				CancelInvoke ("Fire_2");
				CancelInvoke ("FixedUpdate_2");
				CancelInvoke ("MovementUpdate");
				// The kill is credited to the attacker's team before this ship leaves its own team
				// and returns to the pool.
				attackingSpaceShip.teamData.SpaceshipDestroyed ();
				teamData.RemoveAShip (this);
				spaceshipsPooling.PutSpaceship (this);
			}
		}
	}

	private void  DestroySpaceShip ()
	{
	}
}
