using UnityEngine;

/// <summary>
/// The menu background. It scrolls until a match starts.
/// </summary>
public class Bg_Anim_CS : MonoBehaviour {

	public MeshRenderer meshRenderer;
	public float speed = 0.01f;
	private bool move = true;

	// Update is called once per frame
	void Update () {
		if (move) {
			Vector2 offset = meshRenderer.material.mainTextureOffset;
			meshRenderer.material.mainTextureOffset = new Vector2(offset.x + speed * Time.deltaTime, offset.y);
		}
	}

	public void SetMove (bool moveRec) {
		move = moveRec;
	}
}
