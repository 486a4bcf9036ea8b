using UnityEngine;

/// <summary>
/// Start and Update are both empty, so attaching this component changes no state.
/// </summary>
public class CCreditPopUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
