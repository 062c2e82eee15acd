using Excel=Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Windows.Forms;
using Excel_LV_Interop;
using NETFileDialog;

namespace Example
{
	/// <summary>
	/// Plays the LabVIEW caller of both libraries: a window of its own owns the open-file dialog,
	/// and column A of Sheet1 of each workbook picked is read as LabVIEW reads it.
	/// </summary>
	class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Form window = new Form();
			window.Text = "LabVIEW caller";
			window.Shown += delegate
			{
				NETOpenFileDialog dialog = new NETOpenFileDialog();
				dialog.Filter = "Excel Files (*.xls)|*.xls";
				dialog.Title = "Pick workbooks";
				dialog.MultiSelect = true;
				if (args.Length > 0)
					dialog.InitialDirectory = Path.GetFullPath(args[0]);
				if (dialog.ShowMyDialog(window.Text) == DialogResult.OK)
				{
					foreach (string file in dialog.FileNames)
					{
						ExcelWrapper wrapper = new ExcelWrapper(file, true);
						Excel._Workbook workbook = ExcelWrapper.To_Workbook(wrapper.Workbook);
						Excel._Worksheet worksheet = ExcelWrapper.To_Worksheet(workbook.Worksheets["Sheet1"]);
						string[] values = ExcelWrapper.GetValuesFromCells(worksheet.get_Range("A1", "A10"));
						Console.WriteLine(Path.GetFileName(file) + ": " + string.Join(", ", values));
						wrapper.Quit();
					}
				}
				window.Close();
			};
			Application.Run(window);
		}
	}
}
