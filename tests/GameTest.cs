using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets its own PlayerPrefs file, a fresh stand-in server on a free loopback port that the game
// reaches through http_proxy, and the game's printed output.
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly GameServer server;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		int port = FreePort();
		server = new GameServer(port);
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Console.SetOut(output);
		Time.timeScale = 1;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		server.Stop();
	}

	protected static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	protected string Output { get { return output.ToString(); } }

	// Loads the level and composes its scene: each entry is "<Object> <Type> [<Type>...]".
	protected static void Scene(string level, params string[] objects)
	{
		Engine.Load(level);
		foreach (string o in objects) {
			string[] words = o.Split(' ');
			Engine.Add(words[0], words.Skip(1).ToArray());
		}
	}

	// Opens the level with its manager, types the text into the manager's field and presses OK.
	protected static void TypeAndOk(string level, string manager, string text)
	{
		Scene(level, "Manager " + manager);
		Engine.Wait(0.1f);
		Engine.Type(text);
		Engine.Wait(0.1f);
		Engine.Send("Manager", "OnMouseOK", null);
	}

	// The object's line in `show`, or null when it shows nothing.
	protected static string Shown(string objectName)
	{
		return Engine.Show().Split('\n').FirstOrDefault(l => l.StartsWith("  " + objectName + " "));
	}

	protected static bool Visible(string objectName)
	{
		return GameObject.Find(objectName).renderer.enabled;
	}

	protected static void Tap(string objectName)
	{
		Engine.Click(objectName);
	}

	// The player picks up three bullets of this kind and fires each.
	protected static void ShootThree(string bullet)
	{
		for (int i = 0; i < 3; i++) {
			Engine.Trigger("Player", bullet);
			Tap("Shoot_Btn");
		}
	}
}
