/*
 * Wraps one Excel application and one workbook so LabVIEW can create or open a workbook and read
 * column A of the sheet named Sheet1 as strings. Each constructor starts a visible Excel and then
 * adds or opens a workbook, storing both in fields that the read methods and Quit share. GetData
 * and GetDataAsStrings both read cells A1:A100; the latter passes the range to the static
 * GetValuesFromCells to turn Excel's object array into strings. Errors while adding, opening or
 * reading are shown in a message box instead of being thrown, and Quit closes Excel and releases
 * the COM objects.
 */
using Excel=Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Excel_LV_Interop
{
	public class ExcelWrapper
	{
        /// <summary>
        /// Set by either constructor, exposed through Application and released by Quit.
        /// </summary>
        private Excel.ApplicationClass excelApp;
        /// <summary>
        /// Stays null if adding or opening failed; both read methods take their sheet from it.
        /// </summary>
        private Excel.Workbook workbook;

        //Constructors
        public ExcelWrapper(bool useTemplate)
        {NewExcelFile(useTemplate);}
        public ExcelWrapper(string filename, bool readOnly)
        {OpenExcelFile(filename,readOnly);}

        public Excel.ApplicationClass Application {get { return excelApp;}}
        public Excel.Workbook Workbook {get { return workbook;}}

		/// assists in casting typed interfaces to un-typed ones used by LabVIEW
        public static Excel._Workbook To_Workbook( Excel.Workbook arg) 
        {
        	return arg;
        }
        /// <summary>
        /// The cast throws InvalidCastException when arg is not a worksheet.
        /// </summary>
        public static Excel._Worksheet To_Worksheet(object arg)
        {
        	return (Excel._Worksheet)arg;
        }		

		/// <summary>
		/// This method will pull data out of whatever range is provided to it,
		/// and present it to LabVIEW as an array of strings, it will be necessary because LabVIEW
		/// does not know how to convert the object[,] from Excel to anything
		/// 
		/// Attention: this only works for a single column!!!!!!
		/// </summary>
		/// <param name="excelCell"></param>
		/// <returns></returns>
		public static string[] GetValuesFromCells(Excel.Range excelCell)
		{
			// Value2 of a multi-cell range is a 1-based object[rows, columns] array, so rows start
			// at 1 and land at index row-1; A1:A100 gives 100 strings.
			object [,]values = (object[,])excelCell.Value2;
			string[] return_array = new string[values.Length];
			for (int row = 1; row <= values.GetLength(0); row++)
			{
				string this_string;
				// Empty cells come back as null and become empty strings, so every row still fills
				// one entry.
				if (values[row,1]!=null){this_string = values[row,1].ToString();}else {this_string = "";}
				return_array[row-1] = this_string;
			}
			return return_array;
		}
		
		public void Quit()
		{ 
		// Each step has its own try, so a failing Quit still lets the COM release run.
		try
			{             excelApp.Quit();   }
		catch{ }
		// Releasing the COM references lets the Excel process end.
		try
			{             Marshal.ReleaseComObject(excelApp);   Marshal.ReleaseComObject(workbook);   }
		catch{ }
		}

        private void NewExcelFile(bool useTemplate)
        {

            try
            {
                excelApp = new Excel.ApplicationClass();
                excelApp.Visible=true;
                
                object template = Type.Missing;
                // xlWBATWorksheet gives a workbook with a single worksheet, while Type.Missing
                // lets Excel create its default new workbook.
                if (useTemplate)
                    template = Excel.XlWBATemplate.xlWBATWorksheet;
                workbook = excelApp.Workbooks.Add(template);
            }
            catch(Exception e)
            {
                // On failure workbook stays null, and later GetData calls will hit the catch
                // path.
                MessageBox.Show(e.Message);
            }

        }

        private void OpenExcelFile(string filename,bool readOnly)
        {
			// Created outside the try, so a failure to start Excel escapes the constructor, while
			// a failed open only shows a message.
			excelApp = new Excel.ApplicationClass();
			excelApp.Visible=true;
            try
            {
                // Arguments are positional: the third is ReadOnly and the eighth the Windows file
                // origin, and Type.Missing leaves an option at Excel's default.
                workbook = excelApp.Workbooks.Open(filename,
                    Type.Missing,
                    readOnly,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Excel.XlPlatform.xlWindows,
                    "",
                    true,
                    false,
                    Type.Missing,
                    true,
                    false,
                    false);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        
        public ArrayList GetData()
        {
            // Returned even on failure, and then empty, since the sheet and range lookups come
            // before any row is added.
            ArrayList arrayList = new ArrayList();
            try
            {
                
                Excel.Worksheet worksheet;
                Excel.Range excelCell;
                worksheet = (Excel.Worksheet)(workbook.Worksheets["Sheet1"]);
				excelCell = worksheet.get_Range("A1","A100");
                
                object [,]the_values = (object[,])excelCell.Value2;
                // The fixed bound of 100 matches the A1:A100 range, using the 1-based indices that
                // Value2 returns.
                for (int i = 1; i <= 100; i++)
                {
                    string this_string;
                    if (the_values[i,1]!=null){this_string = the_values[i,1].ToString();}else {this_string = "";}
                    arrayList.Add(this_string);
                }
                
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return arrayList;
        }
        public string [] GetDataAsStrings()
        {
            try
            {
                Excel.Worksheet worksheet;
                Excel.Range excelCell;
                Excel.Sheets sheets = workbook.Worksheets;
                worksheet = (Excel.Worksheet)sheets.get_Item("Sheet1");
                excelCell = worksheet.get_Range("a1","a100");

				
                // Same range as GetData, converted by the shared helper into a string array of one
                // entry per row.
                return GetValuesFromCells(excelCell);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
                // On any failure the caller receives this single message string in place of cell
                // data.
                return new string[]{"Could not read data"};
            }
            
        }
	}
}
