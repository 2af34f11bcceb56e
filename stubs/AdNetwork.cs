// Stand-in for the ad network's SDK (an ad service is not rebuilt here): showing an ad prints a
// line naming it; a video counts as watched to the end once the network was started, and as
// failed before that.
using System;

public static class AdNetwork
{
    private static bool _started;

    public static void Start()
    {
        _started = true;
        Console.WriteLine("Ads: started");
    }

    public static void Show(string placement, Action<bool> onWatchedToEnd)
    {
        Console.WriteLine(_started ? "Ad shown: " + placement : "Ad failed, ads not started: " + placement);
        onWatchedToEnd?.Invoke(_started);
    }
}
