/*
 * Runs a round and records its result. Start reads the mode from levelKey (0 gives timeTrial
 * false), resets the labels and shows the posOfLeft objects; Update then moves the clock only
 * while Constant says the game has started and is not over, down from myTimer when timeTrial is
 * true and up from zero otherwise. UIScale ends the round, either from the countdown here or from
 * OnFinishLeaf, shows the win panel and files the score into one of two seven-place tables in
 * PlayerPrefs: elapsed seconds, lowest first, or Constant.numJump, highest first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject[] posOfLeft;
    public Text timeUI;
    /// <summary>
    /// Set from levelKey in Start, so an Inspector value is overwritten.
    /// </summary>
    public bool timeTrial;
    public Text uiScoreWin;
    public Text uiScoreOver;
    public GameObject uiNewScore;
    /// <summary>
    /// Whole seconds shown on the clock; UIScale stores it as the time score.
    /// </summary>
    public int seconds;
    public bool isMainPlay;
    public AudioClip mainPlayClip;

    //Time Trial
    public float myTimer = 60f;

    /// <summary>
    /// Set to 0 once the countdown has fired UIScale, so later frames below one second do not fire
    /// it again.
    /// </summary>
    private int Triggerflag = 1;

    // The top seven of each leaderboard, best first
    private string[] timeKeys = { Constant.time_num1, Constant.time_num2, Constant.time_num3, Constant.time_num4, Constant.time_num5, Constant.time_num6, Constant.time_num7 };
    private string[] classicKeys = { Constant.cls_num1, Constant.cls_num2, Constant.cls_num3, Constant.cls_num4, Constant.cls_num5, Constant.cls_num6, Constant.cls_num7 };

    // Use this for initialization
    void Start () {
        ConfigIdAdmob.bannerView.Hide();
        if (isMainPlay)
        {
            if (PlayerPrefs.GetInt(Constant.soundKey) == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(mainPlayClip);
            }

        }

        // Any levelKey value other than 0, including the 1 written for the Classic button, selects
        // the countdown mode.
        if(PlayerPrefs.GetInt(Constant.levelKey) == 0)
        {
            timeTrial = false;
        }
        else
        {
            timeTrial = true;
        }

        uiScoreWin.text = "0";
        uiScoreOver.text = "0";
        timeUI.text = "0";

        for (int i = 0; i < posOfLeft.Length; i++)
        {
            posOfLeft[i].SetActive(true);
        }

        if (timeTrial)
        {
            return;
        }
        else
        {
            myTimer = 0f;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(Constant.isGameStart && !Constant.isGameOver)
        {
            if(timeTrial)
            {
                // The clock stops moving once myTimer is 1 or below; one frame's subtraction can
                // take it under 1, e.g. 1.02 - 0.03 = 0.99, which the test below catches in the
                // same frame.
                if(myTimer >1)
                {
                    myTimer -= Time.deltaTime;

                    int minutes = Mathf.FloorToInt(myTimer / 60F);
                    // Example: myTimer 75.4 gives minutes 1 and seconds 15, shown as "1:15";
                    // myTimer 9.7 gives "0:09".
                    seconds = Mathf.FloorToInt(myTimer - minutes * 60);
                    string niceTime = string.Format("{0:0}:{1:00}",minutes,seconds);

                    timeUI.text = niceTime;
                }
                if(myTimer < 1 && Triggerflag == 1)
                {
                    Triggerflag = 0;
                    UIScale();
                }
            }
            else
            {
                myTimer += Time.deltaTime;

                // Truncates, so 12.9 elapsed seconds shows and scores as 12.
                seconds = Mathf.FloorToInt(myTimer);
                
                timeUI.text = seconds + "";
            }
        }
    }
    public void Retry()
    {
        // Constant's static round state survives scene loads, so it is cleared before MainPlay is
        // loaded again.
        Constant.ResetValue();
        Application.LoadLevel("MainPlay");
    }

    // Puts a score at the place of key, moving the scores from there down one place; the last one drops off
    void InsertScore(string[] keys, string key, int score)
    {
        // Walks up from the last place copying each place's value into the one below it, stopping
        // at key, so key must be one of keys or the loop runs past index 0. Example with seven
        // keys and key = keys[2]: places 6, 5, 4, 3 take the values of 5, 4, 3, 2, then keys[2]
        // gets score.
        for (int i = keys.Length - 1; keys[i] != key; i--)
        {
            PlayerPrefs.SetInt(keys[i], PlayerPrefs.GetInt(keys[i - 1], 0));
        }
        PlayerPrefs.SetInt(key, score);
    }

    #region UI Win
    public void UIScale()
    {
        // Shows the interstitial ad, then marks the round over so Update and OnLeafEvent stop
        // acting.
        ConfigIdAdmob.interstitial.Show();

        Constant.isGameOver = true;
        GameObject UIWin = GameObject.FindGameObjectWithTag("PanelUIWin");
        GameObject PanelParentWin = GameObject.FindGameObjectWithTag("PanelParentWin");
        PanelParentWin.GetComponent<Image>().enabled = true;
        // Grows the win panel to full size over 1.5 seconds via iTween.
        iTween.ScaleTo(UIWin,new Vector3(1f, 1f, 1f),1.5f);

        if(!timeTrial)
        {
            uiScoreWin.text = seconds + "s";
            // Here the score is elapsed seconds and smaller is better. With all seven places
            // filled, the run goes to the first place whose stored time it equals or beats (a tie
            // lands above the older entry) and the rest shift down; a time slower than all seven
            // is not kept.
            if (PlayerPrefs.GetInt(Constant.time_num1,0) != 0 && PlayerPrefs.GetInt(Constant.time_num2,0) != 0 &&
                PlayerPrefs.GetInt(Constant.time_num3,0) != 0 && PlayerPrefs.GetInt(Constant.time_num4,0) != 0 &&
                PlayerPrefs.GetInt(Constant.time_num5,0) != 0 && PlayerPrefs.GetInt(Constant.time_num6,0) != 0 &&
                PlayerPrefs.GetInt(Constant.time_num7,0) != 0 )
            {
                if(seconds <= PlayerPrefs.GetInt(Constant.time_num1,0))
                {
                    InsertScore(timeKeys,Constant.time_num1,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num2,0))
                {
                    InsertScore(timeKeys,Constant.time_num2,seconds);
                } 
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num3,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num3,seconds);
                } 
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num4,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num4,seconds);
                } 
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num5,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num5,seconds);
                } 
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num6,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num6,seconds);
                } 
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num7,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num7,seconds);
                }

            }
            else
            {
                Debug.Log("fafafafaf");
                // With an empty place left (stored 0), each place is tried in order: a time at or
                // under it is inserted there, and an empty place is filled directly without
                // shifting. Example: places 12, 15, 0: a time of 14 is inserted at place two,
                // giving 12, 14, 15; 20 passes both and fills place three.
                if(seconds <= PlayerPrefs.GetInt(Constant.time_num1,0))
                {
                    InsertScore(timeKeys,Constant.time_num1,seconds);
                }
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num1,0) && PlayerPrefs.GetInt(Constant.time_num1,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num1,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num2,0))
                {
                    InsertScore(timeKeys,Constant.time_num2,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num2,0) && PlayerPrefs.GetInt(Constant.time_num2,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num2,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num3,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num3,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num3,0) && PlayerPrefs.GetInt(Constant.time_num3,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num3,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num4,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num4,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num4,0) && PlayerPrefs.GetInt(Constant.time_num4,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num4,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num5,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num5,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num5,0) && PlayerPrefs.GetInt(Constant.time_num5,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num5,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num6,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num6,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num6,0) && PlayerPrefs.GetInt(Constant.time_num6,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num6,seconds);
                }
                else if(seconds <= PlayerPrefs.GetInt(Constant.time_num7,0))         
                {     
                    InsertScore(timeKeys,Constant.time_num7,seconds);
                } 
                else if(seconds >PlayerPrefs.GetInt(Constant.time_num7,0) && PlayerPrefs.GetInt(Constant.time_num7,0) == 0 )         
                {     
                    PlayerPrefs.SetInt(Constant.time_num7,seconds);
                }                
            }

            // ScoreTime defaults to int.MaxValue, so the first nonzero time counts as a best; a
            // time of 0 never shows the new-score mark.
            if(seconds != 0 && PlayerPrefs.GetInt("ScoreTime", int.MaxValue) > seconds)
            {
                uiNewScore.SetActive(true);
                PlayerPrefs.SetInt("ScoreTime",seconds);
            }
            else
            {
                uiNewScore.SetActive(false);
            }

        }
        else
        {
            // Here the score is Constant.numJump and larger is better.
            uiScoreWin.text = Constant.numJump + "";
            // An empty first place takes the count directly, even 0; otherwise the count goes to
            // the first place it strictly beats, so a tie lands below the stored entry and a count
            // not above place seven is dropped.
            if(PlayerPrefs.GetInt(Constant.cls_num1,0) == 0)
            {
                PlayerPrefs.SetInt(Constant.cls_num1,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num1,0))
            {
                InsertScore(classicKeys,Constant.cls_num1,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num2,0))
            {
                InsertScore(classicKeys,Constant.cls_num2,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num3,0))
            {
                InsertScore(classicKeys,Constant.cls_num3,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num4,0))
            {
                InsertScore(classicKeys,Constant.cls_num4,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num5,0))
            {
                InsertScore(classicKeys,Constant.cls_num5,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num6,0))
            {
                InsertScore(classicKeys,Constant.cls_num6,Constant.numJump);
            }
            else if(Constant.numJump > PlayerPrefs.GetInt(Constant.cls_num7,0))
            {
                InsertScore(classicKeys,Constant.cls_num7,Constant.numJump);
            }

            // ScoreClassic defaults to 0, so any nonzero count beating it is marked and stored as
            // the new best.
            if(Constant.numJump != 0 && PlayerPrefs.GetInt("ScoreClassic") < Constant.numJump)
            {
                uiNewScore.SetActive(true);
                PlayerPrefs.SetInt("ScoreClassic",Constant.numJump);
            }
            else
            {
                uiNewScore.SetActive(false);
            }
        }
    }
    #endregion
}
