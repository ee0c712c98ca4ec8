/*
 * Exposes the community features of the native valdedor_sdk_4_game library as static methods: the
 * community, rank, more-games, achievement and recommended-game pages, plus score and achievement
 * submission. Each public method writes a Debug.Log line and then calls its imported counterpart
 * with its arguments unchanged. None of them returns a value or keeps managed state.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Yodo1SDK {
    public class Valdedor4GameCommunity {
        /// <summary>
        /// Uses the same native library name as Valdedor4GameBasic, so both classes bind to one
        /// plugin.
        /// </summary>
        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_ShowCommunity();

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_ShowRankPage(string rankId);

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_ShowMoreGamesPage();

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_SubmitScore(string rankId, int score);

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_SubmitAchievement(string achievement);

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_ShowAchievementPage();

        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameCommunity_ShowRecommendGamePage();

        /// <summary>
        /// No check is made on rankId here, and a null string is marshalled to native code as a
        /// null pointer.
        /// </summary>
        public static void ShowRankPage(string rankId) {
            Debug.Log("c# ShowRankPage");
            Valdedor4GameCommunity_ShowRankPage(rankId);
        }

        public static void ShowMoreGamesPage() {
            Debug.Log("c# ShowMoreGamesPage");
            Valdedor4GameCommunity_ShowMoreGamesPage();
        }

        /// <summary>
        /// The score is sent as a 32-bit int alongside rankId, with no range or sign check.
        /// </summary>
        public static void SubmitScore(string rankId, int score) {
            Debug.Log("c# SubmitScore");
            Valdedor4GameCommunity_SubmitScore(rankId, score);
        }

        public static void ShowCommunity() {
            Debug.Log("c# showCommunity");
            Valdedor4GameCommunity_ShowCommunity();
        }

        public static void SubmitAchievement(string achievement) {
            // This is the only log line here that includes an argument. A null achievement
            // concatenates as an empty string, so the log call itself does not throw.
            Debug.Log("c# SubmitAchievement,achievement=" + achievement);
            Valdedor4GameCommunity_SubmitAchievement(achievement);
        }

        public static void ShowAchievementPage() {
            Debug.Log("c# ShowAchievementPage");
            Valdedor4GameCommunity_ShowAchievementPage();
        }

        public static void ShowRecommendGamePage() {
            Debug.Log("c# ShowRecommendGamePage");
            Valdedor4GameCommunity_ShowRecommendGamePage();
        }
    }
}
