// Plain stand-in for the ad service: shows no ad, only writes each request with Debug.Log.
using UnityEngine;

public class AdMgr : MonoBehaviour
{
    public void RequestInterstitial()
    {
        Debug.Log("ad: RequestInterstitial");
    }

    public void RequestInterstitial2()
    {
        Debug.Log("ad: RequestInterstitial2");
    }

    public void RequestInterstitial3()
    {
        Debug.Log("ad: RequestInterstitial3");
    }

    public void RequestInterstitial4()
    {
        Debug.Log("ad: RequestInterstitial4");
    }

    public void RequestInterstitial5()
    {
        Debug.Log("ad: RequestInterstitial5");
    }

    public void RequestInterstitial6()
    {
        Debug.Log("ad: RequestInterstitial6");
    }

    public void RequestBanner()
    {
        Debug.Log("ad: RequestBanner");
    }

    public void RequestExitBanner()
    {
        Debug.Log("ad: RequestExitBanner");
    }

    public void RequestRewardBasedVideo()
    {
        Debug.Log("ad: RequestRewardBasedVideo");
    }

    public void showBanner()
    {
        Debug.Log("ad: showBanner");
    }
}
