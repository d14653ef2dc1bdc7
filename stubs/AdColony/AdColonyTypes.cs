// Stand-in for the AdColony Unity plugin (namespace AdColony): the types src/AdColony/IAds.cs names, declared only.
namespace AdColony
{
    public class AppOptions
    {
    }

    public class AdOptions
    {
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
    }
}
