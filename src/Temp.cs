using UnityEngine;

public class Temp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Keeps this object when Application.LoadLevel switches scenes.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
