// Stand-in for the game's ad wrapper AdsManager (banners and interstitials): it only prints what it would
// show or hide.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public bool specificpos;

    void Awake() { instance = this; }

    public void RequestBanner() { Debug.Log("AdsManager: banner requested"); }

    public void RequestBanner2() { Debug.Log("AdsManager: banner 2 requested"); }

    public void ShowBanner2() { Debug.Log("AdsManager: banner 2 shown"); }

    public void destroy_banner2() { Debug.Log("AdsManager: banner 2 destroyed"); }

    public void ShowInterstitial() { Debug.Log("AdsManager: interstitial shown"); }
}
