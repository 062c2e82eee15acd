// Stand-in for Excel and its interop assembly: Excel is a COM server and there is no COM here,
// and the interop package is not served. It plays Excel's part for the members this project
// calls: a workbook file is read with ExcelDataReader and held in memory; nothing is written back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlWBATemplate { xlWBATWorksheet = -4167 }
	public enum XlPlatform { xlWindows = 2 }

	public class ApplicationClass
	{
		private readonly Workbooks workbooks;
		private bool quit;

		public ApplicationClass() { workbooks = new Workbooks(this); }

		public bool Visible { get; set; }
		public Workbooks Workbooks { get { Check(); return workbooks; } }
		// The stand-in has no window.
		public int Hwnd { get { Check(); return 0; } }

		public void Quit() { Check(); quit = true; }

		// A quit application and its workbooks can no longer be reached.
		internal void Check()
		{
			if (quit) throw new COMException("The RPC server is unavailable.");
		}
	}

	public class Workbooks
	{
		private readonly ApplicationClass app;

		internal Workbooks(ApplicationClass app) { this.app = app; }

		public Workbook Add(object Template)
		{
			app.Check();
			Sheets sheets = new Sheets();
			sheets.Add("Sheet1", new Worksheet(new List<object[]>()));
			return new Workbook(app, sheets);
		}

		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
			object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
			object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
			object Local, object CorruptLoad)
		{
			app.Check();
			Sheets sheets = new Sheets();
			using (FileStream stream = File.OpenRead(Filename))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						for (int col = 0; col < row.Length; col++)
						{
							object value = reader.GetValue(col);
							// Value2 gives dates as serial numbers.
							row[col] = value is DateTime ? ((DateTime)value).ToOADate() : value;
						}
						rows.Add(row);
					}
					sheets.Add(reader.Name, new Worksheet(rows));
				} while (reader.NextResult());
			}
			return new Workbook(app, sheets);
		}
	}

	public interface _Workbook
	{
		Sheets Worksheets { get; }
	}

	public class Workbook : _Workbook
	{
		private readonly ApplicationClass app;
		private readonly Sheets sheets;

		internal Workbook(ApplicationClass app, Sheets sheets) { this.app = app; this.sheets = sheets; }

		public Sheets Worksheets { get { app.Check(); return sheets; } }
	}

	public class Sheets
	{
		private readonly Dictionary<string, Worksheet> byName =
			new Dictionary<string, Worksheet>(StringComparer.OrdinalIgnoreCase);

		internal void Add(string name, Worksheet sheet) { byName[name] = sheet; }

		[IndexerName("Sheet")]
		public object this[object Index] { get { return get_Item(Index); } }

		public object get_Item(object Index)
		{
			Worksheet sheet;
			if (!byName.TryGetValue(Index.ToString(), out sheet)) throw new COMException("Invalid index.");
			return sheet;
		}
	}

	public interface _Worksheet
	{
		Range get_Range(object Cell1, object Cell2);
	}

	public class Worksheet : _Worksheet
	{
		private readonly List<object[]> rows;

		internal Worksheet(List<object[]> rows) { this.rows = rows; }

		// Cell1 and Cell2 are the corners in A1 style, such as "A1" and "b100".
		public Range get_Range(object Cell1, object Cell2)
		{
			int[] first = RowAndColumn(Cell1), last = RowAndColumn(Cell2);
			Array values = Array.CreateInstance(typeof(object),
				new int[] { last[0] - first[0] + 1, last[1] - first[1] + 1 }, new int[] { 1, 1 });
			for (int row = first[0]; row <= last[0]; row++)
				for (int col = first[1]; col <= last[1]; col++)
					if (row <= rows.Count && col <= rows[row - 1].Length)
						values.SetValue(rows[row - 1][col - 1], row - first[0] + 1, col - first[1] + 1);
			return new Range(values);
		}

		private static int[] RowAndColumn(object cell)
		{
			Match match = Regex.Match(cell.ToString().ToUpperInvariant(), "^([A-Z]+)([1-9][0-9]*)$");
			int col = 0;
			foreach (char letter in match.Groups[1].Value) col = col * 26 + letter - 'A' + 1;
			return new int[] { int.Parse(match.Groups[2].Value), col };
		}
	}

	public class Range
	{
		private readonly Array values;

		internal Range(Array values) { this.values = values; }

		// A 1-based object[rows, cols], empty cells null; a single cell gives its value itself.
		public object Value2 { get { return values.Length == 1 ? values.GetValue(1, 1) : values; } }
	}
}
