/*
 * Checks analytics hits, the rate dialog that comes with app starts, and the store page and
 * feedback mail reached from settings. Each Load of the logo scene counts as one start on the same
 * saved data, so counts carry across Loads within a test. The constructor clears the shared hit
 * list so each test counts only its own hits.
 */
using System;
using System.IO;
using System.Linq;
using Com.Services.InApp;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StatisticsTests : World
    {
        /// <summary>
        /// Output line expected whenever the store page is opened, by both the rate dialog and the
        /// voting button.
        /// </summary>
        private const string StorePage = "[url] market://details?id=com.example.game";

        public StatisticsTests()
        {
            GoogleAnalyticsV4.Hits.Clear();
        }


        /// <summary>Starts the game n times with the same data folder; whether the rate dialog is open then.</summary>
        private static bool Starts(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Load("Logo");
            }
            // Only a dialog with the rate title counts, so no dialog or any other dialog gives
            // false.
            return MobileSystemDialog.Open?.Title == "Rate the game";
        }

        private static int Count(string hit) => GoogleAnalyticsV4.Hits.Count(h => h == hit);

        private static void OpenSettings()
        {
            Load("Logo");
            Run("wait 3");
            Run("tap SettingsButton");
            Run("wait 1");
        }

        [Fact]
        public void J24_SessionAtStartAndAfterALongPauseFirstStartOnce()
        {
            Load("Logo");
            // The first start sends FirstStart before the session start. The second start adds a
            // session but no second FirstStart.
            Assert.Equal(new[] { "event FirstStart / Start /  / 0", "session start" }, GoogleAnalyticsV4.Hits);
            Load("Logo");
            // A pause of 1 keeps the sessions at 2 and a pause of 31 raises them to 3, so the
            // new-session limit lies between those pauses.
            Run("pause 1");
            Assert.Equal(1, Count("event FirstStart / Start /  / 0"));
            Assert.Equal(2, Count("session start"));
            Run("pause 31");
            Assert.Equal(3, Count("session start"));
        }

        [Fact]
        public void QuestStepTimingsRepairLevelStartsAndPurchasesAreSent()
        {
            Load("GameLevel1");
            Run("wait 10");
            Run("tap Flashlight");
            // The timing hit holds the elapsed ms, which the regex bounds to 10000-10999 after the
            // 10 wait, then the scene and the object's step id.
            Assert.Matches(@"^timing Quest Objects Action / 10\d{3} ms / GameLevel1 / 101\.Flashligth$", GoogleAnalyticsV4.Hits.Last());

            Load("GameLevel1WFF");
            Assert.Equal("event game / start / fixijob1 / 0", GoogleAnalyticsV4.Hits.Last());

            // After the short wait and press 1, the InApp event is the latest hit. The recorded
            // purchases are then cleared so they do not reach later tests.
            AndroidInAppPurchaseManager.RecordTestPurchase(InAppDictionary.GetInAppIdByEnum(ProductType.ScrewPack1));
            Run("wait 0.2");
            Run("press 1");
            Assert.Equal("event InApp / Purchase_ScrewPack1 / Store / 0", GoogleAnalyticsV4.Hits.Last());
            AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
        }

        [Fact]
        public void J26_RateDialogOnTheFifthStartNowOpensTheStorePage()
        {
            // Four starts give no dialog and the fifth shows it. The first button opens the store
            // page, and after that choice five more starts bring no dialog.
            Assert.False(Starts(4));
            Assert.True(Starts(1));
            Assert.Contains(StorePage, Output("press 1", "wait 1"));
            Assert.False(Starts(5));
        }

        [Fact]
        public void RateLaterAsksAgainAfterFiveStartsNeverStopsAsking()
        {
            // After the second button the count starts again: four starts stay quiet and the fifth
            // asks again. After the third button, six more starts bring no dialog.
            Starts(5);
            Run("press 2");
            Assert.False(Starts(4));
            Assert.True(Starts(1));
            Run("press 3");
            Assert.False(Starts(6));
        }

        [Fact]
        public void RateButtonOpensTheStorePageOfflineTheLostInternetDialogShows()
        {
            OpenSettings();
            // Offline, the voting button shows the lost internet dialog and logs no url at all.
            // Back online, the same tap opens the store page.
            Run("set internet off");
            var output = Output("tap VotingButton", "wait 1");
            Assert.Contains("[dialog] No internet connection", output);
            Assert.DoesNotContain("[url]", output);
            Run("press 1");
            Run("set internet on");
            Assert.Contains(StorePage, Output("tap VotingButton", "wait 1"));
        }

        [Fact]
        public void J27_FeedbackComposesTheMailAndItsButtonSendsItsEvent()
        {
            OpenSettings();
            var mail = Output("tap FeedbackButton");
            // The subject carries the game title, version and language code, and the next check
            // pins the device line of the body.
            Assert.Contains("[mail] to feedback@studio.example: [Feedback] \"The game\", version 1.0 (en)", mail);
            Assert.Contains("Console host Android OS (console host) English", mail);
            Assert.Contains("event Settings / Feedback /  / 0", GoogleAnalyticsV4.Hits);
        }
    }
}
