using System;

/// <summary>
/// The one ad controller: interstitials between screens, and rewarded videos that pay through
/// onVideoFinished.
/// </summary>
public class AdsController
{
    private static AdsController _instance;

    public Action onVideoFinished;

    public static AdsController Instance()
    {
        if (_instance == null)
            _instance = new AdsController();
        return _instance;
    }

    public void TryToShowLargeBanner()
    {
        AdNetwork.Show("interstitial", null);
    }

    public void TryToShowVideoBanner()
    {
        // Only a video watched to the end pays out.
        AdNetwork.Show("rewardedVideo", _watchedToEnd =>
        {
            if (_watchedToEnd && onVideoFinished != null)
                onVideoFinished();
        });
    }
}
