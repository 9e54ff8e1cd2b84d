/*
 * Keeps the sound toggle and the MusicOnPlay source in step with soundKey; the toggle is on when
 * sound is off. Sound flips the stored flag and the mute together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        // soundKey 1 means sound on, shown as an unticked toggle with music unmuted.
        if(PlayerPrefs.GetInt(Constant.soundKey) ==1)
        {
            GetComponent<Toggle>().isOn = false;
            GameObject.Find("MusicOnPlay").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GetComponent<Toggle>().isOn = true;
            GameObject.Find("MusicOnPlay").GetComponent<AudioSource>().mute = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Sound()
    {
        if(PlayerPrefs.GetInt(Constant.soundKey) == 1)
        {
            Debug.Log("sound" + PlayerPrefs.GetInt(Constant.soundKey));
            PlayerPrefs.SetInt(Constant.soundKey,0);
            GameObject.Find("MusicOnPlay").GetComponent<AudioSource>().mute = true;
        }
        else
        {
            PlayerPrefs.SetInt(Constant.soundKey,1);
            GameObject.Find("MusicOnPlay").GetComponent<AudioSource>().mute = false;
        }
    }
}
