// The start: a console host that plays Unity's part for GameLauncher (the engine is not here).
// It makes the launcher, calls its Start, runs the frames, reads commands from standard input
// and prints what the screen shows after each one.
using PeldeBex;
using Summoner.UI;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Its Start and Run are also called by the tests, so a test drives the game exactly as the
    /// console loop does.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Length of one simulated frame in seconds; Run divides by it, so "wait 1" plays 10
        /// frames.
        /// </summary>
        public const float FrameTime = 0.1f;

        /// <summary>
        /// Makes the launcher as Unity would from the scene, and starts it.
        /// </summary>
        public static GameLauncher Start()
        {
            // The launcher's parent is a fresh Transform, and "GameUI" makes UIRouter.InitPanel
            // open GameUIController; the tests expect AssetPath.NetPath to equal netPath after
            // Start.
            GameLauncher launcher = new GameObject().AddComponent<GameLauncher>();
            launcher.parent = new GameObject().AddComponent<Transform>();
            launcher.defaultPanel = "GameUI";
            launcher.netPath = "127.0.0.1";
            // SendMessage finds Start by reflection, including a non-public one.
            launcher.SendMessage("Start");
            return launcher;
        }

        /// <summary>
        /// Lets the seconds of game time pass, frame by frame.
        /// </summary>
        public static void Run(GameLauncher launcher, float seconds)
        {
            // Rounds to whole frames and plays at least one: 181 seconds gives 1810 frames, and 0
            // or a negative value gives 1.
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                // deltaTime is set before the launcher's Update, and the router updates the
                // windows after it, so each printed screen shows that frame's changes.
                Time.deltaTime = FrameTime;
                launcher.SendMessage("Update");
                UIRouter.Instance.Update();
            }
        }

        public static void Main()
        {
            // Raised by Application.Quit, for example from the settings dialogue; the loop then
            // stops reading input.
            bool quit = false;
            Application.quitting += () => quit = true;
            GameLauncher launcher = Start();
            // One frame before the first Print, because list items are only created when their
            // list is updated.
            Run(launcher, FrameTime);
            Print();

            string line;
            // A null from ReadLine means input has ended.
            while (!quit && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                // Commands go only to the newest window, the topmost dialogue.
                UIControllerBase top = UIRouter.Instance.Windows.Last();
                // "wait N" plays N seconds; a pair whose second word is an integer fires the first
                // word on the item at that index, counted across all the window's lists in order
                // (out of range counts as not found); anything else fires only the first word on
                // the window itself.
                if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
                {
                    Run(launcher, seconds);
                }
                else if (words.Length == 2 && int.TryParse(words[1], out int index)
                    ? top.Lists.SelectMany(l => l.Items).ElementAtOrDefault(index)?.Fire(words[0]) != true
                    : !top.Fire(words[0]))
                {
                    // Nothing ran, so no frame is played and nothing is printed.
                    Console.WriteLine($"no open window has \"{line}\"");
                    continue;
                }
                // Skipped when the command quit the game.
                if (!quit)
                {
                    Run(launcher, FrameTime);
                    Print();
                }
            }

            // The tests expect this message to dispose the database.
            launcher.SendMessage("OnApplicationQuit");
        }

        /// <summary>
        /// Text elements show their text and are tagged only when green or black; Buttons and
        /// Images show whether they are active, with the fill amount added for Images; other
        /// components are not printed.
        /// </summary>
        private static void Print()
        {
            foreach (UIControllerBase window in UIRouter.Instance.Windows)
            {
                Console.WriteLine($"[{window.Holder.Name}]");
                foreach (var (name, element) in window.Holder.Elements)
                {
                    if (element is Text text)
                    {
                        string colour = text.color == Color.green ? " (green)" : text.color == Color.black ? " (black)" : "";
                        Console.WriteLine($"  {name}: {text.text}{colour}");
                    }
                    else if (element is Button || element is Image)
                    {
                        string fill = element is Image image ? $", filled {image.fillAmount:0.00}" : "";
                        Console.WriteLine($"  {name}: {(element.gameObject.activeSelf ? "shown" : "hidden")}{fill}");
                    }
                }
                foreach (UIListController list in window.Lists)
                {
                    // GetComponent adds a blank grid when there is none, and its count of 0
                    // becomes one column; 9 items in 3 columns print as 3 rows.
                    int columns = Math.Max(1, list.Parent.GetComponent<GridLayoutGroup>().constraintCount);
                    for (int i = 0; i < list.Items.Count; i += columns)
                    {
                        // Each item prints as its Text values joined by "/".
                        var row = list.Items.Skip(i).Take(columns).Select(item => string.Join("/", item.Holder.Elements.Values.OfType<Text>().Select(t => t.text)));
                        Console.WriteLine("  " + string.Join("  ", row));
                    }
                }
            }
        }
    }
}
