using UnityEngine;

public class TeamPanel_CS : MonoBehaviour {
    /// <summary>
    /// Team name held by this panel.
    /// </summary>
    public string teamName;
    // Use this for initialization
    void Start () {
    
    }
}
