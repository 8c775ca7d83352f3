using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the start does and types its commands; what it printed is read back.
public abstract class Play
{
	readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		Console.SetOut(printed);
		Time.frameCount = 0;
		Host.Start();
	}

	protected string Printed => printed.ToString();

	// Runs the commands and returns what they printed.
	protected string Run(params string[] lines)
	{
		int from = printed.GetStringBuilder().Length;
		foreach (string line in lines)
			Host.Command(line);
		return printed.ToString().Substring(from);
	}

	// Runs frames holding the keys until the condition holds, and returns what they printed.
	protected string Until(Func<bool> done, Func<string> keys = null, int most = 4000)
	{
		int from = printed.GetStringBuilder().Length;
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < most, "not reached in " + most + " frames");
			Host.Command("1 " + keys?.Invoke());
		}
		return printed.ToString().Substring(from);
	}

	protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string Hud(string name) => Find<UnityEngine.UI.Text>(name).text;
	protected static string Mouse(Vector3 at) => "mouse " + (400 + at.x * 20) + " " + (300 + at.z * 20);
}
