// Builder of the GameLevel2WFF scene: the repair level's frame (WffParts) and the room's items.
using Com.GameWFF;
using UnityEngine;
using static Host.Build;
using static Host.Scenes.WffParts;

namespace Host.Scenes
{
    /// <summary>
    /// Registers the GameLevel2WFF scene and, on Create, builds the WffParts frame and adds four
    /// items to it. The child objects of two of those items are wired into named fields.
    /// </summary>
    public static class GameLevel2WFFScene
    {
        public static void Register()
        {
            Engine.RegisterScene("GameLevel2WFF", Create);
            WffParts.Register();
        }

        private static void Create()
        {
            var items = WffParts.Create();
            // The clock gets both of its arrows twice, once as objects and once as sprites.
            var clock = Item<WFF2ClockArrow>(items, "ClockArrow", 1, 0);
            Fields(clock, ("_minuteArrow", Obj("MinuteArrow", clock.transform)), ("_secondArrow", Obj("SecondArrow", clock.transform)),
                ("_minuteArSprite", Sprite("MinuteArrowSprite", clock.transform)), ("_secondArSprite", Sprite("SecondArrowSprite", clock.transform)));

            var fan = Item<WFF2Fan>(items, "Fan", 4, 0);
            // The fan's air particles sit on the fan's own object, while its button is a child.
            Fields(fan, ("_airParticles", fan.gameObject.AddComponent<ParticleSystem>()), ("_buttonOnOff", Obj("FanButton", fan.transform).transform));

            // The piranhas and the conveyor get no fields.
            Item<WFF2Piranhas>(items, "Piranhas", 1, 1);
            Item<WFFConveyor>(items, "Conveyor", 4, 1);
        }
    }
}
