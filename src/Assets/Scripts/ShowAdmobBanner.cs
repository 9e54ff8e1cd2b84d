using UnityEngine;

public class ShowAdmobBanner : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Requires bannerView to exist already; this undoes the Hide in GameManager.Start.
        ConfigIdAdmob.bannerView.Show();
    }
}
