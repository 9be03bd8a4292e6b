// Stand-in for the AdMob ad service: no ads are shown here. The banner is a flag; a rewarded
// video, once loaded, "plays" at once and calls back.
using UnityEngine.Events;

public class AdmobManager : MoreMountains.Tools.PersistentSingleton<AdmobManager>
{
    public bool bannerShown;
    public bool videoLoaded;

    public void ShowBanner() { bannerShown = true; }
    public void RemoveBanner() { bannerShown = false; }
    public void LoadRewardedVideo() { videoLoaded = true; }

    public void ShowRewardedVideo(UnityAction onRewarded)
    {
        if (!videoLoaded) return;
        videoLoaded = false;
        onRewarded();
    }
}
