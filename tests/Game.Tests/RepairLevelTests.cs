/*
 * Plays the first repair level through its real scene. Each test picks parts up from the field,
 * opens the inventory and drags each part onto a broken object, then checks progress, screws,
 * achievements, analytics hits and the done popup. The helpers wrap the tap, drag and wait
 * commands so every step gets the settle time the asserts rely on. The constructor empties the
 * shared analytics hit list, so Contains and Count see only this test's events.
 */
using System;
using System.Linq;
using Com;
using Com.GameWFF;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RepairLevelTests : World
    {
        public RepairLevelTests()
        {
            GoogleAnalyticsV4.Hits.Clear();
        }

        /// <summary>
        /// Premium currency count. In the main test it goes 1 after the first repair, then 5, and
        /// ends at 64.
        /// </summary>
        private static int Screws => PremiumCurrencyController.Instance.CurrencyCount;

        private static string Progress => Find<tk2dTextMesh>("ProgressLabel").text;

        /// <summary>The flash light's part: the config gives it one of two inner variants.</summary>
        private static string FlashLightPart => Engine.ActiveObjects().Any(g => g.name == "Bulb(Clone)") ? "Bulb" : "Battery";

        /// <summary>
        /// Taps each part in turn and runs a 2.5 wait after each, so one pick-up finishes before
        /// the next tap. Field objects are clones, hence the suffix.
        /// </summary>
        private static void PickUp(params string[] parts)
        {
            foreach (var part in parts)
            {
                Run("tap " + part + "(Clone)");
                Run("wait 2.5");
            }
        }

        /// <summary>
        /// Drags an inventory part onto a broken object by name, which needs the inventory to be
        /// open already.
        /// </summary>
        private static void Use(string part, string item)
        {
            Run("drag " + part + "(Clone) " + item);
            Run("wait 0.5");
        }

        /// <summary>
        /// A part that fits nothing must go back to its slot: its parent is the slot and its local
        /// position is within 0.01 of zero.
        /// </summary>
        private static void AssertInSlot(string part, string slot)
        {
            var transform = Find<WorkForFixikInventoryObject>(part).transform;
            Assert.Equal(slot, transform.parent.name);
            Assert.True(transform.localPosition.magnitude < 0.01f);
        }

        /// <summary>
        /// Completes all five repair steps in an order that works. Each successful Use adds 20%, so
        /// five of them reach 100%.
        /// </summary>
        private static void RepairAll()
        {
            PickUp("Screwdriver", "Gear", "Spring", FlashLightPart);
            Run("tap InventoryButton");
            Use("Gear", "Carousel");
            Use("Screwdriver", "Carousel");
            Use("Screwdriver", "Casket");
            Use("Spring", "Casket");
            Use(FlashLightPart, "FlashLight");
        }

        [Fact]
        public void J16_RepairLevelStepByStepThenDonePopupAndLevelChoice()
        {
            Load("GameLevel1WFF");
            Run("wait 3");
            Assert.Equal("0%", Progress);
            // The start event for the level is sent on load.
            Assert.Contains("event game / start / fixijob1 / 0", GoogleAnalyticsV4.Hits);

            Run("tap Carousel");
            // Tapping a broken object shows a bubble with the parts it needs, in order: the
            // carousel needs the screwdriver and then the gear.
            var buble = Find<BrokenItemInfoBuble>("BrokenItemInfoBuble(Clone)");
            Assert.Equal(new[] { "Screwdriver(Clone)", "Gear(Clone)" }, buble.GetComponentsInChildren<WorkForFixikInventoryObject>().Select(a => a.name));

            PickUp("Gear");
            Assert.False(Engine.TappableObjects().Any(g => g.name == "Gear(Clone)"));
            Run("tap InventoryButton");
            Use("Gear", "Carousel");
            // One step is 20% and the used gear leaves the inventory. In the bubble the gear's
            // check mark is opaque and the screwdriver's is still hidden.
            Assert.Equal("20%", Progress);
            Assert.Equal(1, Screws);
            Assert.Equal(0, WorkForFixikInventoryController.Instance.InventoryCount);
            var checks = Find<BrokenItemInfoBuble>("BrokenItemInfoBuble(Clone)").GetComponentsInChildren<tk2dSprite>().Where(a => a.tag == "CheckMark");
            Assert.Equal(new[] { 0f, 1f }, checks.Select(a => a.color.a));

            PickUp("Screwdriver", "Spring", FlashLightPart);
            Use(FlashLightPart, "FlashLight");
            // Repairing the flash light takes the screws from 1 to 5 and counts once toward the
            // first rank achievement.
            Assert.Equal(5, Screws);
            Assert.Equal(1, AchievementDictionary.GetAchivement(AchievementId.FixikRank1).ActionsCount);
            Use("Screwdriver", "Carousel");
            Use("Screwdriver", "Casket");
            Use("Spring", "Casket");
            Assert.Equal("100%", Progress);
            Assert.Equal(3, AchievementDictionary.GetAchivement(AchievementId.FixikRank4).ActionsCount);
            Assert.Contains("event game / complete / fixijob1 / 0", GoogleAnalyticsV4.Hits);

            Run("wait 2");
            // The popup reads +64, and after closing it the counter also holds 64.
            Assert.Equal("+64", Find<tk2dTextMesh>("WffDoneBolts").text);
            Run("wait 1.5");
            Run("tap WffDoneCloseButton");
            Run("wait 2");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
            Assert.Equal(64, Screws);
        }

        [Fact]
        public void AStepNeedsItsOwnPartAndOneInstrumentServesEveryStepThatNeedsIt()
        {
            Load("GameLevel1WFF");
            Run("wait 3");
            // There is a single screwdriver, yet it serves both the carousel and the casket below.
            Assert.Single(Engine.ActiveObjects(), g => g.name == "Screwdriver(Clone)");
            PickUp("Screwdriver", "Spring");
            Run("tap InventoryButton");
            var inventory = WorkForFixikInventoryController.Instance;

            // A part the object does not need adds no progress. The spring, picked up second,
            // returns to Slot1.
            Use("Spring", "Carousel");
            Assert.Equal("0%", Progress);
            AssertInSlot("Spring(Clone)", "Slot1");

            Use("Screwdriver", "Carousel");
            Assert.Equal("20%", Progress);
            // An instrument stays in the inventory after use, so the count is still 2.
            Assert.Equal(2, inventory.InventoryCount);
            AssertInSlot("Screwdriver(Clone)", "Slot0");

            // Repeating a finished step adds neither progress nor screws.
            Use("Screwdriver", "Carousel");
            Assert.Equal("20%", Progress);
            Assert.Equal(1, Screws);

            Use("Screwdriver", "Casket");
            Assert.Equal("40%", Progress);
            // After its last needed use the screwdriver leaves the inventory, so only the spring
            // remains.
            Assert.Equal(1, inventory.InventoryCount);
        }

        [Fact]
        public void TheDonePopupComesOnceAndClosesByItself()
        {
            var shows = 0;
            // OnShow is static, so the handler is removed in finally to keep it from counting
            // popups in later tests.
            Action onShow = () => shows++;
            CommonPopupsManager.OnShow += onShow;
            try
            {
                Load("GameLevel1WFF");
                Run("wait 3");
                RepairAll();
                Assert.Equal("100%", Progress);
                // After 4 the popup has shown once but the scene has not changed. After 5 more it
                // has closed by itself and loaded the level choice, still with one show, one
                // completion event and 64 screws.
                Run("wait 4");
                Assert.Equal(1, shows);
                Assert.Equal("GameLevel1WFF", Scene);
                Run("wait 5");
                Assert.Equal("MenuChooseLevelAndroid", Scene);
                Assert.Equal(1, shows);
                Assert.Equal(1, GoogleAnalyticsV4.Hits.Count(h => h == "event game / complete / fixijob1 / 0"));
                Assert.Equal(64, Screws);
            }
            finally
            {
                CommonPopupsManager.OnShow -= onShow;
            }
        }
    }
}
