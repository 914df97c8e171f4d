// Stand-in for the game's web server: an HttpListener on a port from the command line, reached through
// http_proxy, so the game's fixed URLs stay as they are. It keeps its data in memory, prints one line a
// request (the endpoint and the decrypted fields), and computes each answer from what it was sent,
// encrypting and decrypting with the game's own Crypt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
	class Team
	{
		public string hash, name, leader;
		public int inviteCode;
		public List<string> members = new List<string>();
		public HashSet<string> rejected = new HashSet<string>();
	}

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, string> names = new Dictionary<string, string>();
	readonly Dictionary<string, int> weeklyBest = new Dictionary<string, int>();
	readonly Dictionary<string, int> retries = new Dictionary<string, int>();
	readonly List<string> accesses = new List<string>();
	readonly List<Team> teams = new List<Team>();
	readonly List<Team> disbanded = new List<Team>();
	int lastInviteCode = 100000;

	public GameServer(int port)
	{
		listener.Prefixes.Add("http://*:" + port + "/");
	}

	public static void Main(string[] args)
	{
		new GameServer(int.Parse(args[0])).Start();
		Console.WriteLine("server: listening on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			lock (this)
				Handle(context);
		}
	}

	void Handle(HttpListenerContext context)
	{
		string endpoint = context.Request.Url.AbsolutePath.Split('/').Last();
		Dictionary<string, string> fields = Fields(context.Request);
		Console.WriteLine("server: " + endpoint + " " + string.Join(" ", fields.Select(f => f.Key + "=" + f.Value).ToArray()));
		string answer;
		try {
			answer = Answer(endpoint, fields);
		} catch (Exception e) {
			answer = null;
			Console.WriteLine("server: " + endpoint + " refused: " + e.Message);
		}
		context.Response.StatusCode = answer == null ? 404 : 200;
		byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	// The query and form fields, with the encrypted field d opened into its own fields.
	static Dictionary<string, string> Fields(HttpListenerRequest request)
	{
		Dictionary<string, string> fields = Parse(request.Url.Query.TrimStart('?'));
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			foreach (KeyValuePair<string, string> f in Parse(reader.ReadToEnd()))
				fields[f.Key] = f.Value;
		string d;
		if (fields.TryGetValue("d", out d)) {
			fields.Remove("d");
			foreach (KeyValuePair<string, string> f in Parse(Crypt.Decrypt(d)))
				fields[f.Key] = f.Value;
		}
		return fields;
	}

	static Dictionary<string, string> Parse(string text)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq);
			fields[Uri.UnescapeDataString(key.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
		}
		return fields;
	}

	string Answer(string endpoint, Dictionary<string, string> f)
	{
		switch (endpoint) {
		case "regist_score.php":
			names[f["hash"]] = f["name"];
			return "ok";
		case "regist_party.php":
			return Party(f);
		case "score_list_party.php":
			return PartyList(f["hash"], Find(f["partyhash"]) ?? disbanded.Find(t => t.hash == f["partyhash"]));
		case "score_list.php":
			return WeeklyList(f["hash"], int.Parse(f["max_meter_weekly"]));
		case "member_check.php":
			return "check_member=" + (names.ContainsKey(f["myHash"]) ? 1 : 0);
		case "str.php":
			return Tweet(f);
		case "initadmegata.php":
			return Crypt.Encrypt(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml")).Trim());
		case "clear_update.php":
			retries[f["myHash"]] = int.Parse(f["RetryCnt"]);
			return "ok";
		case "access_check_only_a.php":
			accesses.Add(f["aid"]);
			return "<html><body>access " + accesses.Count + "</body></html>";
		}
		return null;
	}

	Team Find(string partyhash)
	{
		return teams.Find(t => t.hash == partyhash);
	}

	string Party(Dictionary<string, string> f)
	{
		Team team;
		switch (f["mode"]) {
		case "regist":
			team = new Team { hash = f["partyhash"], name = f["name"], leader = f["userhash"], inviteCode = ++lastInviteCode };
			team.members.Add(team.leader);
			teams.Add(team);
			return Settings(team);
		case "join":
			team = teams.Find(t => t.inviteCode.ToString() == f["invite_code"]);
			if (team == null)
				return "joinerror2";
			if (team.members.Count >= 20)
				return "joinerror3";
			if (!team.members.Contains(f["userhash"]))
				team.members.Add(f["userhash"]);
			team.rejected.Remove(f["userhash"]);
			return Settings(team);
		}
		team = Find(f["partyhash"]);
		if (team == null)
			return "ok";
		if (f["mode"] == "retire")
			team.members.Remove(f["userhash"]);
		else if (f["mode"] == "delete_all" && team.leader == f["userhash"])
			Disband(team);
		else if (f["mode"] == "reject" && team.leader == f["userhash"] && team.members.Remove(f["reject_hash"]))
			team.rejected.Add(f["reject_hash"]);
		return "ok";
	}

	// Its members, the leader among them, read "rejected" from then on.
	void Disband(Team team)
	{
		teams.Remove(team);
		team.rejected.UnionWith(team.members);
		team.members.Clear();
		disbanded.Add(team);
	}

	static string Settings(Team team)
	{
		return Crypt.Encrypt("<settings><hash>" + team.hash + "</hash><invite_code>" + team.inviteCode
			+ "</invite_code><name>" + team.name + "</name></settings>");
	}

	int Best(string hash)
	{
		int best;
		return weeklyBest.TryGetValue(hash, out best) ? best : 0;
	}

	string Name(string hash)
	{
		string name;
		return names.TryGetValue(hash, out name) ? name : "";
	}

	// The team's members by weekly best, highest first, padded to 20.
	string PartyList(string hash, Team team)
	{
		if (team != null && team.rejected.Contains(hash))
			return "rejected";
		if (team == null || !team.members.Contains(hash))
			return "";
		List<string> members = team.members.OrderByDescending(Best).ToList();
		return "name=" + Padded(members.Select(Name), 20) + "&score=" + Padded(members.Select(m => Best(m).ToString()), 20)
			+ "&hash=" + Padded(members, 20);
	}

	// Keeps the higher weekly best; answers the ten best registered players and the sender's rank.
	string WeeklyList(string hash, int sent)
	{
		weeklyBest[hash] = Math.Max(sent, Best(hash));
		List<string> ranked = names.Keys.OrderByDescending(Best).ToList();
		int rank = 1 + ranked.Count(h => Best(h) > Best(hash));
		return "name=" + Padded(ranked.Take(10).Select(Name), 10) + "&score=" + Padded(ranked.Take(10).Select(h => Best(h).ToString()), 10)
			+ "&myrank=" + rank;
	}

	static string Padded(IEnumerable<string> values, int count)
	{
		return string.Join(",", values.Concat(Enumerable.Repeat("", count)).Take(count).ToArray());
	}

	static string Tweet(Dictionary<string, string> f)
	{
		switch (f["com"]) {
		case "1":
			return "I cleared stage " + f["point"] + "! Can you beat it?";
		case "2":
			return "I ran " + f["point"] + " m! Can you beat it?";
		case "3":
			return "Join my team " + f["party_name"] + " with the invite code " + f["invite_code"] + "!";
		}
		return "Come and play with me!";
	}
}
