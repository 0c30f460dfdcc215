using UnityEngine;

/// <summary>
/// The planet's life bar, drawn in the light shade of the owner's colour.
/// </summary>
public class PlanetEnergyBar_CS : MonoBehaviour {

	public Transform bar;
	public SpriteRenderer barSprite;

	Color32 grigioChiaro = new Color32(104,104,104,255);
	Color32 azzurroChiaro = new Color32(0,204,255,255);
	Color32 violaChiaro = new Color32(204,153,255,255);
	Color32 gialloChiaro = new Color32(255,174,25,255);
	Color32 verdeChiaro = new Color32(0,211,0,255);
	Color32 rossoChiaro = new Color32(242,2,67,255);

	/// <summary>
	/// The bar's length is the life fraction: 0 is empty, 1 is full.
	/// </summary>
	public void SetValue (float value) {
		bar.localScale = new Vector3(value, bar.localScale.y, bar.localScale.z);
	}

	public void SetColor (string team, float colorMult) {
		Color teamColor;
		switch (team) {
			case "Team_1":
				teamColor = azzurroChiaro;
			break;

			case "Team_2":
				teamColor = violaChiaro;
			break;

			case "Team_3":
				teamColor = gialloChiaro;
			break;

			case "Team_4":
				teamColor = verdeChiaro;
			break;

			case "Team_5":
				teamColor = rossoChiaro;
			break;

			default:
				teamColor = grigioChiaro;
			break;
		}
		barSprite.color = new Color(teamColor.r * colorMult, teamColor.g * colorMult, teamColor.b * colorMult, teamColor.a);
	}
}
