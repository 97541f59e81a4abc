using UnityEngine;

/// <summary>
/// Empty behaviour; its Start and Update do nothing at all.
/// </summary>
public class SceneLoad : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
