// Builder of the GameLevel1WFF scene: the repair level's frame (WffParts) and the room's items.
using System.Collections.Generic;
using Com.GameWFF;
using UnityEngine;
using static Host.Build;
using static Host.Scenes.WffParts;

namespace Host.Scenes
{
    /// <summary>
    /// Registers the GameLevel1WFF scene and, when the engine runs Create, builds the WffParts
    /// frame and adds the room's items to it. Each item comes from Item with a component type, a
    /// name and two numbers. For most items, child objects are then handed to the component as
    /// pairs of a field name and a value.
    /// </summary>
    public static class GameLevel1WFFScene
    {
        public static void Register()
        {
            Engine.RegisterScene("GameLevel1WFF", Create);
            WffParts.Register();
        }

        private static void Create()
        {
            // Every Item call below takes this result, so it has to come first.
            var items = WffParts.Create();
            Item<WFF1BallSystem>(items, "BallSystem", 0, 0);

            var carousel = Item<WFF1Carousel>(items, "Carousel", 1, 0);
            var wheel = Obj("Wheel", carousel.transform);
            // The wheel is made before the seats so that both seats can be its children; the seat
            // list holds their transforms in the order Seat0, Seat1.
            Fields(carousel, ("_wheel", wheel), ("_seatplaces", new List<Transform> { Obj("Seat0", wheel.transform).transform, Obj("Seat1", wheel.transform).transform }));

            var casket = Item<WFF1Casket>(items, "Casket", 2, 0);
            Fields(casket, ("_knight", Obj("Knight", casket.transform)), ("_leftCover", Obj("LeftCover", casket.transform)), ("_rightCover", Obj("RightCover", casket.transform)));

            var commode = Item<WFF1CommodeDoor>(items, "CommodeDoor", 3, 0);
            Fields(commode, ("_doorFirst", Obj("DoorFirst", commode.transform)), ("_doorSec", Obj("DoorSec", commode.transform)), ("_doorThird", Obj("DoorThird", commode.transform)));

            var drawler = Item<WFF1Drawler>(items, "Drawler", 4, 0);
            // The drawer's pieces go in as renderers, unlike the plain objects or sprites the
            // other items get.
            Fields(drawler, ("_open", Renderer("DrawlerOpen", drawler.transform)), ("_closed", Renderer("DrawlerClosed", drawler.transform)), ("_handle", Renderer("DrawlerHandle", drawler.transform)));

            var flashLight = Item<WFF1FlashLight>(items, "FlashLight", 0, 1);
            Fields(flashLight, ("_light", Sprite("FlashLightLight", flashLight.transform)));

            // The hamster is placed with no fields set.
            Item<WFF1Hamster>(items, "Hamster", 1, 1);

            var switcher = Item<WFF1LightSwitcher>(items, "LightSwitcher", 4, 1);
            Fields(switcher, ("_lightOff", Sprite("LightOff", switcher.transform)), ("_lampLight", Renderer("LampLight", switcher.transform)));
        }
    }
}
