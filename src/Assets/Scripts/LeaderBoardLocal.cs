/*
 * Fills the local leaderboard screen from PlayerPrefs at start: seven jump counts and seven times
 * with an "s" suffix, each place showing 0 when never written.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardLocal : MonoBehaviour
{
    /// <summary>
    /// Needs at least seven entries, place one first, matching cls_num1 to cls_num7.
    /// </summary>
    public Text[] classicText;
    /// <summary>
    /// Needs at least seven entries, matching time_num1 to time_num7 in order.
    /// </summary>
    public Text[] timeTrialText;

    // Use this for initialization
    void Start()
    {
        classicText[0].text = PlayerPrefs.GetInt(Constant.cls_num1, 0) + "";
        classicText[1].text = PlayerPrefs.GetInt(Constant.cls_num2, 0) + "";
        classicText[2].text = PlayerPrefs.GetInt(Constant.cls_num3, 0) + "";
        classicText[3].text = PlayerPrefs.GetInt(Constant.cls_num4, 0) + "";
        classicText[4].text = PlayerPrefs.GetInt(Constant.cls_num5, 0) + "";
        classicText[5].text = PlayerPrefs.GetInt(Constant.cls_num6, 0) + "";
        classicText[6].text = PlayerPrefs.GetInt(Constant.cls_num7, 0) + "";

        // Times are those UIScale stores, lowest first.
        timeTrialText[0].text = PlayerPrefs.GetInt(Constant.time_num1, 0) + "s";
        timeTrialText[1].text = PlayerPrefs.GetInt(Constant.time_num2, 0) + "s";
        timeTrialText[2].text = PlayerPrefs.GetInt(Constant.time_num3, 0) + "s";
        timeTrialText[3].text = PlayerPrefs.GetInt(Constant.time_num4, 0) + "s";
        timeTrialText[4].text = PlayerPrefs.GetInt(Constant.time_num5, 0) + "s";
        timeTrialText[5].text = PlayerPrefs.GetInt(Constant.time_num6, 0) + "s";
        timeTrialText[6].text = PlayerPrefs.GetInt(Constant.time_num7, 0) + "s";

    }
}
