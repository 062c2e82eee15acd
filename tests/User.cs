using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

// Answers a dialog as a user would, until disposed: once a window with this title shows, it gets
// the focus, the text replaces that of its focused box, then the key is pressed. A window still
// there seconds later, whose keys went astray, is answered again.
sealed class User : IDisposable
{
	private readonly ManualResetEvent answered = new ManualResetEvent(false);
	private readonly Task task;

	private User(string title, string text, string key)
	{
		task = Task.Run(() =>
		{
			string window;
			do
			{
				window = Xdotool("search --onlyvisible --maxdepth 1 --name \"^" + title + "$\"").Split('\n')[0];
				if (window.Length > 0)
				{
					Xdotool("windowfocus " + window + " sleep 0.5 key ctrl+a type --delay 20 \"" + text.Replace("\"", "\\\"") + "\"");
					Xdotool("windowfocus " + window + " key " + key);
				}
			}
			while (!answered.WaitOne(window.Length > 0 ? 3000 : 100));
		});
	}

	public static User Answer(string title, string text, string key = "Return")
	{
		return new User(title, text, key);
	}

	public void Dispose()
	{
		answered.Set();
		task.Wait();
	}

	private static string Xdotool(string arguments)
	{
		using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
		{
			string output = xdotool.StandardOutput.ReadToEnd();
			xdotool.WaitForExit();
			return output;
		}
	}
}
