using UnityEngine;

public class CharSelectionCamera : MonoBehaviour {
	private const float c_fPixelTileSize = 32f;

	// Use this for initialization
	void Awake () 
	{
		// Reduces to Screen.height / 64, so 32 pixels span one unit; 720 gives 11.25.
		GetComponent<Camera>().orthographicSize = Screen.width / ((float)Screen.width / (float)Screen.height * 2f * c_fPixelTileSize);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
