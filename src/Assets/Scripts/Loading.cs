using UnityEngine;

public class Loading : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // The returned operation is not kept; the scene switches when loading completes.
        Application.LoadLevelAsync("MainPlay");
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
