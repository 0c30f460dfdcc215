using UnityEngine;

/// <summary>
/// Runs in the editor too, so layer and order show outside Play mode.
/// </summary>
[ExecuteInEditMode]
public class SetSortingLayer_CS : MonoBehaviour {

	public int sortOrder;
	public string sortingLayerName = "Default";
	// Use this for initialization
	void Start () {


		this.renderer.sortingLayerName = sortingLayerName;
		this.renderer.sortingOrder = sortOrder;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
