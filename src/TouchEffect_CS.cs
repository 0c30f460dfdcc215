/*
 * Plays a short touch feedback. The sprite is tinted with the dark colour of the given team, using
 * grey for Team_0 or any unknown name. It then grows to 8x scale while fading to transparent over
 * 0.2 s, and the object destroys itself.
 */
using UnityEngine;

public class TouchEffect_CS : MonoBehaviour {

	public SpriteRenderer sprite;
	
	private float maxScale = 8;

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

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void StartEffect(string playerTeam){
		UnityEngine.Color colore;

		switch (playerTeam){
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

		sprite.color = colore;

		// Both tweens and the destroy call share this duration, so the object is removed just as
		// the fade ends.
		float time = 0.2f;
		iTween.ScaleTo(gameObject, iTween.Hash("x",maxScale,"y",maxScale,"time",time,"easeType",iTween.EaseType.linear,"loopType", "none","delay",0.0f));
		iTween.ColorTo(gameObject, iTween.Hash("a",0,"time",time,"easeType",iTween.EaseType.linear,"loopType", "none","delay",0.0f));
		Invoke("EndEffect", time);
	}

	void EndEffect(){
		Destroy(gameObject);
	}
}
