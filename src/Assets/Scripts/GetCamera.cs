using UnityEngine;

public class GetCamera : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
        // Camera.main is read once at start; a later change of main camera is not picked up.
        GetComponent<Canvas>().worldCamera = Camera.main;
    }
}
