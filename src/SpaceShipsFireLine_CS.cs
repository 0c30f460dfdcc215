/*
 * Scrolls the line's texture every physics step and tints it half-transparent in a team colour.
 */
using UnityEngine;

public class SpaceShipsFireLine_CS : MonoBehaviour {
    public MeshRenderer meshRenderer;
    public Transform plane;

    // Use this for initialization
    void Start () {
    
    }

    void FixedUpdate() {
        // The offset grows by 2 per second of frame time, so it moves one full texture length
        // every 0.5 s.
        float texFactor = meshRenderer.renderer.sharedMaterial.mainTextureOffset.y + 2.0f * Time.deltaTime;
        meshRenderer.renderer.sharedMaterial.mainTextureOffset = new Vector2(0, texFactor);
    }

    public void SetLink(Vector2 startPos, Vector2 endPos, Color teamColor) {
        // Keeps the team's hue but fixes alpha at 0.5.
        meshRenderer.material.color = new Color(teamColor.r, teamColor.g, teamColor.b, 0.5f);
    }
}
