/*
 * Checks the logo scene's timed steps: the logo sprite fades and the toy gets StartAnim, then the
 * pixel sprite shows, then MenuMain loads, with the scene checked after each wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : World
    {
        [Fact]
        public void J1_LogoStepsRunThenMainMenuLoads()
        {
            Load("Logo");
            var logo = Find<tk2dSprite>("RalvomexLogo0");
            var toy = Find<Animator>("Toy");

            Run("wait 1.5");
            Assert.Equal("Logo", Scene);
            Assert.Equal(0f, logo.color.a, 2);
            Assert.Contains("StartAnim", toy.Triggers);

            Run("wait 1.1");
            Assert.Equal("Logo", Scene);
            Assert.True(Find<tk2dSprite>("Pixel0").color.a > 0f);

            Run("wait 1");
            Assert.Equal("MenuMain", Scene);
        }
    }
}
