using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clear engine with no saved preferences and fixed random draws; what the
/// game prints is kept in Log, and no script may have thrown by the end.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		SDKManager.Instance = new SDKManager();
		iCloudManager.instance = new iCloudManager();
		UnityEngine.Random.InitState(7);
		Console.SetOut(Log);
	}

	// The scene as the start builds it, loaded and shown for one frame.
	protected static GameManager StartGame()
	{
		GameScene.Build();
		Engine.Run();
		Engine.Step();
		return GameManager.Instance;
	}

	// From the start to a run: the start panel comes after 1.5 s, and a tap starts the run.
	protected static GameManager StartRun()
	{
		GameManager gm = StartGame();
		Player.Wait(1.5f);
		Player.Tap();
		return gm;
	}

	// A run that ends on a rock after a second, with its end panel.
	protected static GameManager CrashRun()
	{
		GameManager gm = StartRun();
		Player.Wait(1);
		Spawn("Rock", gm.m_PlayerController.transform.position.x + 4, 0, 0.72f);
		Player.Wait(1);
		Assert.True(gm.endPanel.gameObject.activeSelf);
		return gm;
	}

	// A pooled object placed where the game's own spawning would place it.
	protected static GameObject Spawn(string pool, float x, float y, float z)
	{
		GameObject go = ObjectPooler.instance.GetPooledGameObject(pool);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.Errors);
		Engine.Clear();
	}
}
