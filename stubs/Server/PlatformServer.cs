// Platform server stand-in: stands in for the game's web platform (OAuth login, user manager and
// child profiles, stars, metrics, medals, ranking, messages, battles, friends, languages and their
// translation files, analytics, asset bundles, the internet check). A small HTTP/1.1 server on
// 127.0.0.1 that keeps its state in memory. Clients reach it through http_proxy, so requests come
// with an absolute URI; any host is answered, routed by path. No account is built in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Server
{
	public class Account { public string Email, Password, Mobile = "", FirstName = "", SurName = "", Language; public bool Subscription, Trial; public List<Profile> Profiles = new List<Profile>(); }
	public class Profile
	{
		public int Id, Course = 1, AvatarId, Score;
		public string Username, Password, FirstName = "", LastName = "", Avatar = "uploads/avatares/0", School = "", Language;
		public Account Account;
		public Dictionary<string, GameStars> Games = new Dictionary<string, GameStars>();
		public List<Medal> Medals = new List<Medal>();
		public List<string> Friends = new List<string>();
	}
	/// <summary>Level reached (1 to 4) and the best stars per level (index 0 = level 1).</summary>
	public class GameStars { public int Level = 1; public List<int> Stars = new List<int>(); }
	public class Medal { public string Name, Url = "", Description = "", GameSlug; public bool Achieved = true; }
	/// <summary>Type 2 is a battle challenge (the client reads it so); 1 is a friend invitation.</summary>
	public class Message { public int Id, To, Type, BattleId, Level; public string From, Title, Text = "", Game; public bool Read; }
	public class Battle
	{
		public int Id, Level, Status = 1; // 1 pending, 2 accepted, 3 finished (the client reads 3), 4 rejected
		public string Slug; public Profile Master, Rival; public DateTime End;
		public Dictionary<int, Dictionary<string, string>> Results = new Dictionary<int, Dictionary<string, string>>();
	}
	public class Language { public string Name, Iso; public int Version = 1, Order; }
	public class Request { public string Method, Host, Path, Body; public Dictionary<string, string> Query, Form; }

	public class PlatformServer
	{
		public readonly List<Account> Accounts = new List<Account>();
		public readonly List<Message> Messages = new List<Message>();
		public readonly List<Battle> Battles = new List<Battle>();
		public readonly List<Language> Languages = new List<Language> {
			new Language { Name = "Español", Iso = "es_ES", Order = 0 }, new Language { Name = "English", Iso = "en_EN", Order = 1 },
			new Language { Name = "Português do Brasil", Iso = "pt_BR", Order = 2 } };
		/// <summary>Translation files by iso; a missing one is read from ResourcesPath/Languages.</summary>
		public readonly Dictionary<string, string> Translations = new Dictionary<string, string>();
		/// <summary>Moves (questions) JSON by game slug; a missing one is read from ResourcesPath/DataGames.</summary>
		public readonly Dictionary<string, string> Moves = new Dictionary<string, string>();
		/// <summary>Game slug to "in maintenance".</summary>
		public readonly Dictionary<string, bool> Maintenance = new Dictionary<string, bool>();
		public readonly List<Request> Requests = new List<Request>();
		public readonly List<string> Metrics = new List<string>();
		public readonly List<Dictionary<string, string>> Events = new List<Dictionary<string, string>>();
		public string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public int BundleVersion = 1;
		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		readonly Dictionary<string, object> tokens = new Dictionary<string, object>();
		readonly Dictionary<string, Func<Request, Reply>> routes;
		TcpListener listener;
		readonly List<TcpClient> clients = new List<TcpClient>();
		int nextId;
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		class Reply { public int Code; public string Type; public byte[] Body; }

		public PlatformServer()
		{
			routes = new Dictionary<string, Func<Request, Reply>> {
				["/"] = r => Text(200, "text/plain", "OK"),
				["/ws/config-languages"] = r => Json(Languages.Select(l => O("name", l.Name, "iso", l.Iso, "version", l.Version, "order", l.Order))),
				["/ws/analytics-general"] = r => { Events.Add(r.Form); return Ok(); },
				["/oauth/v2/token"] = Login,
				["/registroext/father/new"] = RegisterUserManager,
				["/api/registroext/father/edit"] = r => Acc(r) == null ? Unauthorized() : EditUserManager(Acc(r), r),
				["/api/get-user-info"] = UserInfo,
				["/api/get-maintenance-info"] = r => Json(Maintenance.Select(kv => O("nombre", kv.Key, "slug", kv.Key, "maintenance", kv.Value, "activo", true))),
				["/api/set-metricas"] = SetMetrics,
				["/api/set-user-variables"] = r => Ok(),
				["/api/set-avatar"] = r => WithEnano(r, p => { p.Avatar = P(r, "avatar"); return Ok(); }),
				["/api/changeLanguage"] = ChangeLanguage,
				["/api/get-list-star"] = r => WithEnano(r, p => Json(GamesJson(p))),
				["/api/get-logros"] = r => WithEnano(r, p => Json(MedalsJson(p))),
				["/api/get-ranking"] = Ranking,
				["/api/mensajeria/list-mensajes"] = r => WithEnano(r, p => Json(Messages.Where(m => m.To == p.Id).Select(MessageJson))),
				["/api/mensajeria/read-mensajes"] = r => WithMessage(r, m => { m.Read = true; return Ok(); }),
				["/api/mensajeria/remove-mensajes"] = r => WithMessage(r, m => { Messages.Remove(m); return Ok(); }),
				["/api/inapp"] = r => Json(O("identificador", P(r, "identificador") != "" ? P(r, "identificador") : "install-" + ++nextId)),
				["/api/battles/start-battle"] = StartBattle,
				["/api/battles/acept-battle"] = r => WithBattle(r, b => { b.Status = 2; return Ok(); }),
				["/api/battles/cancel-battle"] = r => WithBattle(r, b => { b.Status = 4; return Ok(); }),
				["/api/battles/result-battle"] = BattleResult,
				["/api/battles/current-battles"] = r => WithEnano(r, p => Json(Battles.Where(b => (b.Master == p || b.Rival == p) && b.Status != 4).Select(b => BattleJson(b, p)))),
				["/api/add-user-friend"] = AddFriend,
				["/api/accept-user-friend"] = r => WithEnano(r, p => FriendAnswer(r, p, true)),
				["/api/reject-user-friend"] = r => WithEnano(r, p => FriendAnswer(r, p, false)),
				["/api/delete-user-friend"] = r => WithEnano(r, p => { var f = FindProfile(P(r, "userName")); p.Friends.Remove(P(r, "userName")); f?.Friends.Remove(p.Username); return Ok(); }),
				["/api/list-user-friend"] = r => WithEnano(r, p => Json(p.Friends.Select(FindProfile).Where(f => f != null)
					.Select(f => O("username", f.Username, "firstName", f.FirstName, "lastName", f.LastName, "url", f.Avatar, "colegio", f.School)))),
				["/api/rating/new"] = r => Ok(),
				["/api/post-subscription-user"] = r => Error(400, "invalid_receipt"), // no receipt can be verified here: never a paid subscription
				["/api/naranyaSuscancel"] = r => Ok(),
				["/api/naranyaSusrenove"] = r => Ok(),
				["/subscribe_status/external"] = r => Ok(),
				["/subscriptions/callback/json"] = r => Ok(),
				["/api/JugadasJson"] = r => FileOr(Moves, P(r, "slug"), Path.Combine(ResourcesPath, "DataGames", P(r, "slug") + ".txt"), "application/json; charset=utf-8"),
				["/api/registroext/player/new"] = NewProfile,
				["/api/registroext/player/edit"] = EditProfile,
				["/api/registroext/player/delete"] = r => { var p = FindProfile(P(r, "alias")); if (p == null || p.Account != Acc(r)) return Error(404, "not_found"); p.Account.Profiles.Remove(p); return Ok(); },
			};
		}

		#region Start, stop and the state API for tests and the Player

		/// <summary>Listens on 127.0.0.1:port (0 = a free port) and returns the bound port.</summary>
		public int Start(int port = 0)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Task.Run(AcceptLoop);
			return Port;
		}

		/// <summary>Stops listening and closes the open (keep-alive) connections.</summary>
		public void Stop()
		{
			listener?.Stop();
			lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
		}

		/// <summary>A user manager (family account); it logs in with its email.</summary>
		public Account AddAccount(string email, string password)
		{
			lock (this) { var a = new Account { Email = email, Password = password }; Accounts.Add(a); return a; }
		}

		/// <summary>A child profile (enano) of the account with that email; it logs in with its alias.</summary>
		public Profile AddProfile(string email, string alias, string password, string name = null, int course = 1)
		{
			lock (this)
			{
				var a = Accounts.First(x => x.Email == email);
				var p = new Profile { Id = ++nextId, Username = alias, Password = password, FirstName = name ?? alias, Course = course, Account = a };
				a.Profiles.Add(p);
				return p;
			}
		}

		public Profile FindProfile(string alias) { return Accounts.SelectMany(a => a.Profiles).FirstOrDefault(p => p.Username == alias); }

		public Message AddMessage(int toEnano, string from, string title, string text = "", int type = 0)
		{
			lock (this) { var m = new Message { Id = ++nextId, To = toEnano, From = from, Title = title, Text = text, Type = type }; Messages.Add(m); return m; }
		}
		#endregion

		#region Handlers

		Reply Login(Request r)
		{
			string user = P(r, "username"), password = P(r, "password");
			var account = Accounts.FirstOrDefault(a => a.Email == user);
			var profile = account == null ? FindProfile(user) : null;
			// RFC 6749 requires grant_type=password for this kind of login and lets a server check
			// the client credentials. This stub reads neither: any request whose username and
			// password match logs in. The reply gives expires_in 3600, yet no token here is ever
			// expired or revoked.
			object who = account != null && account.Password == password ? account : profile != null && profile.Password == password ? (object)profile : null;
			if (who == null) return Json(O("error", "invalid_grant", "error_description", "Invalid username and password combination"), 400);
			var token = "token" + ++nextId;
			tokens[token] = who;
			return Json(O("access_token", token, "expires_in", 3600, "token_type", "bearer"));
		}

		Reply RegisterUserManager(Request r)
		{
			string email = P(r, "email");
			if (email == "" || P(r, "password") == "" || Accounts.Any(a => a.Email == email) || FindProfile(email) != null) return Error(400, "user_exists");
			Accounts.Add(new Account { Email = email, Password = P(r, "password") });
			return Ok();
		}

		Reply EditUserManager(Account a, Request r)
		{
			if (P(r, "password") != "") a.Password = P(r, "password");
			a.Mobile = P(r, "mobile");
			return Ok();
		}

		Reply UserInfo(Request r)
		{
			tokens.TryGetValue(Q(r, "access_token"), out var who);
			if (who == null) return Error(401, "invalid_token");
			var versions = Enumerable.Range(1, 6).Select(c => O("curso", c.ToString(), "android", BundleVersion, "ios", BundleVersion, "wp8", BundleVersion)).ToList();
			if (who is Profile p)
			{
				var o = ProfileJson(p);
				if (p.Language != null) o["language"] = p.Language;
				o["versionPlataformas"] = versions;
				return Json(o);
			}
			var a = (Account)who;
			return Json(O("nombre", a.FirstName, "apellido1", a.SurName, "suscripcion", a.Subscription, "trial", a.Trial, "telefono", a.Mobile,
				"plataformaSuscripcion", 0, "language", a.Language, "versionPlataformas", versions, "enanos", a.Profiles.Select(ProfileJson).ToList()));
		}

		Reply ChangeLanguage(Request r)
		{
			tokens.TryGetValue(Q(r, "access_token"), out var who);
			if (who is Account a) a.Language = P(r, "language");
			else if (who is Profile p) p.Language = P(r, "language");
			else return Unauthorized();
			return Ok();
		}

		/// <summary>Each play (an object with "juego") raises its level's best stars, and the game's
		/// level by one (up to 4) when played at the reached level with a star or more; it wins the
		/// profile's medals of that game not yet achieved.</summary>
		Reply SetMetrics(Request r)
		{
			Metrics.Add(r.Body);
			var games = new List<object>();
			foreach (var play in Plays(r.Body))
			{
				var profile = Accounts.SelectMany(a => a.Profiles).FirstOrDefault(x => x.Id == Num(play, "enano"));
				string slug = play.GetProperty("juego").ToString();
				if (profile == null || slug == "") continue;
				if (!profile.Games.TryGetValue(slug, out var g)) profile.Games[slug] = g = new GameStars();
				int level = Num(play, "nivel"), stars = Num(play, "estrellas");
				while (g.Stars.Count < level) g.Stars.Add(0);
				if (level >= 1) g.Stars[level - 1] = Math.Max(g.Stars[level - 1], stars);
				if (stars >= 1 && level == g.Level && g.Level < 4) g.Level++;
				profile.Score += Num(play, "score");
				var won = profile.Medals.Where(m => m.GameSlug == slug && !m.Achieved).ToList();
				won.ForEach(m => m.Achieved = true);
				games.Add(O("slug", slug, "nivel", g.Level, "medallas", won.Select(m => (object)O("nombre", m.Name, "url", m.Url)).ToList()));
			}
			return Json(O("juegos", games));
		}

		Reply Ranking(Request r)
		{
			string course = P(r, "curso");
			return Json(Accounts.SelectMany(a => a.Profiles).Where(p => course == "" || p.Course.ToString() == course.Substring(0, 1)).OrderByDescending(p => p.Score)
				.Select(p => O("nombre", p.FirstName, "puntuacion", p.Score, "avatar", p.Avatar, "colegio", p.School, "medallas", MedalsJson(p))));
		}

		Reply StartBattle(Request r)
		{
			return WithEnano(r, me =>
			{
				var rival = FindProfile(P(r, "username"));
				if (rival == null) return Error(404, "user_not_found");
				string slug = P(r, "slugJuego");
				if (Battles.Any(b => b.Master == me && b.Rival == rival && b.Slug == slug && b.Status <= 2)) return Error(402, "battle_exists");
				var battle = new Battle { Id = ++nextId, Master = me, Rival = rival, Slug = slug, Level = Int(P(r, "level")) };
				Battles.Add(battle);
				Messages.Add(new Message { Id = ++nextId, To = rival.Id, From = me.Username, Title = me.Username, Text = slug, Type = 2, BattleId = battle.Id, Game = slug, Level = battle.Level });
				return Json(O("idBattle", battle.Id));
			});
		}

		Reply BattleResult(Request r)
		{
			return WithEnano(r, me => WithBattle(r, b =>
			{
				b.Results[me.Id] = new[] { "score", "totalQuestions", "rightQuestions", "totalTime", "GameTime" }.ToDictionary(k => k, k => P(r, k));
				if (b.Results.ContainsKey(b.Master.Id) && b.Results.ContainsKey(b.Rival.Id)) { b.Status = 3; b.End = DateTime.Today; }
				return Json(BattleJson(b, me));
			}));
		}

		Reply AddFriend(Request r)
		{
			return WithEnano(r, me =>
			{
				var other = FindProfile(P(r, "userName"));
				if (other == null) return Error(404, "user_not_found");
				Messages.Add(new Message { Id = ++nextId, To = other.Id, From = me.Username, Title = me.Username, Type = 1 });
				return Ok();
			});
		}

		Reply FriendAnswer(Request r, Profile me, bool accept)
		{
			var other = FindProfile(P(r, "userName"));
			Messages.RemoveAll(m => m.Id == Int(P(r, "idMensaje")));
			if (other == null) return Error(404, "user_not_found");
			if (accept && !me.Friends.Contains(other.Username)) { me.Friends.Add(other.Username); other.Friends.Add(me.Username); }
			return Ok();
		}

		Reply NewProfile(Request r)
		{
			var a = Acc(r);
			if (a == null) return Unauthorized();
			string alias = P(r, "alias");
			if (alias == "" || FindProfile(alias) != null || Accounts.Any(x => x.Email == alias)) return Error(400, "alias_exists");
			var p = new Profile { Id = ++nextId, Username = alias, Password = P(r, "passwordenano"), Account = a };
			a.Profiles.Add(p);
			return EditProfile(r);
		}

		Reply EditProfile(Request r)
		{
			var p = FindProfile(P(r, "alias"));
			if (p == null || p.Account != Acc(r)) return Error(404, "not_found");
			p.FirstName = P(r, "nombre");
			if (P(r, "passwordenano") != "") p.Password = P(r, "passwordenano");
			p.AvatarId = Int(P(r, "avatar"));
			p.Avatar = "uploads/avatares/" + p.AvatarId;
			p.Course = Int(P(r, "curso"));
			return Json(O("id", p.Id));
		}
		#endregion

		#region JSON shapes read by JsonParserCustom and WebServiceController

		Dictionary<string, object> ProfileJson(Profile p)
		{
			return O("id", p.Id, "username", p.Username, "nombre", p.FirstName, "apellido1", p.LastName, "curso", p.Course + "º Primaria",
				"avatar", p.Avatar, "avatarId", p.AvatarId, "suscripcion", p.Account.Subscription, "trial", p.Account.Trial, "telefono", p.Account.Mobile, "juegos", GamesJson(p));
		}

		List<object> GamesJson(Profile p)
		{
			return p.Games.Select(kv => (object)O("nombre", kv.Key, "nivel", kv.Value.Level, "dificultad", 0, "niveles", Stars(kv.Value))).ToList();
		}

		/// <summary>The stars of each of the game's four levels (0 for a level not played), and of the bonus level once played.</summary>
		static List<int> Stars(GameStars g)
		{
			return Enumerable.Range(0, Math.Max(4, g.Stars.Count)).Select(i => i < g.Stars.Count ? g.Stars[i] : 0).ToList();
		}

		List<object> MedalsJson(Profile p)
		{
			return p.Medals.Select(m => (object)O("nombre", m.Name, "url", m.Url, "descripcion", m.Description, "conseguido", m.Achieved, "juego-slug", m.GameSlug)).ToList();
		}

		Dictionary<string, object> MessageJson(Message m)
		{
			return O("id", m.Id, "profesor", m.From, "titulo", m.Title, "descripcion", m.Text, "leido", m.Read, "tipo", m.Type,
				"idBattle", m.Type == 2 ? m.BattleId : (object)null, "juego", m.Game, "nivelDificultad", m.Type == 2 ? m.Level : (object)null);
		}

		/// <summary>A battle seen by one side: "user..." are its results, "rival..." the other side's.</summary>
		Dictionary<string, object> BattleJson(Battle b, Profile me)
		{
			var other = me == b.Master ? b.Rival : b.Master;
			b.Results.TryGetValue(me.Id, out var mine);
			b.Results.TryGetValue(other.Id, out var theirs);
			Func<Dictionary<string, string>, string, object> get = (d, k) => d == null ? null : (object)Int(d[k]);
			return O("idBattle", b.Id, "slug", b.Slug, "nivelDificultad", b.Level, "statusBattle", b.Status,
				"masterUserName", me.Username, "masterSchool", me.School, "masterAvatar", me.Avatar,
				"rivalUserName", other.Username, "rivalSchool", other.School, "rivalAvatar", other.Avatar,
				"userscore", get(mine, "score"), "userAnswers", get(mine, "totalQuestions"), "userAnswersCorrect", get(mine, "rightQuestions"),
				"rivalUserscore", get(theirs, "score"), "rivalUserAnswers", get(theirs, "totalQuestions"), "rivalUserAnswersCorrect", get(theirs, "rightQuestions"),
				"timeGame", get(mine ?? theirs, "totalTime"),
				"resultBattle", b.Status == 3 ? Int(mine["score"]) > Int(theirs["score"]) : (object)null,
				"endDate", b.Status == 3 ? b.End.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) : null);
		}
		#endregion

		#region Helpers

		static Dictionary<string, object> O(params object[] kv)
		{
			var d = new Dictionary<string, object>();
			for (int i = 0; i < kv.Length; i += 2) if (kv[i + 1] != null) d[(string)kv[i]] = kv[i + 1];
			return d;
		}

		static Reply Text(int code, string type, string body) { return new Reply { Code = code, Type = type, Body = Encoding.UTF8.GetBytes(body) }; }
		static Reply Json(object o, int code = 200)
		{
			if (o is IEnumerable<object> e && !(o is List<object>)) o = e.ToList();
			return Text(code, "application/json; charset=utf-8", JsonSerializer.Serialize(o, jsonOptions));
		}
		static Reply Ok() { return Json(O()); }
		static Reply Error(int code, string error) { return Json(O("error", error), code); }
		static Reply Unauthorized() { return Error(401, "invalid_token"); }

		Reply FileOr(Dictionary<string, string> table, string key, string file, string type)
		{
			if (table.TryGetValue(key, out var text)) return Text(200, type, text);
			return File.Exists(file) ? Text(200, type, File.ReadAllText(file)) : Error(404, "not_found");
		}

		static string P(Request r, string key) { return r.Form.TryGetValue(key, out var v) ? v : Q(r, key); }
		static string Q(Request r, string key) { return r.Query.TryGetValue(key, out var v) ? v : ""; }
		static int Int(string s) { double.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d); return (int)d; }
		static int Num(JsonElement o, string key)
		{
			if (!o.TryGetProperty(key, out var v)) return 0;
			return v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : Int(v.ToString());
		}

		Account Acc(Request r)
		{
			tokens.TryGetValue(Q(r, "access_token"), out var who);
			return who as Account ?? (who as Profile)?.Account;
		}

		/// <summary>The profile named by the "enano" parameter, else the one logged in with the token.</summary>
		Reply WithEnano(Request r, Func<Profile, Reply> f)
		{
			tokens.TryGetValue(Q(r, "access_token"), out var who);
			int id = Int(P(r, "enano"));
			var p = id != 0 ? Accounts.SelectMany(a => a.Profiles).FirstOrDefault(x => x.Id == id) : who as Profile;
			return p == null ? Error(404, "enano_not_found") : f(p);
		}

		Reply WithMessage(Request r, Func<Message, Reply> f)
		{
			var m = Messages.FirstOrDefault(x => x.Id == Int(P(r, "id")));
			return m == null ? Error(404, "not_found") : f(m);
		}

		Reply WithBattle(Request r, Func<Battle, Reply> f)
		{
			var b = Battles.FirstOrDefault(x => x.Id == Int(P(r, "idBattle")));
			if (b != null) Messages.RemoveAll(m => m.Type == 2 && m.BattleId == b.Id);
			return b == null ? Error(404, "battle_not_found") : f(b);
		}

		/// <summary>The plays in a metrics body: every JSON object with a "juego" key, however wrapped
		/// (an array, an object holding one, or a form field holding the JSON).</summary>
		static List<JsonElement> Plays(string body)
		{
			var found = new List<JsonElement>();
			foreach (var text in new[] { body }.Concat(ParseForm(body).Values))
			{
				var t = text.Trim();
				if (!t.StartsWith("{") && !t.StartsWith("[")) continue;
				try { Walk(JsonDocument.Parse(t).RootElement, found); return found; } catch (JsonException) { }
			}
			return found;
		}

		static void Walk(JsonElement e, List<JsonElement> found)
		{
			if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("juego", out _)) found.Add(e);
			else if (e.ValueKind == JsonValueKind.Object) foreach (var p in e.EnumerateObject()) Walk(p.Value, found);
			else if (e.ValueKind == JsonValueKind.Array) foreach (var x in e.EnumerateArray()) Walk(x, found);
		}

		static Dictionary<string, string> ParseForm(string s)
		{
			var d = new Dictionary<string, string>();
			foreach (var pair in s.Split('&'))
			{
				if (pair == "") continue;
				int i = pair.IndexOf('=');
				Func<string, string> un = x => Uri.UnescapeDataString(x.Replace('+', ' '));
				d[un(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : un(pair.Substring(i + 1));
			}
			return d;
		}

		static Dictionary<string, string> ParseMultipart(string body, string boundary)
		{
			var d = new Dictionary<string, string>();
			foreach (var part in body.Split("--" + boundary))
			{
				int i = part.IndexOf("\r\n\r\n");
				var name = i < 0 ? null : Regex.Match(part.Substring(0, i), "name=\"?([^\";\r\n]+)");
				if (name == null || !name.Success) continue;
				var value = part.Substring(i + 4);
				d[name.Groups[1].Value] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
			}
			return d;
		}
		#endregion

		#region HTTP/1.1 over TcpListener (absolute-URI proxy requests and origin-form both)

		async Task AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
				lock (clients) clients.Add(client);
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (var stream = new BufferedStream(client.GetStream()))
			{
				try { while (HandleOne(stream)) { } } catch (IOException) { } catch (ObjectDisposedException) { } catch (InvalidOperationException) { }
				lock (clients) clients.Remove(client);
			}
		}

		bool HandleOne(Stream s)
		{
			var line = ReadLine(s);
			if (string.IsNullOrEmpty(line)) return false;
			var parts = line.Split(' ');
			var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (string h; !string.IsNullOrEmpty(h = ReadLine(s));)
				if (h.IndexOf(':') > 0) headers[h.Substring(0, h.IndexOf(':')).Trim()] = h.Substring(h.IndexOf(':') + 1).Trim();
			if (parts[0] == "CONNECT") { Write(s, new Reply { Code = 501, Type = "text/plain", Body = new byte[0] }, false); return false; }
			if (headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100")) { var c = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"); s.Write(c, 0, c.Length); s.Flush(); }
			var body = Encoding.UTF8.GetString(ReadBody(s, headers));

			string target = parts[1], host = headers.TryGetValue("Host", out var hh) ? hh : "";
			int scheme = target.IndexOf("://");
			if (scheme >= 0)
			{
				int slash = target.IndexOf('/', scheme + 3);
				host = slash < 0 ? target.Substring(scheme + 3) : target.Substring(scheme + 3, slash - scheme - 3);
				target = slash < 0 ? "/" : target.Substring(slash);
			}
			int q = target.IndexOf('?');
			headers.TryGetValue("Content-Type", out var type);
			var boundary = Regex.Match(type ?? "", "boundary=\"?([^\";]+)");
			var req = new Request
			{
				Method = parts[0], Host = host, Path = q < 0 ? target : target.Substring(0, q), Body = body,
				Query = ParseForm(q < 0 ? "" : target.Substring(q + 1)),
				Form = boundary.Success ? ParseMultipart(body, boundary.Groups[1].Value) : body.TrimStart().StartsWith("{") || body.TrimStart().StartsWith("[") ? new Dictionary<string, string>() : ParseForm(body),
			};
			Reply reply;
			lock (this)
			{
				Requests.Add(req);
				// Paths outside the route table fall through to the branches below. Any path under
				// /uploads/AssetBundles/ gets the same short text body instead of bundle data.
				// Unity cannot load those bytes as an AssetBundle, so a client that downloads one
				// from here gets no bundle.
				if (routes.TryGetValue(req.Path, out var handler)) reply = handler(req);
				else if (req.Path.StartsWith("/uploads/translation/"))
				{
					var file = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
					var iso = Regex.Match(file, "^language_(.+)\\.xml$").Groups[1].Value;
					reply = FileOr(Translations, iso, Path.Combine(ResourcesPath, "Languages", file), "text/xml; charset=utf-8");
				}
				else if (req.Path.StartsWith("/uploads/AssetBundles/")) reply = Text(200, "application/octet-stream", "AssetBundle stand-in");
				else reply = Error(404, "not_found");
			}
			bool keepAlive = parts.Length > 2 && parts[2] == "HTTP/1.1" && !(headers.TryGetValue("Connection", out var conn) && conn.Equals("close", StringComparison.OrdinalIgnoreCase));
			Write(s, reply, keepAlive);
			return keepAlive;
		}

		static void Write(Stream s, Reply r, bool keepAlive)
		{
			var reason = r.Code == 200 ? "OK" : r.Code == 400 ? "Bad Request" : r.Code == 401 ? "Unauthorized" : r.Code == 402 ? "Payment Required" : r.Code == 404 ? "Not Found" : "Not Implemented";
			var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + r.Code + " " + reason + "\r\nContent-Type: " + r.Type + "\r\nContent-Length: " + r.Body.Length
				+ "\r\nConnection: " + (keepAlive ? "keep-alive" : "close") + "\r\n\r\n");
			s.Write(head, 0, head.Length);
			s.Write(r.Body, 0, r.Body.Length);
			s.Flush();
		}

		static string ReadLine(Stream s)
		{
			var sb = new StringBuilder();
			for (int b; (b = s.ReadByte()) != '\n';)
			{
				if (b < 0) return sb.Length == 0 ? null : sb.ToString();
				if (b != '\r') sb.Append((char)b);
			}
			return sb.ToString();
		}

		static byte[] ReadBody(Stream s, Dictionary<string, string> headers)
		{
			var body = new MemoryStream();
			if (headers.TryGetValue("Content-Length", out var length)) Copy(s, body, int.Parse(length));
			else if (headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked"))
			{
				for (int size; (size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0; ReadLine(s)) Copy(s, body, size);
				while (!string.IsNullOrEmpty(ReadLine(s))) { }
			}
			return body.ToArray();
		}

		static void Copy(Stream from, Stream to, int count)
		{
			var buffer = new byte[8192];
			for (int n; count > 0 && (n = from.Read(buffer, 0, Math.Min(buffer.Length, count))) > 0; count -= n) to.Write(buffer, 0, n);
		}
		#endregion
	}
}
