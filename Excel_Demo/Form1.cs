/*
 * A Windows Forms window that holds at most one Excel_LV_Interop.ExcelWrapper at a time and lets
 * the user replace it or read data from it. Open Spreadsheet builds the wrapper from a chosen .xls
 * file, honouring the read-only box, and New Spreadsheet builds one from the template box alone.
 * Either button first quits any current wrapper. Get Data lists whatever the current wrapper's
 * GetData returns, and closing the form quits the wrapper.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Excel_Demo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.TextBox textBox_path;
		private System.Windows.Forms.Button button_open;
		private System.Windows.Forms.Button button_new;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private string filename;
		private int processID;
		private Excel_LV_Interop.ExcelWrapper myInteropObject;
		private System.Windows.Forms.Button button_getData;
		private System.Windows.Forms.ListBox listBox_data;
		private System.Windows.Forms.CheckBox checkBox_readonly;
		private System.Windows.Forms.CheckBox checkBox_useTemplate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Quit errors are swallowed, including when no wrapper was ever created, so disposal
			// always continues.
			try
			{
				myInteropObject.Quit();
			}
			catch{}
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.textBox_path = new System.Windows.Forms.TextBox();
			this.button_open = new System.Windows.Forms.Button();
			this.button_new = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.button_getData = new System.Windows.Forms.Button();
			this.listBox_data = new System.Windows.Forms.ListBox();
			this.checkBox_readonly = new System.Windows.Forms.CheckBox();
			this.checkBox_useTemplate = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// textBox_path
			// 
			this.textBox_path.Location = new System.Drawing.Point(32, 24);
			this.textBox_path.Multiline = true;
			this.textBox_path.Name = "textBox_path";
			this.textBox_path.Size = new System.Drawing.Size(408, 40);
			this.textBox_path.TabIndex = 0;
			this.textBox_path.Text = "";
			// 
			// button_open
			// 
			this.button_open.Location = new System.Drawing.Point(32, 96);
			this.button_open.Name = "button_open";
			this.button_open.Size = new System.Drawing.Size(176, 23);
			this.button_open.TabIndex = 1;
			this.button_open.Text = "Open Spreadsheet";
			this.button_open.Click += new System.EventHandler(this.button_open_Click);
			// 
			// button_new
			// 
			this.button_new.Location = new System.Drawing.Point(32, 184);
			this.button_new.Name = "button_new";
			this.button_new.Size = new System.Drawing.Size(176, 23);
			this.button_new.TabIndex = 1;
			this.button_new.Text = "New Spreadsheet";
			this.button_new.Click += new System.EventHandler(this.button_new_Click);
			// 
			// button_getData
			// 
			this.button_getData.Location = new System.Drawing.Point(32, 264);
			this.button_getData.Name = "button_getData";
			this.button_getData.Size = new System.Drawing.Size(176, 23);
			this.button_getData.TabIndex = 1;
			this.button_getData.Text = "Get Data";
			this.button_getData.Click += new System.EventHandler(this.button_getData_Click);
			// 
			// listBox_data
			// 
			this.listBox_data.HorizontalScrollbar = true;
			this.listBox_data.Location = new System.Drawing.Point(232, 96);
			this.listBox_data.Name = "listBox_data";
			this.listBox_data.ScrollAlwaysVisible = true;
			this.listBox_data.Size = new System.Drawing.Size(232, 134);
			this.listBox_data.TabIndex = 2;
			// 
			// checkBox_readonly
			// 
			this.checkBox_readonly.Location = new System.Drawing.Point(64, 136);
			this.checkBox_readonly.Name = "checkBox_readonly";
			this.checkBox_readonly.TabIndex = 3;
			this.checkBox_readonly.Text = "read only?";
			// 
			// checkBox_useTemplate
			// 
			this.checkBox_useTemplate.Location = new System.Drawing.Point(64, 224);
			this.checkBox_useTemplate.Name = "checkBox_useTemplate";
			this.checkBox_useTemplate.TabIndex = 4;
			this.checkBox_useTemplate.Text = "template?";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 310);
			this.Controls.Add(this.checkBox_useTemplate);
			this.Controls.Add(this.checkBox_readonly);
			this.Controls.Add(this.listBox_data);
			this.Controls.Add(this.button_open);
			this.Controls.Add(this.textBox_path);
			this.Controls.Add(this.button_new);
			this.Controls.Add(this.button_getData);
			this.Name = "Form1";
			this.Text = "Excel Demo";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Finds the process whose main window handle, compared as text, matches the wrapper's
		/// Excel window handle, and keeps the first matching Id.
		/// </summary>
		private void GetProcessID()
		{
			System.Diagnostics.Process[] processes;

			//Gets all process IDs
			processes = System.Diagnostics.Process.GetProcesses();

			//go through all of those process ID's to find the one that has the matching main window handle
			for (int x=0;x<=processes.GetUpperBound(0);x++)
			{
				if (processes[x].MainWindowHandle.ToString()==myInteropObject.Application.Hwnd.ToString()) 
				{
					//we found our process so save the process ID and break out of teh loop
					processID=processes[x].Id;
					Console.WriteLine(processID);
					break;
				}
			}
		}

		private void button_new_Click(object sender, System.EventArgs e)
		{
			if (myInteropObject!=null) 
			{
				// Errors from quitting the old instance are ignored so a new wrapper is still
				// created.
				try{myInteropObject.Quit();}
				catch{}
			}

			myInteropObject = new Excel_LV_Interop.ExcelWrapper(checkBox_useTemplate.Checked);
		}

		private void button_open_Click(object sender, System.EventArgs e)
		{
			// The filter limits the dialog to .xls files.
			openFileDialog1.Filter = "Excel Files (*.xls)|*.xls";

			// If the dialog is cancelled, the open spreadsheet and filename are left as they are.
			if (openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				filename = openFileDialog1.FileName;
				textBox_path.Text = filename;
			}
			else
				return;
			
			// The previous wrapper is quit only once a file has been chosen, so cancelling keeps
			// it open.
			if (myInteropObject!=null) 
			{
				try{myInteropObject.Quit();}
				catch{}
			}
			
			myInteropObject = new Excel_LV_Interop.ExcelWrapper(filename, checkBox_readonly.Checked);
		}

		private void button_getData_Click(object sender, System.EventArgs e)
		{
			// The list is cleared first, so it stays empty when no spreadsheet is loaded.
			listBox_data.Items.Clear();
			if (myInteropObject!=null) 
			{
				myInteropObject.GetDataAsStrings();			
				
				foreach (object data in myInteropObject.GetData())
				{
					listBox_data.Items.Add(data);
				}
			}
		}
	}
}
