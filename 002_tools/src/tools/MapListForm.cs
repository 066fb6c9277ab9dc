/*
 * A dialog that reads the map-source table from mapsource.xml in WorkDir when it loads and shows
 * it in a read-only grid. OK copies the current row's title, file name and four edge values into
 * the public fields and sets DialogResult to OK. Cancel closes with DialogResult.Cancel. Callers
 * set WorkDir before showing the form and read the fields after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace tools
{
	/// <summary>
	/// Lists the map sources kept in mapsource.xml; OK hands the chosen one back.
	/// </summary>
	public class MapListForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must be set before the form loads, because OnLoad combines it with the file name.
		/// </summary>
		public string WorkDir;
		public string FileName;
		public string Title;
		public double MapTop;
		public double MapLeft;
		public double MapRight;
		public double MapBottom;

		private System.Data.DataSet dataSet1;
		private System.Data.DataTable dtMapSource;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MapListForm()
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
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.dtMapSource = new System.Data.DataTable();
			this.dataSet1 = new System.Data.DataSet();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.button_ok = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dtMapSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dtMapSource
			// 
			this.dtMapSource.Columns.Add("Title");
			this.dtMapSource.Columns.Add("FileName");
			this.dtMapSource.Columns.Add("TopLatitude", typeof(System.Double));
			this.dtMapSource.Columns.Add("LeftLongitude", typeof(System.Double));
			this.dtMapSource.Columns.Add("RightLongitude", typeof(System.Double));
			this.dtMapSource.Columns.Add("BottomLatitude", typeof(System.Double));
			this.dtMapSource.TableName = "dtMapSource";
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
																		  this.dtMapSource});
			// 
			// dataGrid1
			// 
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(616, 224);
			this.dataGrid1.TabIndex = 0;
			// 
			// button_ok
			// 
			this.button_ok.Location = new System.Drawing.Point(464, 240);
			this.button_ok.Name = "button_ok";
			this.button_ok.TabIndex = 1;
			this.button_ok.Text = "OK";
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cancel.Location = new System.Drawing.Point(544, 240);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.TabIndex = 2;
			this.button_cancel.Text = "Cancel";
			// 
			// MapListForm
			// 
			this.AcceptButton = this.button_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button_cancel;
			this.ClientSize = new System.Drawing.Size(632, 273);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MapListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Open Image From Map Source";
			((System.ComponentModel.ISupportInitialize)(this.dtMapSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			try
			{
				// IgnoreSchema puts the rows into the designer-defined columns, so the edges keep
				// their double type. A read failure is reported and leaves the table empty.
				dataSet1.ReadXml(System.IO.Path.Combine(WorkDir, "mapsource.xml"),XmlReadMode.IgnoreSchema);
			}
			catch(Exception e2)
			{
				System.Windows.Forms.MessageBox.Show("No map source, create a new one" +e2.ToString());
			}
			// Mono: the grid edits a row that is not there when an empty list allows new rows.
			this.dtMapSource.DefaultView.AllowNew = false;
			this.dataGrid1.DataSource = this.dtMapSource;
		}

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			CurrencyManager cm = (CurrencyManager)this.BindingContext[this.dtMapSource];
			// Position is -1 when the table has no rows; OK then does nothing and the dialog stays
			// open.
			if(cm.Position < 0)
				return;
			DataRow r = ((DataRowView)cm.Current).Row;
			Title = r["Title"].ToString();
			FileName = r["FileName"].ToString();
			MapTop = Edge(r["TopLatitude"]);
			MapLeft = Edge(r["LeftLongitude"]);
			MapRight = Edge(r["RightLongitude"]);
			MapBottom = Edge(r["BottomLatitude"]);
			this.DialogResult = DialogResult.OK;
		}

		// An empty bound is 0.
		private static double Edge(object value)
		{
			// An absent edge comes back as DBNull; any other value is cast directly, which relies
			// on the column being typed double.
			return value == DBNull.Value ? 0 : (double)value;
		}
	}
}
