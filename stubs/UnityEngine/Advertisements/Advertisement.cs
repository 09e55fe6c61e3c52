// Stand-in for Unity Ads' UnityEngine.Advertisements.Advertisement: logs each call.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId) => Debug.Log("Unity Ads: Initialize " + gameId);
        public static void Show() => Debug.Log("Unity Ads: Show");
    }
}
