/*
 * Drives Form1 through its buttons and answers its open dialog with User. It reads the private
 * wrapper field to check which spreadsheet is live and whether it was quit.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel_Demo;
using Excel_LV_Interop;
using Xunit;

public class Form1Tests
{
	private static readonly string fixture = Path.GetFullPath("fixture.xls");

	private static void Click(Form1 form, string button)
	{
		((Button)form.Controls[button]).PerformClick();
	}

	private static void Open(Form1 form, string text, string key = "Return")
	{
		// The answer starts in the background before the click, since the click blocks until the
		// modal dialog closes.
		using (User.Answer("Open", text, key))
			Click(form, "button_open");
	}

	private static object[] GetData(Form1 form)
	{
		Click(form, "button_getData");
		return ((ListBox)form.Controls["listBox_data"]).Items.Cast<object>().ToArray();
	}

	private static ExcelWrapper Spreadsheet(Form1 form)
	{
		// Renaming this private field breaks every test that checks the wrapper.
		return (ExcelWrapper)typeof(Form1).GetField("myInteropObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	private static void AssertQuit(ExcelWrapper spreadsheet)
	{
		Assert.Throws<COMException>(() => spreadsheet.Application.Workbooks);
	}

	[Fact]
	public void OpenSpreadsheetThenGetDataListsColumnA()
	{
		using (Form1 form = new Form1())
		{
			form.Show();
			Open(form, fixture);
			Assert.Equal(fixture, form.Controls["textBox_path"].Text);
			object[] rows = GetData(form);
			Assert.Equal(100, rows.Length);
			// The fifth, empty cell is listed as an empty string.
			Assert.Equal(new object[] { "Name", "42", "", "Text", "" }, rows.Take(5));
		}
	}

	[Fact]
	public void CancelledOpenKeepsTheOpenSpreadsheet()
	{
		using (Form1 form = new Form1())
		{
			form.Show();
			Open(form, fixture);
			ExcelWrapper first = Spreadsheet(form);
			// Escape cancels the dialog, so the wrapper, path and data must stay as they were.
			Open(form, "", "Escape");
			Assert.Same(first, Spreadsheet(form));
			Assert.NotNull(first.Application.Workbooks);
			Assert.Equal(fixture, form.Controls["textBox_path"].Text);
			Assert.Equal("Name", GetData(form)[0]);
		}
	}

	[Fact]
	public void NewSpreadsheetQuitsTheOpenOneAndListsEmptyRows()
	{
		using (Form1 form = new Form1())
		{
			form.Show();
			Assert.Empty(GetData(form));
			Click(form, "button_new");
			ExcelWrapper first = Spreadsheet(form);
			Click(form, "button_new");
			AssertQuit(first);
			// A new workbook has an empty Sheet1, so all 100 rows read as empty strings.
			Assert.Equal(Enumerable.Repeat((object)"", 100), GetData(form));
		}
	}

	[Fact]
	public void ClosingTheWindowQuitsTheSpreadsheet()
	{
		Form1 form = new Form1();
		form.Show();
		Click(form, "button_new");
		form.Dispose();
		AssertQuit(Spreadsheet(form));
	}
}
