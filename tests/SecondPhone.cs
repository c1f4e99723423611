using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// A second player's phone whose screen matters: play/'s start in a process of its own on its own device, against the
/// test's server stand-in (the game's singletons are static, so one process holds one player), fed play/'s commands
/// on its standard input; what it prints is kept.
/// </summary>
public sealed class SecondPhone : IDisposable
{
	private readonly Process process;

	private readonly StringBuilder output = new StringBuilder();

	public SecondPhone(string device)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "play.dll"), "--server", "127.0.0.1:" + Phone.Port, "--data", device })
		{
			start.ArgumentList.Add(argument);
		}
		start.Environment["SDK_SERVER_ADDRESS"] = Phone.Sdk;
		process = Process.Start(start);
		process.OutputDataReceived += (sender, line) =>
		{
			lock (output)
			{
				output.AppendLine(line.Data);
			}
		};
		process.BeginOutputReadLine();
	}

	/// <summary>
	/// A new player on a new device (past the offline tutorial) who chooses a hero and the name and comes to the lobby.
	/// </summary>
	public static SecondPhone NewPlayer(string name)
	{
		string device = Phone.NewDevice();
		Directory.CreateDirectory(device);
		File.WriteAllText(Path.Combine(device, "PlayerPrefs.json"), "{\"tutorial\":[\"i\",\"1\"]}");
		SecondPhone phone = new SecondPhone(device);
		phone.WaitFor("[scene] UIChooseCharacter");
		phone.Run("wait 1", "call ChooseHeroLogin.ChooseHero 1", "type ifName " + name, "call ChooseHeroLogin.ClickConfirm");
		phone.WaitFor("[scene] UILobbyLanII");
		phone.Run("wait 1");
		return phone;
	}

	public void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			process.StandardInput.WriteLine(line);
		}
		process.StandardInput.Flush();
	}

	private bool Holds(string text)
	{
		lock (output)
		{
			return output.ToString().Contains(text);
		}
	}

	/// <summary>
	/// Waits, in real time, until it has printed the text.
	/// </summary>
	public bool Printed(string text, int seconds = 30)
	{
		return SpinWait.SpinUntil(() => Holds(text), seconds * 1000);
	}

	/// <summary>
	/// Runs the test's own phone until this one has printed the text.
	/// </summary>
	public void WaitFor(string text)
	{
		Assert.True(Phone.RunUntil(() => Holds(text), 600f), "the second phone never printed " + text);
	}

	public override string ToString()
	{
		lock (output)
		{
			return output.ToString();
		}
	}

	public void Dispose()
	{
		if (!process.HasExited)
		{
			process.Kill();
		}
		process.Dispose();
	}
}
