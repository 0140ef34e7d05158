// Stand-in for the StartApp ad SDK, an ad service: there is no ad here, so loadAd loads nothing and
// onBackPressed leaves the back key to the game (StartAppBackPlugin then quits).
namespace StartApp
{
    public class StartAppWrapper
    {
        public static void loadAd() { }
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
