/*
 * Pools spaceships: forty inactive copies of the prefab are made at start, handed out on request
 * and taken back when done. A second list tracks the ships currently out, so every non-player ship
 * can be destroyed in one sweep. Until SetPlayerTeam is called, playerTeam is null and no ship
 * matches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpaceShipsPooling_CS : MonoBehaviour {
    public SpaceShip_CS spaceShipPrefab;
    private List<SpaceShip_CS> spaceShips = new List<SpaceShip_CS>();
    private List<SpaceShip_CS> spaceShipsActive = new List<SpaceShip_CS>();
    public GameObject gameContainer;
    private string playerTeam;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < 40; i++) {
            SpaceShip_CS tmpSpaceShip;
            tmpSpaceShip = (SpaceShip_CS)Instantiate(spaceShipPrefab);
            tmpSpaceShip.transform.parent = transform;
            tmpSpaceShip.gameObject.SetActive(false);
            spaceShips.Add(tmpSpaceShip);
        }
    }

    /// <summary>
    /// Takes the first free ship, or creates a new one if the pool is empty; either way it comes
    /// back inactive, so the caller must activate it.
    /// </summary>
    public SpaceShip_CS GetSpaceShip() {
        SpaceShip_CS result = null;
        if (spaceShips.Count > 0) {
            result = spaceShips[0];
            spaceShips.Remove(result);
        } else {
            result = (SpaceShip_CS)Instantiate(spaceShipPrefab);
            result.transform.parent = transform;
            result.gameObject.SetActive(false);
        }
        spaceShipsActive.Add(result);
        return result;
    }

    public void PutSpaceship(SpaceShip_CS aSpaceShip) {
        aSpaceShip.gameObject.SetActive(false);
        spaceShips.Add(aSpaceShip);
        spaceShipsActive.Remove(aSpaceShip);
    }

    public void DestroyAllSpaceships() {
        // Targets are gathered first so the loop over spaceShipsActive finishes before any ship is
        // destroyed.
        List<SpaceShip_CS> tmpSpaceShipsToDestroy = new List<SpaceShip_CS>();
        for (int i=0;i<spaceShipsActive.Count;i++) {
            if (spaceShipsActive[i].teamData.team != playerTeam) { //do not kill player's spaceships
                tmpSpaceShipsToDestroy.Add(spaceShipsActive[i]);
            }
        }

        for (int j=0;j<tmpSpaceShipsToDestroy.Count;j++) {
            tmpSpaceShipsToDestroy[j].DestroySpaceship();
        }
        tmpSpaceShipsToDestroy.Clear();
    }

    public void SetPlayerTeam(string playerTeamRec) {
        playerTeam = playerTeamRec;
    }
}
