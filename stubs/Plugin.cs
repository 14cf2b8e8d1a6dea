// Stand-in for the ad plugin and the game-service (sign-in and leaderboard) plugin: nothing is shown
// or sent. Each call prints a line and keeps what it would change.
using UnityEngine;

namespace Plugin
{
    public class AdmobController
    {
        public static AdmobController instance = new AdmobController();
        public bool BannerShown;
        public int Interstitials;

        public void showBanner()
        {
            BannerShown = true;
            Debug.Log ("Ad: banner shown");
        }

        public void hideBanner()
        {
            BannerShown = false;
            Debug.Log ("Ad: banner hidden");
        }

        public void showInterstitial()
        {
            Interstitials++;
            Debug.Log ("Ad: interstitial shown");
        }
    }

    public class GameServiceController
    {
        public static bool islogin;
        public static GameServiceController instance = new GameServiceController();
        public int ReportedScore;

        public void LoginAndShowLeaderboard()
        {
            islogin = true;
            Debug.Log ("Game service: signed in");
            ShowLeaderboard ();
        }

        public void ShowLeaderboard()
        {
            Debug.Log ("Game service: leaderboard, best score " + ReportedScore);
        }

        public void ReportScore(int score)
        {
            ReportedScore = score;
            Debug.Log ("Game service: score reported " + score);
        }
    }
}
