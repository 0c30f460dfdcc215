// Stand-in for the iTween tween kit: each tween jumps at once to the end that the scripts ask for.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType {
		linear,
		easeInOutBack
	}

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Sets the object's localScale x and y to the given values.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = new Vector3(Value(args, "x", scale.x), Value(args, "y", scale.y), scale.z);
	}

	/// <summary>Tweens from the given scale back to the present one, which is where it ends.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args) {
	}

	/// <summary>Sets the alpha of the object's sprite colour.</summary>
	public static void ColorTo(GameObject target, Hashtable args) {
		SpriteRenderer sprite = target.GetComponentInChildren<SpriteRenderer>();
		Color color = sprite.color;
		sprite.color = new Color(color.r, color.g, color.b, Value(args, "a", color.a));
	}

	static float Value(Hashtable args, string key, float current) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}
}
