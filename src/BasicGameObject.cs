using UnityEngine;

/// <summary>
/// Spawners fetch this component to rename the object after its sprite.
/// </summary>
public class BasicGameObject : MonoBehaviour {
    public string MiscName;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
