using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene at time 0.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Host.Clear();
	}

	protected static T Add<T>(string name = "Object") where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// What the scripts log while the action runs.
	/// </summary>
	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
