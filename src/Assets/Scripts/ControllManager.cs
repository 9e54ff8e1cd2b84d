/*
 * Drives the menu screens: on first launch it stores the sound flag as on, Escape quits from scene
 * 0 or returns Home from scenes past 1, and its button handlers switch scenes. Play sounds a
 * click, locks the sound toggle, then after half a second keeps the music object alive and loads
 * the level scene; Classic and TimeTrial instead drop that music and store the mode in levelKey (1
 * and 0) for the Loading scene, which GameManager and OnLeafEvent read later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllManager : MonoBehaviour
{
    public AudioClip soundEffect;
    public string appleId = "";
    public string androidPackage = "";

    // Use this for initialization
    void Start ()
    {
        // GetInt returns 0 for a missing key, so this runs only until the flag is first written.
        if (PlayerPrefs.GetInt("checkFirstTime") == 0)
        {
            PlayerPrefs.SetInt("checkFirstTime", 1);
            PlayerPrefs.SetInt(Constant.soundKey, 1);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (Application.loadedLevel)
        {
            case 0:
                if (Input.GetKeyDown(KeyCode.Escape))
	            {
		            Application.Quit();
	            }
                break;
            default:
                // Scene 1 is left out, so Escape does nothing there.
                if(Application.loadedLevel != 1)
                {
                    if(Input.GetKeyDown(KeyCode.Escape))
    	            {
    		            Application.LoadLevel("Home");
    	            }
                }
                break;
        }
    }

    public void Play()
    {
        if (PlayerPrefs.GetInt(Constant.soundKey) == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(soundEffect);
        }
        
        GameObject soundToggle;
        soundToggle = GameObject.Find("Toggle");
        soundToggle.GetComponent<Toggle>().enabled = false;
        Invoke("WaitToPlay",.5f);
    }

    public void LeaderBoard()
    {
        Application.LoadLevel("LeaderBoard");
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=" + androidPackage);
    }

    public void Classic()
    {
        Destroy(GameObject.Find("MusicOnPlay"));
        PlayerPrefs.SetInt(Constant.levelKey,1);
        Application.LoadLevel("Loading");
    }

    public void TimeTrial()
    {
        Destroy(GameObject.Find("MusicOnPlay"));
        PlayerPrefs.SetInt(Constant.levelKey,0);
        Application.LoadLevel("Loading");
    }

    public void WaitToPlay()
    {
        GameObject gameMusic = GameObject.Find("MusicOnPlay");
        DontDestroyOnLoad(gameMusic);
        Application.LoadLevel("Level");
    }

    public void Menu()
    {
        Constant.ResetValue();
        Application.LoadLevel("Home");
    }
}
