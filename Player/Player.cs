// The start: plays Unity's part for the game's scripts. It reads commands, one a line, from the file named on
// the command line or from standard input, composes the scene they describe through the stand-in engine's
// entry points, runs its frames and feeds it input. Every result comes from the game's classes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Player
{
	static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			string[] words = line.Split(new[] { ' ' }, 2);
			try {
				Run(words[0], words.Length > 1 ? words[1].Trim() : "");
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// The first word of rest, in quotes when it holds a space ("Main Camera"), and what follows it.
	static string[] FirstWord(string rest)
	{
		if (!rest.StartsWith("\""))
			return rest.Split(new[] { ' ' }, 2);
		int end = rest.IndexOf('"', 1);
		return new[] { rest.Substring(1, end - 1), rest.Substring(end + 1).Trim() };
	}

	static void Run(string command, string rest)
	{
		string[] words = FirstWord(rest);
		string second = words.Length > 1 ? words[1] : null;
		switch (command) {
		case "load":
			Engine.Load(rest);
			break;
		case "add":
			Engine.Add(words[0], (second ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			break;
		case "set":
			int dot = words[0].LastIndexOf('.');
			Engine.Set(words[0].Substring(0, dot), words[0].Substring(dot + 1), second ?? "");
			break;
		case "wait":
			Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "click":
			Engine.Click(words[0]);
			break;
		case "send":
			string[] message = (second ?? "").Split(new[] { ' ' }, 2);
			Engine.Send(words[0], message[0], message.Length > 1 ? message[1] : null);
			break;
		case "type":
			Engine.Type(rest);
			break;
		case "press":
			Engine.Press(rest);
			break;
		case "event":
			Engine.Event(words[0], second ?? "");
			break;
		case "trigger":
			Engine.Trigger(words[0], second ?? "");
			break;
		case "collide":
			Engine.Collide(words[0]);
			break;
		case "swipe":
			Engine.Swipe(rest);
			break;
		case "pause":
		case "resume":
			Engine.Pause(command == "pause");
			break;
		case "show":
			Console.Write(Engine.Show());
			break;
		default:
			throw new ArgumentException("no command " + command);
		}
	}
}
