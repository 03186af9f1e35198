/*
 * Gives each test a freshly booted engine with logging silenced, a new temporary data folder and a
 * fixed random seed, plus helpers that advance it by frames or seconds.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts an empty engine with its own data folder.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineLoop.EchoLog = false;
		EngineLoop.Log.Clear();
		EngineLoop.DataPath = Directory.CreateTempSubdirectory("bmx-test").FullName;
		UnityEngine.Random.InitState(7);
		EngineLoop.Boot(-1);
	}

	protected static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }
	/// <summary>
	/// The frame count is truncated, so any remainder shorter than one frame is dropped, and a time
	/// under one frame runs no frames.
	/// </summary>
	protected static void Seconds(float s) { Frames((int)(s / EngineLoop.FrameTime)); }
}
