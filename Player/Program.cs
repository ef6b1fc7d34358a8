// The start: hosts the game in a console ([--platform IPhonePlayer|Android] [--data DIR] [--screen WIDTHxHEIGHT]). Commands on standard input, one a line:
// click NAME, rclick NAME, hold NAME SECONDS, touch NAME, drag FROM TO, key KEY, wait SECONDS, show, answer RATED|DECLINED|REMIND, console COMMAND, quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
			string data = "PlayerData";
			string[] screen = { "1024", "768" };
			// Arguments are read in pairs, so a flag at the very end without a value is ignored,
			// and an unknown flag also skips the word after it. An unknown platform name makes
			// Enum.Parse throw before the game starts.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
				else if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--screen") screen = args[i + 1].Split('x');
			}
			// The relative path is tried first. If it does not exist, the loop climbs from the
			// base directory and tries dir/src/Resources at each level until one exists or
			// GetDirectoryName returns null at the root.
			string resources = Path.Combine("src", "Resources");
			for (string dir = AppContext.BaseDirectory; dir != null && !Directory.Exists(resources); dir = Path.GetDirectoryName(dir.TrimEnd('/')))
				resources = Path.Combine(dir, "src", "Resources");
			// "--screen 1280x720" splits into "1280" and "720". A value without 'x' leaves one
			// element, so screen[1] throws; this is outside the try, so the program stops.
			GameHost.Start(data, platform, resources, int.Parse(screen[0]), int.Parse(screen[1]));
			// Lets the game run one second before the first state is printed.
			GameHost.Wait(1);
			Console.Write(GameHost.Show());
			string line;
			while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			{
				// Splits into at most two parts, the command word and the rest: "hold Old Door
				// 2.5" gives "hold" and "Old Door 2.5".
				string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				string arg = w.Length > 1 ? w[1].Trim() : "";
				try
				{
					// Any exception from parsing or from a command prints only its message, and
					// the loop reads the next line.
					switch (w[0])
					{
						case "click": GameHost.Click(arg); break;
						case "rclick": GameHost.Click(arg, 1); break;
						case "hold":
							// Splitting at the last space lets NAME contain spaces: "Old Door 2.5"
							// gives "Old Door" and 2.5. With no space, Substring(0, -1) throws.
							int space = arg.LastIndexOf(' ');
							GameHost.Hold(arg.Substring(0, space), float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture)); break;
						case "touch": GameHost.Touch(arg); break;
						case "drag":
							// FROM is the first word and TO is the rest, so only TO may contain
							// spaces; a missing TO makes ends[1] throw.
							string[] ends = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
							GameHost.Drag(ends[0], ends[1]); break;
						case "key": GameHost.Key(arg); break;
						// The invariant culture makes "0.5" parse with a dot on every system
						// locale.
						case "wait": GameHost.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
						case "show": Console.Write(GameHost.Show()); break;
						case "answer": if (!GameHost.Answer(arg.ToUpperInvariant())) Console.WriteLine("no popup is open"); break;
						case "console": GameHost.Console(arg); break;
						case "quit": Application.Quit(); break;
						default: Console.WriteLine("commands: click NAME, rclick NAME, hold NAME SECONDS, touch NAME, drag FROM TO, key KEY, wait SECONDS, show, answer RATED|DECLINED|REMIND, console COMMAND, quit"); break;
					}
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
			// Runs whether the loop ended by quit or by end of input.
			PlayerPrefs.Save();
			return 0;
		}
	}
}
