/*
 * Checks that ShowMyDialog finds its owner window by title and returns the picked paths.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NETFileDialog;
using Xunit;

public class NETOpenFileDialogTests
{
	[Fact]
	public void PicksFilesInADialogOwnedByTheNamedWindow()
	{
		string folder = Path.GetFullPath(".");
		using (Form owner = new Form { Text = "Dialog owner" })
		{
			owner.Show();
			NETOpenFileDialog dialog = new NETOpenFileDialog { Filter = "Excel Files (*.xls)|*.xls", Title = "Pick", InitialDirectory = folder, MultiSelect = true };
			// Typing both quoted names picks them together, and the xls filter does not stop the
			// typed Tests.dll.
			using (User.Answer("Pick", "\"fixture.xls\" \"Tests.dll\""))
				Assert.Equal(DialogResult.OK, dialog.ShowMyDialog("Dialog owner"));
			Assert.Equal(new[] { Path.Combine(folder, "fixture.xls"), Path.Combine(folder, "Tests.dll") }, dialog.FileNames);
		}
	}

	[Fact]
	public void NoWindowWithTheTitleThrows()
	{
		// Assert.Throws<Exception> passes only for that exact type, not a subclass.
		Exception error = Assert.Throws<Exception>(() => new NETOpenFileDialog().ShowMyDialog("No such window"));
		Assert.Equal("No such window not found!", error.Message);
	}
}
