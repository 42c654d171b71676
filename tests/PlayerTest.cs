using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What every test class shares: the player started afresh on a prefs file of its own, what it
// printed, typed commands, and the check that nothing went wrong.
public abstract class PlayerTest : IDisposable
{
	protected StringWriter m_out;
	string m_prefs = Path.GetTempFileName();

	protected PlayerTest(string scene = null)
	{
		BasePageManager.sharedData.Clear();
		Start(scene);
	}

	// A fresh start of the player, at the scene if given; the prefs file is kept, as on a device,
	// and BasePageManager.sharedData too, as a test may set it for the scene it starts.
	protected void Start(string scene = null)
	{
		Engine.Reset();
		PlayerPrefs.path = m_prefs;
		Engine.output = m_out = new StringWriter();
		BasePageManager.cacheSprite.Clear();
		BasePageManager.cacheTexture2D.Clear();
		Player.Setup();
		if (scene != null)
			SceneManager.LoadScene(scene);
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.output = Console.Out;
		File.Delete(m_prefs);
	}

	protected void Do(string commands)
	{
		Player.Run(new StringReader(commands.Replace(';', '\n')));
	}

	protected int Count(string line)
	{
		return m_out.ToString().Split('\n').Count(l => l.TrimEnd('\r') == line);
	}

	protected static T Get<T>(string path)
	{
		return Player.Find(path).GetComponent<T>();
	}

	// Nothing thrown, no command missed its object ("error:"), nothing else matching the
	// pattern more; only in what was printed before upTo if given (a next scene's is not ours).
	protected void Clean(string more = null, string upTo = null)
	{
		string s = m_out.ToString();
		int i = upTo == null ? -1 : s.IndexOf(upTo);
		Assert.DoesNotMatch("Exception|error:" + (more == null ? "" : "|" + more), i < 0 ? s : s.Substring(0, i));
	}
}
