using System.Diagnostics;
using System.Threading.Tasks;

// Answers a dialog as a user would: once a window with this title shows, it gets the focus,
// the text is typed into its focused box, then the key is pressed.
static class User
{
	public static Task Answer(string title, string text, string key = "Return")
	{
		return Task.Run(() =>
		{
			Xdotool("search --sync --onlyvisible --maxdepth 1 --name \"^" + title + "$\""
				+ " windowfocus sleep 0.5 type --delay 20 \"" + text.Replace("\"", "\\\"") + "\"");
			Xdotool("key " + key);
		});
	}

	private static void Xdotool(string arguments)
	{
		Process.Start("xdotool", arguments).WaitForExit();
	}
}
