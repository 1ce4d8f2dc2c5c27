// Stand-in for the app's back-end server: an HttpListener on a loopback port that answers the calls
// the scripts make, from users, cards and achievements it keeps in memory. The form field
// "function" holds the BackEndCalls number; answers are JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using GoogleFu;
using Newtonsoft.Json;

namespace BackEnd
{
	public class BackEndServer : IDisposable
	{
		class Card
		{
			public int ID, cardType, companyID;
		}

		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		readonly List<User> users = new List<User>();
		readonly Dictionary<int, List<int>> userCards = new Dictionary<int, List<int>>();
		readonly Dictionary<int, List<int>> userCompanies = new Dictionary<int, List<int>>();
		readonly List<Achievement> achievements = new List<Achievement>();
		readonly List<Card> cards = new List<Card>();

		public string Address { get; }

		/// <summary>
		/// Starts listening on 127.0.0.1:port with one Admin account.
		/// </summary>
		public BackEndServer(int port, string adminEmail, string adminPassword)
		{
			Stickers_GoogleFu table = Stickers_GoogleFu.Instance;
			for (int i = 0; i < table.Rows.Count; i++)
				cards.Add(new Card { ID = int.Parse(table.rowNames[i].Substring(3)), cardType = int.Parse(table.Rows[i]._cardtype), companyID = int.Parse(table.Rows[i]._companyid) });
			AddUser(adminEmail, AccessType.Admin, "", adminPassword);
			Address = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Address);
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		public void Dispose()
		{
			listener.Close();
		}

		void OnRequest(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			}
			catch (Exception)
			{
				return;
			}
			int status = 200;
			string body;
			try
			{
				Dictionary<string, string> form = ReadForm(context.Request);
				lock (gate) body = JsonConvert.SerializeObject(Answer((BackEndCalls)int.Parse(form["function"]), form));
			}
			catch (UnauthorizedAccessException)
			{
				status = 401;
				body = "password required";
			}
			catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is ArgumentException)
			{
				status = 400;
				body = e.Message;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				form[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
			}
			return form;
		}

		static List<int> Ids(string list)
		{
			return list.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		}

		User Find(string email)
		{
			return users.FirstOrDefault(u => u.email == email);
		}

		User AddUser(string email, AccessType accessType, string area, string password)
		{
			User user = new User { ID = users.Count + 1, email = email, accessType = accessType, area = area, password = password };
			users.Add(user);
			userCards[user.ID] = cards.Where(c => c.cardType == 1).Select(c => c.ID).ToList();
			userCompanies[user.ID] = new List<int>();
			return user;
		}

		/// <summary>
		/// Gives the cards to the user; false for an unknown email.
		/// </summary>
		bool Give(string email, IEnumerable<int> cardIDs)
		{
			User user = Find(email);
			if (user == null) return false;
			List<int> owned = userCards[user.ID];
			foreach (int id in cardIDs)
			{
				if (!cards.Any(c => c.ID == id)) throw new ArgumentException("no card " + id);
				if (!owned.Contains(id)) owned.Add(id);
			}
			return true;
		}

		Achievement SetAchievement(int userID, int achievementID, int percentage)
		{
			if (!users.Any(u => u.ID == userID) || achievementID < 1 || achievementID > Achievements_GoogleFu.Instance.Rows.Count)
				throw new ArgumentException("no such user or achievement");
			Achievement achievement = achievements.FirstOrDefault(a => a.userID == userID && a.achievementID == achievementID);
			if (achievement == null)
			{
				achievement = new Achievement();
				achievement.SetInfo(achievements.Count + 1, userID, achievementID, 0, 0);
				achievements.Add(achievement);
			}
			achievement.SetInfo(_completePercentage: Math.Clamp(percentage, 0, 100));
			return achievement;
		}

		object Answer(BackEndCalls function, Dictionary<string, string> form)
		{
			switch (function)
			{
				case BackEndCalls.UserExists:
					return Find(form["email"]) != null;
				case BackEndCalls.NewUser:
					if (Find(form["email"]) != null) return false;
					AddUser(form["email"], (AccessType)int.Parse(form["accessType"]), form["area"], form["password"]);
					return true;
				case BackEndCalls.Login:
					User user = Find(form["email"]);
					if (user == null) return null;
					if (!form.TryGetValue("password", out string password))
					{
						if (user.password != "0") throw new UnauthorizedAccessException();
						return user;
					}
					return password == user.password ? user : null;
				case BackEndCalls.GetUserCompanies:
					return userCompanies[int.Parse(form["userID"])];
				case BackEndCalls.ListAllUsers:
					return users;
				case BackEndCalls.GiveAllStickers:
					return Give(form["email"], cards.Select(c => c.ID));
				case BackEndCalls.UnlockAll:
					users.ForEach(u => Give(u.email, cards.Select(c => c.ID)));
					return true;
				case BackEndCalls.ChangeAccessType:
					User changed = Find(form["email"]);
					if (changed == null || form["password"].Length == 0) return false;
					changed.password = form["password"];
					changed.accessType = (AccessType)int.Parse(form["accessType"]);
					userCompanies[changed.ID] = form.TryGetValue("companiesIDs", out string companies) ? Ids(companies) : new List<int>();
					return true;
				case BackEndCalls.GetUserStickers:
					User owner = Find(form["email"]) ?? throw new ArgumentException("no such user");
					return cards.Where(c => userCards[owner.ID].Contains(c.ID)).ToList();
				case BackEndCalls.GiveAnyStickers:
					return Give(form["email"], Ids(form["stickerIDs"]));
				case BackEndCalls.UpdateAchievement:
					return SetAchievement(int.Parse(form["userID"]), int.Parse(form["achievementID"]), int.Parse(form["completePercentage"]));
				case BackEndCalls.UpdateAchievements:
					return Ids(form["achievementIDs"]).Select(id => SetAchievement(int.Parse(form["userID"]), id, 100)).ToList();
				default:
					throw new ArgumentException("not a call of this back end: " + function);
			}
		}
	}
}
