using UnityEngine;
using System.Collections.Generic;

public class LevelData_CS : MonoBehaviour {
	
	/// <summary>
	/// Planets that belong to this level.
	/// </summary>
	public List<Planet_CS> planets = new List<Planet_CS>();
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
