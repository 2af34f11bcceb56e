/// <summary>
/// Starts the ad network for the whole game.
/// </summary>
public static class UnityAdsHelper
{
    public static void Initialize()
    {
        AdNetwork.Start();
    }
}
