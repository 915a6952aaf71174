// The host: registers the scene and prefab builders, loads the first scene, runs frames and
// turns the player's commands into taps, drags and waits.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Com.GameWFF;
using Host.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class GameHost
    {
        /// <summary>Frames run after each command.</summary>
        private const int FramesAfterCommand = 5;

        public static void Register()
        {
            CommonPrefabs.Register();
            LogoScene.Register();
            MenuMainScene.Register();
            MenuChooseLevelAndroidScene.Register();
            ComicsSceneScene.Register();
            GameLevel1Scene.Register();
            GameLevel2Scene.Register();
            GameLevel3Scene.Register();
            GameLevel1WFFScene.Register();
            GameLevel2WFFScene.Register();
            GameLevel3WFFScene.Register();
            DeviceSceneScene.Register();
            StorePopups.Register();
        }

        /// <summary>A new world: the builders registered and the scene loaded.</summary>
        public static void Start(string scene = "Logo")
        {
            Engine.Reset();
            Register();
            if (scene != "Logo")
            {
                LogoScene.Services();
            }
            SceneManager.LoadScene(scene);
            // As the player does at launch: a resume after Awake, before Start.
            Engine.SendToAll("OnApplicationPause", false);
            Engine.Step();
        }

        /// <summary>Runs one command; false on quit.</summary>
        public static bool Execute(string line)
        {
            var args = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return true;
            }
            try
            {
                switch (args[0].ToLowerInvariant())
                {
                    case "quit":
                        return false;
                    case "look":
                        Look();
                        break;
                    case "tap":
                        Tap(string.Join(" ", args.Skip(1)));
                        break;
                    case "drag":
                        Drag(args);
                        break;
                    case "swipe":
                        Swipe(Screenf(args[1]), Screenf(args[2]), Screenf(args[3]), Screenf(args[4]));
                        break;
                    case "wait":
                        Engine.Run(Float(args[1]));
                        break;
                    case "pause":
                        Pause(Float(args[1]));
                        break;
                    case "press":
                        MobileSystemDialog.Press(int.Parse(args[1], CultureInfo.InvariantCulture));
                        break;
                    case "set":
                        SetOption(args[1], args.Skip(2).ToArray());
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + args[0]);
                        return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("Cannot do '" + line.Trim() + "': " + e.Message);
            }
            Frames(FramesAfterCommand);
            return true;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Step();
            }
        }

        public static void Look()
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            Console.WriteLine("objects: " + string.Join(", ", Engine.TappableObjects().Select(g => g.name)));
            var texts = Engine.ActiveObjects().SelectMany(g => g.GetComponents<tk2dTextMesh>())
                .Where(t => t.color.a > 0 && !string.IsNullOrEmpty(t.text)).Select(t => t.name + ": " + t.text).ToList();
            Console.WriteLine("texts: " + (texts.Count == 0 ? "(none)" : string.Join(" | ", texts)));
            // A repair item's open info bubble: the parts that the game put into it, in order, done where its check mark shows.
            foreach (var bubble in Engine.ActiveObjects().Select(g => g.GetComponent<BrokenItemInfoBuble>()).Where(b => b != null))
            {
                var parts = bubble.GetComponentsInChildren<WorkForFixikInventoryObject>().Select(p => p.name.Replace("(Clone)", "")
                    + (p.GetComponentsInChildren<tk2dSprite>().Any(a => a.tag == "CheckMark" && a.color.a > 0) ? " (done)" : ""));
                Console.WriteLine("bubble " + bubble.transform.parent.name + ": " + string.Join(", ", parts));
            }
        }

        public static GameObject Find(string name)
        {
            var go = Engine.TappableObjects().FirstOrDefault(g => g.name == name)
                ?? Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
            if (go == null)
            {
                throw new ArgumentException("no object named '" + name + "'");
            }
            return go;
        }

        public static Vector2 ScreenPoint(GameObject go)
        {
            var collider = go.GetComponent<Collider>();
            var world = collider != null ? collider.bounds.center : go.transform.position;
            if (Camera.main == null)
            {
                throw new ArgumentException("no camera is on");
            }
            return Camera.main.WorldToScreenPoint(world);
        }

        public static void Tap(string name)
        {
            var point = ScreenPoint(Find(name));
            Engine.PointerPress(point);
            Engine.Step();
            Engine.PointerRelease();
            Engine.Step();
        }

        private static void Drag(string[] args)
        {
            var from = ScreenPoint(Find(args[1]));
            var to = args.Length >= 4 && float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                ? (Vector2)Camera.main.WorldToScreenPoint(new Vector3(x, Float(args[3]), 0))
                : ScreenPoint(Find(args[2]));
            Swipe(from.x, from.y, to.x, to.y);
        }

        /// <summary>Presses, moves over ten frames and releases; coordinates are screen pixels.</summary>
        public static void Swipe(float x1, float y1, float x2, float y2)
        {
            const int steps = 10;
            Engine.PointerPress(new Vector2(x1, y1));
            Engine.Step();
            for (int i = 1; i <= steps; i++)
            {
                Engine.PointerMove(new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps));
                Engine.Step();
            }
            Engine.PointerRelease();
            Engine.Step();
        }

        /// <summary>The game goes to the background for that long, in real time.</summary>
        public static void Pause(float seconds)
        {
            Engine.SendToAll("OnApplicationPause", true);
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
            Engine.SendToAll("OnApplicationPause", false);
        }

        private static void SetOption(string option, string[] values)
        {
            switch (option)
            {
                case "internet":
                    Application.internetReachability = values[0] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                case "ads":
                    AppodealAds.Unity.Api.Appodeal.AdsLoaded = values[0] == "on";
                    break;
                case "screen":
                    Screen.width = int.Parse(values[0], CultureInfo.InvariantCulture);
                    Screen.height = int.Parse(values[1], CultureInfo.InvariantCulture);
                    // Another screen is another device: the game classes it afresh on its next read.
                    typeof(Com.ScreenResolutionController).GetField("_isInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
                    break;
                default:
                    throw new ArgumentException("unknown setting " + option);
            }
        }

        private static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        private static float Screenf(string s) => Float(s);
    }
}
