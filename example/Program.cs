/*
 * The start: the host's part. Registers the scenes, starts the startup scene, then reads commands
 * from standard input, one a line, and prints the game's log as it runs.
 *   wait S · click NAME · key CODE · axis NAME V · gui N · type TEXT · popup ACTION ·
 *   focus true|false · net on|off · show · load SCENE · quit
 * Options: --save DIR (the save folder), --seed N (the random seed).
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The save folder defaults to a fixed folder under the system temp path, and the seed
            // defaults to 1, so two runs without options share saved state.
            string save = Path.Combine(Path.GetTempPath(), "bike-racing-save");
            int seed = 1;
            // Options are read as name and value pairs. For example, with ["--seed", "7",
            // "--save"], the seed becomes 7, and the final "--save" has no value, so it is
            // ignored. An unknown name is skipped along with the word after it. A seed that is not
            // an integer makes int.Parse throw.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--save") save = args[i + 1];
                else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            }
            Scenes.Start(save, seed);
            string line;
            // QuitRequested is checked before each read, so no further input line is consumed
            // after a quit. The loop also ends at end of input, when ReadLine returns null.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without being echoed, so a
                // script can carry comments.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // Each command is echoed with "> " so the printed log shows which command produced
                // which output.
                Console.WriteLine("> " + line);
                if (!Command(line)) break;
            }
            // PlayerPrefs are saved however the loop ends: through quit, end of input or a quit
            // requested by the game.
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>Carries out one command; false on quit.</summary>
        public static bool Command(string line)
        {
            // The line is split only at its first space, so "type hello world" gives the command
            // "type" and the argument "hello world". A line with no space gets an empty argument.
            string[] parts = line.Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse the same way whatever the machine's
                    // locale is.
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    // A failed click only prints a message. The engine is still stepped once.
                    if (!Engine.Click(arg)) Console.WriteLine("no active button " + arg);
                    Engine.Step();
                    break;
                case "key":
                    // Key names are matched ignoring case, so "space" finds KeyCode.Space. An
                    // unknown name throws. This is the only command that steps twice.
                    Input.Press(Enum.Parse<KeyCode>(arg, true));
                    Engine.Step();
                    Engine.Step();
                    break;
                case "axis":
                    // The argument must be a name and a number separated by one space. A missing
                    // value throws. No Step follows this command.
                    string[] a = arg.Split(' ');
                    Input.SetAxis(a[0], float.Parse(a[1], CultureInfo.InvariantCulture));
                    break;
                case "gui":
                    GUI.Click(int.Parse(arg));
                    Engine.Step();
                    break;
                case "type":
                    GUI.Type(arg);
                    Engine.Step();
                    break;
                case "popup":
                    if (!MNPopup.Pick(arg)) Console.WriteLine("no popup action " + arg);
                    Engine.Step();
                    break;
                case "focus":
                    Engine.Focus(bool.Parse(arg));
                    break;
                case "net":
                    // Any argument other than "off" counts as reachable, including "on" and typos.
                    Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "show":
                    Show();
                    break;
                case "load":
                    Application.LoadLevel(arg);
                    Engine.Step();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command " + parts[0]);
                    break;
            }
            // A click or key can request a quit. Returning false in that case ends the Main loop
            // just as the quit command does.
            return !Engine.QuitRequested;
        }

        /// <summary>Prints the active scene, its active texts, buttons, playing audio and scene objects, the IMGUI controls and the popup.</summary>
        public static void Show()
        {
            Console.WriteLine("scene " + Engine.ActiveSceneName);
            // Only objects active in the hierarchy are listed. Each object can print several
            // lines, one for each kind of component it carries.
            foreach (var go in Engine.LiveObjects().Where(g => g.activeInHierarchy))
            {
                var text = go.GetComponent<Text>();
                // Texts are printed only when enabled and non-empty. Placeholder labels created
                // with "" stay hidden until the game fills them.
                if (text != null && text.enabled && text.text.Length > 0) Console.WriteLine("  text " + go.name + ": " + text.text);
                var guiText = go.GetComponent<GUIText>();
                if (guiText != null && guiText.enabled && guiText.text.Length > 0) Console.WriteLine("  text " + go.name + ": " + guiText.text);
                var button = go.GetComponent<Button>();
                // Buttons are listed even when not interactable, with a marker, so disabled
                // buttons still show up.
                if (button != null) Console.WriteLine("  button " + go.name + (button.interactable ? "" : " (not interactable)"));
                var audio = go.GetComponent<AudioSource>();
                if (audio != null && audio.isPlaying) Console.WriteLine("  audio " + go.name + ": " + audio.clip.name);
                // Positions are printed for root objects and their direct children, unless the
                // root is named "Canvas". For example, "player" and its child "bikeModel" are
                // printed, but "body" under "bikeModel" is not.
                if ((go.transform.parent == null || go.transform.parent.parent == null) && go.transform.root.name != "Canvas")
                    Console.WriteLine(FormattableString.Invariant($"  object {go.name} at ({go.transform.position.x:0.0}, {go.transform.position.y:0.0}, {go.transform.position.z:0.0})"));
            }
            // Lines gathered from the last IMGUI pass are printed as they are, after the scene
            // objects.
            foreach (var g in GUI.LastPass) Console.WriteLine("  " + g);
            if (MNPopup.Shown != null) Console.WriteLine("  popup \"" + MNPopup.Shown.Title + "\": " + MNPopup.Shown.Message);
        }
    }
}
