using System;
using System.Linq;
using System.Runtime.InteropServices;
using Excel=Microsoft.Office.Interop.Excel;
using Excel_LV_Interop;
using Xunit;

public class ExcelWrapperTests
{
	private static readonly string[] columnA = { "Name", "42", "", "Text" };

	[Fact]
	public void ReadsColumnAOfSheet1()
	{
		ExcelWrapper wrapper = new ExcelWrapper("fixture.xls", true);
		string[] strings = wrapper.GetDataAsStrings();
		// Exactly 100 entries come back, far more than the four filled cells checked next.
		Assert.Equal(100, strings.Length);
		Assert.Equal(columnA, strings.Take(4));
		// Cast<string> throws on any non-string item, so GetData must hold strings equal to these.
		Assert.Equal(strings, wrapper.GetData().Cast<string>());
		wrapper.Quit();
	}

	[Fact]
	public void GetValuesFromCellsReadsARangeReachedAsLabVIEWDoes()
	{
		ExcelWrapper wrapper = new ExcelWrapper("fixture.xls", false);
		Excel._Worksheet worksheet = ExcelWrapper.To_Worksheet(ExcelWrapper.To_Workbook(wrapper.Workbook).Worksheets["Sheet1"]);
		Assert.Equal(columnA, ExcelWrapper.GetValuesFromCells(worksheet.get_Range("A1", "A4")));
		Assert.Throws<InvalidCastException>(() => ExcelWrapper.To_Worksheet(wrapper.Workbook));
		wrapper.Quit();
	}

	[Fact]
	public void QuitClosesTheApplicationAndSwallowsAFailure()
	{
		ExcelWrapper wrapper = new ExcelWrapper(true);
		wrapper.Quit();
		Assert.Throws<COMException>(() => wrapper.Application.Workbooks);
		wrapper.Quit();
	}
}
