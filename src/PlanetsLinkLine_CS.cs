using UnityEngine;

public class PlanetsLinkLine_CS : MonoBehaviour {
	public MeshRenderer meshRenderer;
	public Transform plane;

	/// <summary>
	/// Places the line between the two planets: centred between them, turned towards the end and
	/// stretched to their distance.
	/// </summary>
	public void SetLink(Vector2 startPos, Vector2 endPos, Color teamColor) {
		Vector2 distance = endPos - startPos;
		transform.position = new Vector3((startPos.x + endPos.x) * 0.5f, (startPos.y + endPos.y) * 0.5f, 0);
		transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg, Vector3.forward);
		plane.localScale = new Vector3(distance.magnitude, plane.localScale.y, plane.localScale.z);
		SetColor(teamColor);
	}

	public void SetColor(Color teamColor) {
		meshRenderer.material.color = teamColor;
	}
}
