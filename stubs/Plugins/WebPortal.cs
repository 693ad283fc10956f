// Stand-in of the web game portals' service (the IDNet and Kongregate page APIs a web build talks to), not the real
// service: one per portal, the API loaded for the game, the player's login, boards keeping their best score,
// stats, unlocked achievements and the portal's screens, all in memory and readable by tests.
using System;
using System.Collections.Generic;

public class WebPortal
{
	static readonly Dictionary<string, WebPortal> portals = new Dictionary<string, WebPortal>();

	public static WebPortal IdNet { get { return Get("IDNet"); } }
	public static WebPortal Kongregate { get { return Get("Kongregate"); } }

	public static WebPortal Get(string name)
	{
		WebPortal p;
		if (!portals.TryGetValue(name, out p)) portals[name] = p = new WebPortal();
		return p;
	}

	// Settings for the host and tests: the account the player logs in with (null: the login is cancelled).
	public string Account = "Player";

	// What the portal holds.
	public string UserName;
	public string Screen;
	public readonly Dictionary<string, long> Boards = new Dictionary<string, long>();
	public readonly List<string> Submitted = new List<string>();
	public readonly List<string> Achievements = new List<string>();
	public readonly List<string> Shown = new List<string>();

	public bool Loaded;
	public bool LoggedIn { get { return UserName != null; } }

	// Loads the API for the game; the callback gets the user info "id|name|token" (a guest until a login).
	public void Init(string appId, Action<string> loaded = null)
	{
		Loaded = true;
		if (loaded != null) loaded("0|" + (UserName ?? "Guest") + "|");
	}

	public void Login(Action<bool> callback)
	{
		if (Loaded && Account != null) UserName = Account;
		if (callback != null) callback(LoggedIn);
	}

	public void Logout() { UserName = null; }

	// A score or stat: kept per board as the best by the board's order; refused before the API is loaded.
	public bool Submit(string board, long value, bool higherIsBetter = true)
	{
		if (!Loaded || string.IsNullOrEmpty(board)) return false;
		Submitted.Add(board + ":" + value);
		long best;
		if (!Boards.TryGetValue(board, out best) || (higherIsBetter ? value > best : value < best)) Boards[board] = value;
		return true;
	}

	public void Unlock(string achievement)
	{
		if (Loaded && !Achievements.Contains(achievement)) Achievements.Add(achievement);
	}

	// A portal screen over the game: "board:<name>", "achievements", "branding:<what>", "ad".
	public void Show(string screen)
	{
		if (!Loaded) return;
		Screen = screen;
		Shown.Add(screen);
	}

	public void ShowBoard(string board, bool higherIsBetter)
	{
		Show("board:" + board + (higherIsBetter ? "" : " (lowest first)"));
	}

	public void Hide() { Screen = null; }
}
