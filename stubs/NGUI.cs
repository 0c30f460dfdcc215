// Stand-in for the NGUI interface kit: the widgets the scripts set, holding their values. Drawing
// and touch routing are left to the host, which calls a button's method directly.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UI2DSprite : MonoBehaviour {
	public Color color = Color.white;
	public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour {
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIToggle : MonoBehaviour {
	public bool value;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
	public Color defaultColor = Color.white;
}

public class UICenterOnChild : MonoBehaviour {
	/// <summary>The child the scroll view was last centred on.</summary>
	public Transform centeredObject;

	public void CenterOn(Transform target) {
		centeredObject = target;
	}
}

public static class NGUITools {
	public static float soundVolume = 1f;
}
