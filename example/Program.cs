using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's loop: loads the first scene, then plays a player's commands from standard input, one a line.
/// </summary>
public static class Program
{
	const string Usage = "commands: tap NAME | press NAME | release NAME | slide NAME VALUE | touch FINGER X Y PHASE [DX DY] | key KEY | wait SECONDS | show | prefs";

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		PlayerPrefs.Load("game.prefs");
		Host.Load(args.Length > 0 ? args[0] : "Copyright");

		string line;
		while(!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(word.Length == 0)
				continue;

			try
			{
				if(!Command(word))
					Console.WriteLine(Usage);
			}
			catch(Exception e)
			{
				// A missing or unreadable argument (a number, a phase, a key) is not a command either.
				if(!(e is FormatException || e is ArgumentException || e is IndexOutOfRangeException))
					throw;
				Console.WriteLine(Usage);
			}
		}
	}

	/// <summary>
	/// Runs one command; false when it is not one.
	/// </summary>
	static bool Command(string[] word)
	{
		switch(word[0])
		{
			case "tap":
				return Frame(Host.Click(word[1]), word[1]);
			case "press":
				return Frame(Host.Press(word[1], true), word[1]);
			case "release":
				return Frame(Host.Press(word[1], false), word[1]);
			case "slide":
				return Frame(Host.Slide(word[1], Number(word[2])), word[1]);
			case "touch":
				bool moves = word.Length > 5;
				Host.Touch(int.Parse(word[1]), Number(word[2]), Number(word[3]), Enum.Parse<TouchPhase>(word[4]), moves ? Number(word[5]) : 0, moves ? Number(word[6]) : 0);
				return Frame(true, null);
			case "key":
				Host.Key(Enum.Parse<KeyCode>(word[1]));
				return Frame(true, null);
			case "wait":
				Host.Run(Number(word[1]));
				return true;
			case "show":
				Console.WriteLine(Host.Describe());
				return true;
			case "prefs":
				Console.WriteLine(PlayerPrefs.Dump());
				return true;
		}
		return false;
	}

	/// <summary>
	/// Runs the frame that follows a player's action; says so when the named object is not there to act on.
	/// </summary>
	static bool Frame(bool done, string name)
	{
		if(!done)
			Console.WriteLine("no active object " + name);
		Host.Frame();
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
