// The player's side of the start: each command does what a person at the phone would do, and
// show prints the screen as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	public const string Help = "commands: wait S | tap | swipe left|right|up|down | press PANEL HANDLER | pause | show | quit";

	// Runs one typed command; returns what it prints.
	public static string Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		switch (w.Length > 0 ? w[0] : string.Empty)
		{
			case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
				Wait(seconds);
				return string.Empty;
			case "tap":
				Tap();
				return string.Empty;
			case "swipe" when w.Length == 2 && Array.IndexOf(new[] { "left", "right", "up", "down" }, w[1]) >= 0:
				Swipe(w[1]);
				return string.Empty;
			case "press" when w.Length == 3:
				return Press(w[1], w[2]) is string hidden ? hidden + " is not shown" : string.Empty;
			case "pause":
				Pause();
				return string.Empty;
			case "show":
				return Show();
		}
		return Help;
	}

	// Game time, 60 steps a second.
	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
			Engine.Step();
	}

	public static void Tap()
	{
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.mouseHeld = true;
		Engine.Step();
		Input.mouseHeld = false;
		Engine.Step();
	}

	// Pressed, dragged 100 px that way over four steps (a finger drifts a little across), released.
	public static void Swipe(string direction)
	{
		Vector3 move = direction == "left" ? new Vector3(-25, 1) : direction == "right" ? new Vector3(25, 1)
			: direction == "up" ? new Vector3(1, 25) : new Vector3(1, -25);
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.mouseHeld = true;
		Engine.Step();
		for (int i = 0; i < 4; i++)
		{
			Input.mousePosition += move;
			Engine.Step();
		}
		Input.mouseHeld = false;
		Engine.Step();
	}

	// What a tap on an NGUI button does: its handler is sent to the panel's object while that panel
	// is shown and, where the panel holds a button of that name, that button is shown too. Returns
	// the name of what is not shown, or null once pressed.
	public static string Press(string panel, string handler)
	{
		GameObject shown = null;
		foreach (GameObject go in Engine.Objects)
			if (shown == null && go.name == panel && go.activeInHierarchy)
				shown = go;
		if (shown == null)
			return panel;
		foreach (GameObject go in Engine.Objects)
			if (go.name == handler && go.GetComponent<UIButton>() != null && !go.activeInHierarchy)
				for (Transform t = go.transform.parent; t != null; t = t.parent)
					if (t.gameObject == shown)
						return handler;
		shown.SendMessage(handler);
		return null;
	}

	// The app is sent to the background.
	public static void Pause()
	{
		GameManager.Instance.gameObject.SendMessage("OnApplicationPause", true);
	}

	public static string Show()
	{
		GameManager gm = GameManager.Instance;
		CarController bike = gm.m_PlayerController;
		var text = new StringBuilder();
		text.AppendLine(string.Format(CultureInfo.InvariantCulture, "stage {0}  score {1}  coins {2}  high score {3}",
			Config.gameStage, gm.scoreNum, gm.coinLabel.text, Config.HightScore));
		text.AppendLine(string.Format(CultureInfo.InvariantCulture, "bike {0}  lane {1}  x {2:F1}  y {3:F1}  state {4}",
			Config.currentCarIndex, (int)Config.currentRoadIndex, bike.transform.position.x, bike.transform.position.y, bike.carState));
		MonoBehaviour[] panels = { gm.loadingPanel, gm.startPanel, gm.gamePanel, gm.endPanel, gm.prizePanel,
			gm.settingPanel, gm.languagePanel, gm.everyPlayPanel, gm.pausePanel, gm.characterPanel };
		foreach (MonoBehaviour panel in panels)
			if (panel.gameObject.activeInHierarchy)
			{
				text.Append(panel.name + ":");
				Widgets(panel.transform, text);
				text.AppendLine();
			}
		text.Append("out:");
		foreach (GameObject prefab in ObjectPooler.instance.pooledPrefabs)
		{
			int count = Out(prefab.name);
			if (count > 0)
				text.Append(" " + prefab.name + " " + count);
		}
		return text.ToString();
	}

	// How many objects of the pool are out.
	public static int Out(string pool)
	{
		int count = 0;
		foreach (GameObject go in Engine.Objects)
			if (go.name == pool + "(Clone)" && go.activeInHierarchy)
				count++;
		return count;
	}

	static void Widgets(Transform t, StringBuilder text)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.text.Length > 0)
			text.Append(" \"" + label.text + "\"");
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null)
			text.Append(" [" + sprite.spriteName + "]");
		for (int i = 0; i < t.childCount; i++)
			Widgets(t.GetChild(i), text);
	}
}
