/*
 * Lets the user browse and edit a list of map sources, each made of a title, an image file name
 * and four edge coordinates, kept in mapsource.xml under WorkDir. OnLoad reads that file into a
 * one-table DataSet and binds the grid and the read-only summary boxes to the table. It also takes
 * the CurrencyManager whose Position names the current row. Insert, Edit and Delete set status and
 * call isEnabled(true), which splits the stored decimal degrees into degree, minute and second
 * boxes. Ok and Cancel call isEnabled(false), which joins those boxes back into signed decimal
 * degrees on the current row, and SaveMapSource writes the table back to the file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;



namespace tools
{
	public class MapSourceForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Last action chosen: "start", "insert", "edit", "delete" or "cancel". Only "edit" and
		/// "delete" change what isEnabled(false) and the Ok button do.
		/// </summary>
		string status;
		/// <summary>
		/// Follows the current row for the grid and every bound box. It is set in OnLoad, so every
		/// handler that uses it needs the form to have loaded. Its Position is also used as the
		/// index into dtMapSource.Rows when coordinates are written.
		/// </summary>
		private System.Windows.Forms.CurrencyManager cmMapSource;
		/// <summary>
		/// Folder that holds mapsource.xml and where the Browse dialog starts. OnLoad reads it, so
		/// it has to be set before the form is shown.
		/// </summary>
		public string WorkDir;

		private System.Data.DataSet dataSet1;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		/// <summary>
		/// The single table: Title (nulls rejected), FileName, and the four edges as doubles in
		/// signed decimal degrees. Its TableName matches the grid style's MappingName, and that
		/// match is what applies the grid's column layout.
		/// </summary>
		private System.Data.DataTable dtMapSource;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBox_bottom;
		private System.Windows.Forms.TextBox textBox_right;
		private System.Windows.Forms.TextBox textBox_left;
		private System.Windows.Forms.TextBox textBox_top;
		private System.Windows.Forms.Button button_browse;
		private System.Windows.Forms.TextBox textBox_fileName;
		private System.Windows.Forms.TextBox textBox_title;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label_sec3;
		private System.Windows.Forms.Label label_min3;
		private System.Windows.Forms.Label label_de3;
		private System.Windows.Forms.Label labelsec4;
		private System.Windows.Forms.Label label_min4;
		private System.Windows.Forms.Label label_de4;
		private System.Windows.Forms.Label label_sec2;
		private System.Windows.Forms.Label label_min2;
		private System.Windows.Forms.Label label_de2;
		private System.Windows.Forms.Label label_sec1;
		private System.Windows.Forms.Label label_min1;
		private System.Windows.Forms.Label label_de1;
		private System.Windows.Forms.Label label_bottom;
		private System.Windows.Forms.Label label_right;
		private System.Windows.Forms.Label label1_left;
		private System.Windows.Forms.Label label_top;
		private System.Windows.Forms.Label label_file;
		private System.Windows.Forms.Label label_title;
		private System.Windows.Forms.TextBox textBox_right3;
		private System.Windows.Forms.TextBox textBox_right1;
		private System.Windows.Forms.TextBox textBox_bottom2;
		private System.Windows.Forms.TextBox textBox_bottom1;
		private System.Windows.Forms.TextBox textBox_left3;
		private System.Windows.Forms.TextBox textBox_left2;
		private System.Windows.Forms.TextBox textBox_left1;
		private System.Windows.Forms.TextBox textBox_top3;
		private System.Windows.Forms.TextBox textBox_top2;
		private System.Windows.Forms.TextBox textBox_top1;
		private System.Windows.Forms.TextBox textBox_right2;
		private System.Windows.Forms.TextBox textBox_bottom3;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton8;
		private System.Windows.Forms.RadioButton radioButton7;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button_edit;
		private System.Windows.Forms.Button button_delete;
		private System.Windows.Forms.Button button_colse;
		private System.Windows.Forms.Button button_insert;
		private System.Windows.Forms.Button button_next;
		private System.Windows.Forms.Button button_pre;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls and the empty table; no rows exist until OnLoad reads the file.
		/// </summary>
		public MapSourceForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dtMapSource = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataSet1 = new System.Data.DataSet();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.textBox_right3 = new System.Windows.Forms.TextBox();
			this.label_sec3 = new System.Windows.Forms.Label();
			this.label_min3 = new System.Windows.Forms.Label();
			this.textBox_right2 = new System.Windows.Forms.TextBox();
			this.label_de3 = new System.Windows.Forms.Label();
			this.textBox_right1 = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButton8 = new System.Windows.Forms.RadioButton();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.textBox_bottom3 = new System.Windows.Forms.TextBox();
			this.labelsec4 = new System.Windows.Forms.Label();
			this.label_min4 = new System.Windows.Forms.Label();
			this.textBox_bottom2 = new System.Windows.Forms.TextBox();
			this.label_de4 = new System.Windows.Forms.Label();
			this.textBox_bottom1 = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.textBox_left3 = new System.Windows.Forms.TextBox();
			this.label_sec2 = new System.Windows.Forms.Label();
			this.label_min2 = new System.Windows.Forms.Label();
			this.textBox_left2 = new System.Windows.Forms.TextBox();
			this.label_de2 = new System.Windows.Forms.Label();
			this.textBox_left1 = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.textBox_top3 = new System.Windows.Forms.TextBox();
			this.label_sec1 = new System.Windows.Forms.Label();
			this.label_min1 = new System.Windows.Forms.Label();
			this.textBox_top2 = new System.Windows.Forms.TextBox();
			this.label_de1 = new System.Windows.Forms.Label();
			this.textBox_top1 = new System.Windows.Forms.TextBox();
			this.textBox_bottom = new System.Windows.Forms.TextBox();
			this.label_bottom = new System.Windows.Forms.Label();
			this.textBox_right = new System.Windows.Forms.TextBox();
			this.label_right = new System.Windows.Forms.Label();
			this.textBox_left = new System.Windows.Forms.TextBox();
			this.label1_left = new System.Windows.Forms.Label();
			this.textBox_top = new System.Windows.Forms.TextBox();
			this.label_top = new System.Windows.Forms.Label();
			this.button_browse = new System.Windows.Forms.Button();
			this.textBox_fileName = new System.Windows.Forms.TextBox();
			this.label_file = new System.Windows.Forms.Label();
			this.textBox_title = new System.Windows.Forms.TextBox();
			this.label_title = new System.Windows.Forms.Label();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button_edit = new System.Windows.Forms.Button();
			this.button_delete = new System.Windows.Forms.Button();
			this.button_colse = new System.Windows.Forms.Button();
			this.button_insert = new System.Windows.Forms.Button();
			this.button_next = new System.Windows.Forms.Button();
			this.button_pre = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dtMapSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			this.panel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// dtMapSource
			// 
			this.dtMapSource.Columns.AddRange(new System.Data.DataColumn[] {
																			   this.dataColumn1,
																			   this.dataColumn3,
																			   this.dataColumn4,
																			   this.dataColumn5,
																			   this.dataColumn6,
																			   this.dataColumn7});
			this.dtMapSource.TableName = "dtMapSource";
			// 
			// dataColumn1
			// 
			this.dataColumn1.AllowDBNull = false;
			this.dataColumn1.ColumnName = "Title";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "FileName";
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "TopLatitude";
			this.dataColumn4.DataType = typeof(System.Double);
			// 
			// dataColumn5
			// 
			this.dataColumn5.ColumnName = "LeftLongitude";
			this.dataColumn5.DataType = typeof(System.Double);
			// 
			// dataColumn6
			// 
			this.dataColumn6.ColumnName = "RightLongitude";
			this.dataColumn6.DataType = typeof(System.Double);
			// 
			// dataColumn7
			// 
			this.dataColumn7.ColumnName = "BottomLatitude";
			this.dataColumn7.DataType = typeof(System.Double);
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
																		  this.dtMapSource});
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 245);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(832, 280);
			this.panel2.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.textBox_bottom);
			this.groupBox1.Controls.Add(this.label_bottom);
			this.groupBox1.Controls.Add(this.textBox_right);
			this.groupBox1.Controls.Add(this.label_right);
			this.groupBox1.Controls.Add(this.textBox_left);
			this.groupBox1.Controls.Add(this.label1_left);
			this.groupBox1.Controls.Add(this.textBox_top);
			this.groupBox1.Controls.Add(this.label_top);
			this.groupBox1.Controls.Add(this.button_browse);
			this.groupBox1.Controls.Add(this.textBox_fileName);
			this.groupBox1.Controls.Add(this.label_file);
			this.groupBox1.Controls.Add(this.textBox_title);
			this.groupBox1.Controls.Add(this.label_title);
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.groupBox4);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Location = new System.Drawing.Point(24, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(776, 224);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Map Information";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.radioButton6);
			this.groupBox5.Controls.Add(this.radioButton5);
			this.groupBox5.Controls.Add(this.textBox_right3);
			this.groupBox5.Controls.Add(this.label_sec3);
			this.groupBox5.Controls.Add(this.label_min3);
			this.groupBox5.Controls.Add(this.textBox_right2);
			this.groupBox5.Controls.Add(this.label_de3);
			this.groupBox5.Controls.Add(this.textBox_right1);
			this.groupBox5.Location = new System.Drawing.Point(400, 144);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(360, 40);
			this.groupBox5.TabIndex = 58;
			this.groupBox5.TabStop = false;
			// 
			// radioButton6
			// 
			this.radioButton6.Location = new System.Drawing.Point(312, 16);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.Size = new System.Drawing.Size(32, 16);
			this.radioButton6.TabIndex = 36;
			this.radioButton6.Text = "E";
			// 
			// radioButton5
			// 
			this.radioButton5.Checked = true;
			this.radioButton5.Location = new System.Drawing.Point(280, 16);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(32, 16);
			this.radioButton5.TabIndex = 35;
			this.radioButton5.TabStop = true;
			this.radioButton5.Text = "W";
			// 
			// textBox_right3
			// 
			this.textBox_right3.Location = new System.Drawing.Point(208, 16);
			this.textBox_right3.Name = "textBox_right3";
			this.textBox_right3.Size = new System.Drawing.Size(40, 20);
			this.textBox_right3.TabIndex = 34;
			this.textBox_right3.Text = "";
			// 
			// label_sec3
			// 
			this.label_sec3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_sec3.Location = new System.Drawing.Point(248, 16);
			this.label_sec3.Name = "label_sec3";
			this.label_sec3.Size = new System.Drawing.Size(16, 16);
			this.label_sec3.TabIndex = 33;
			this.label_sec3.Text = "\"";
			// 
			// label_min3
			// 
			this.label_min3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_min3.Location = new System.Drawing.Point(184, 16);
			this.label_min3.Name = "label_min3";
			this.label_min3.Size = new System.Drawing.Size(16, 16);
			this.label_min3.TabIndex = 32;
			this.label_min3.Text = "\'";
			// 
			// textBox_right2
			// 
			this.textBox_right2.Location = new System.Drawing.Point(144, 16);
			this.textBox_right2.Name = "textBox_right2";
			this.textBox_right2.Size = new System.Drawing.Size(32, 20);
			this.textBox_right2.TabIndex = 30;
			this.textBox_right2.Text = "";
			// 
			// label_de3
			// 
			this.label_de3.Location = new System.Drawing.Point(88, 16);
			this.label_de3.Name = "label_de3";
			this.label_de3.Size = new System.Drawing.Size(48, 16);
			this.label_de3.TabIndex = 29;
			this.label_de3.Text = "Degree";
			// 
			// textBox_right1
			// 
			this.textBox_right1.Location = new System.Drawing.Point(16, 16);
			this.textBox_right1.Name = "textBox_right1";
			this.textBox_right1.Size = new System.Drawing.Size(64, 20);
			this.textBox_right1.TabIndex = 27;
			this.textBox_right1.Text = "";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.radioButton8);
			this.groupBox4.Controls.Add(this.radioButton7);
			this.groupBox4.Controls.Add(this.textBox_bottom3);
			this.groupBox4.Controls.Add(this.labelsec4);
			this.groupBox4.Controls.Add(this.label_min4);
			this.groupBox4.Controls.Add(this.textBox_bottom2);
			this.groupBox4.Controls.Add(this.label_de4);
			this.groupBox4.Controls.Add(this.textBox_bottom1);
			this.groupBox4.Location = new System.Drawing.Point(400, 176);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(360, 40);
			this.groupBox4.TabIndex = 57;
			this.groupBox4.TabStop = false;
			// 
			// radioButton8
			// 
			this.radioButton8.Location = new System.Drawing.Point(312, 16);
			this.radioButton8.Name = "radioButton8";
			this.radioButton8.Size = new System.Drawing.Size(32, 16);
			this.radioButton8.TabIndex = 36;
			this.radioButton8.Text = "S";
			// 
			// radioButton7
			// 
			this.radioButton7.Checked = true;
			this.radioButton7.Location = new System.Drawing.Point(280, 16);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.Size = new System.Drawing.Size(32, 16);
			this.radioButton7.TabIndex = 35;
			this.radioButton7.TabStop = true;
			this.radioButton7.Text = "N";
			// 
			// textBox_bottom3
			// 
			this.textBox_bottom3.Location = new System.Drawing.Point(208, 16);
			this.textBox_bottom3.Name = "textBox_bottom3";
			this.textBox_bottom3.Size = new System.Drawing.Size(40, 20);
			this.textBox_bottom3.TabIndex = 34;
			this.textBox_bottom3.Text = "";
			// 
			// labelsec4
			// 
			this.labelsec4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelsec4.Location = new System.Drawing.Point(248, 16);
			this.labelsec4.Name = "labelsec4";
			this.labelsec4.Size = new System.Drawing.Size(16, 16);
			this.labelsec4.TabIndex = 33;
			this.labelsec4.Text = "\"";
			// 
			// label_min4
			// 
			this.label_min4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_min4.Location = new System.Drawing.Point(184, 16);
			this.label_min4.Name = "label_min4";
			this.label_min4.Size = new System.Drawing.Size(16, 16);
			this.label_min4.TabIndex = 32;
			this.label_min4.Text = "\'";
			// 
			// textBox_bottom2
			// 
			this.textBox_bottom2.Location = new System.Drawing.Point(144, 16);
			this.textBox_bottom2.Name = "textBox_bottom2";
			this.textBox_bottom2.Size = new System.Drawing.Size(32, 20);
			this.textBox_bottom2.TabIndex = 30;
			this.textBox_bottom2.Text = "";
			// 
			// label_de4
			// 
			this.label_de4.Location = new System.Drawing.Point(88, 16);
			this.label_de4.Name = "label_de4";
			this.label_de4.Size = new System.Drawing.Size(48, 16);
			this.label_de4.TabIndex = 29;
			this.label_de4.Text = "Degree";
			// 
			// textBox_bottom1
			// 
			this.textBox_bottom1.Location = new System.Drawing.Point(16, 16);
			this.textBox_bottom1.Name = "textBox_bottom1";
			this.textBox_bottom1.Size = new System.Drawing.Size(64, 20);
			this.textBox_bottom1.TabIndex = 27;
			this.textBox_bottom1.Text = "";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton4);
			this.groupBox3.Controls.Add(this.radioButton3);
			this.groupBox3.Controls.Add(this.textBox_left3);
			this.groupBox3.Controls.Add(this.label_sec2);
			this.groupBox3.Controls.Add(this.label_min2);
			this.groupBox3.Controls.Add(this.textBox_left2);
			this.groupBox3.Controls.Add(this.label_de2);
			this.groupBox3.Controls.Add(this.textBox_left1);
			this.groupBox3.Location = new System.Drawing.Point(400, 112);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(360, 40);
			this.groupBox3.TabIndex = 56;
			this.groupBox3.TabStop = false;
			// 
			// radioButton4
			// 
			this.radioButton4.Location = new System.Drawing.Point(312, 16);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(32, 16);
			this.radioButton4.TabIndex = 36;
			this.radioButton4.Text = "E";
			// 
			// radioButton3
			// 
			this.radioButton3.Checked = true;
			this.radioButton3.Location = new System.Drawing.Point(280, 16);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(32, 16);
			this.radioButton3.TabIndex = 35;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "W";
			// 
			// textBox_left3
			// 
			this.textBox_left3.Location = new System.Drawing.Point(208, 16);
			this.textBox_left3.Name = "textBox_left3";
			this.textBox_left3.Size = new System.Drawing.Size(40, 20);
			this.textBox_left3.TabIndex = 34;
			this.textBox_left3.Text = "";
			// 
			// label_sec2
			// 
			this.label_sec2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_sec2.Location = new System.Drawing.Point(248, 16);
			this.label_sec2.Name = "label_sec2";
			this.label_sec2.Size = new System.Drawing.Size(16, 16);
			this.label_sec2.TabIndex = 33;
			this.label_sec2.Text = "\"";
			// 
			// label_min2
			// 
			this.label_min2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_min2.Location = new System.Drawing.Point(184, 16);
			this.label_min2.Name = "label_min2";
			this.label_min2.Size = new System.Drawing.Size(16, 16);
			this.label_min2.TabIndex = 32;
			this.label_min2.Text = "\'";
			// 
			// textBox_left2
			// 
			this.textBox_left2.Location = new System.Drawing.Point(144, 16);
			this.textBox_left2.Name = "textBox_left2";
			this.textBox_left2.Size = new System.Drawing.Size(32, 20);
			this.textBox_left2.TabIndex = 30;
			this.textBox_left2.Text = "";
			// 
			// label_de2
			// 
			this.label_de2.Location = new System.Drawing.Point(88, 16);
			this.label_de2.Name = "label_de2";
			this.label_de2.Size = new System.Drawing.Size(48, 16);
			this.label_de2.TabIndex = 29;
			this.label_de2.Text = "Degree";
			// 
			// textBox_left1
			// 
			this.textBox_left1.Location = new System.Drawing.Point(16, 16);
			this.textBox_left1.Name = "textBox_left1";
			this.textBox_left1.Size = new System.Drawing.Size(64, 20);
			this.textBox_left1.TabIndex = 27;
			this.textBox_left1.Text = "";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButton2);
			this.groupBox2.Controls.Add(this.radioButton1);
			this.groupBox2.Controls.Add(this.textBox_top3);
			this.groupBox2.Controls.Add(this.label_sec1);
			this.groupBox2.Controls.Add(this.label_min1);
			this.groupBox2.Controls.Add(this.textBox_top2);
			this.groupBox2.Controls.Add(this.label_de1);
			this.groupBox2.Controls.Add(this.textBox_top1);
			this.groupBox2.Location = new System.Drawing.Point(400, 80);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(360, 40);
			this.groupBox2.TabIndex = 55;
			this.groupBox2.TabStop = false;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(312, 16);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(32, 16);
			this.radioButton2.TabIndex = 36;
			this.radioButton2.Text = "S";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(280, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(32, 16);
			this.radioButton1.TabIndex = 35;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "N";
			// 
			// textBox_top3
			// 
			this.textBox_top3.Location = new System.Drawing.Point(208, 16);
			this.textBox_top3.Name = "textBox_top3";
			this.textBox_top3.Size = new System.Drawing.Size(40, 20);
			this.textBox_top3.TabIndex = 34;
			this.textBox_top3.Text = "";
			// 
			// label_sec1
			// 
			this.label_sec1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_sec1.Location = new System.Drawing.Point(248, 16);
			this.label_sec1.Name = "label_sec1";
			this.label_sec1.Size = new System.Drawing.Size(16, 16);
			this.label_sec1.TabIndex = 33;
			this.label_sec1.Text = "\"";
			// 
			// label_min1
			// 
			this.label_min1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_min1.Location = new System.Drawing.Point(184, 16);
			this.label_min1.Name = "label_min1";
			this.label_min1.Size = new System.Drawing.Size(16, 16);
			this.label_min1.TabIndex = 32;
			this.label_min1.Text = "\'";
			// 
			// textBox_top2
			// 
			this.textBox_top2.Location = new System.Drawing.Point(144, 16);
			this.textBox_top2.Name = "textBox_top2";
			this.textBox_top2.Size = new System.Drawing.Size(32, 20);
			this.textBox_top2.TabIndex = 30;
			this.textBox_top2.Text = "";
			// 
			// label_de1
			// 
			this.label_de1.Location = new System.Drawing.Point(88, 16);
			this.label_de1.Name = "label_de1";
			this.label_de1.Size = new System.Drawing.Size(48, 16);
			this.label_de1.TabIndex = 29;
			this.label_de1.Text = "Degree";
			// 
			// textBox_top1
			// 
			this.textBox_top1.Location = new System.Drawing.Point(16, 16);
			this.textBox_top1.Name = "textBox_top1";
			this.textBox_top1.Size = new System.Drawing.Size(64, 20);
			this.textBox_top1.TabIndex = 27;
			this.textBox_top1.Text = "";
			// 
			// textBox_bottom
			// 
			this.textBox_bottom.Location = new System.Drawing.Point(152, 184);
			this.textBox_bottom.Name = "textBox_bottom";
			this.textBox_bottom.ReadOnly = true;
			this.textBox_bottom.Size = new System.Drawing.Size(232, 20);
			this.textBox_bottom.TabIndex = 46;
			this.textBox_bottom.Text = "";
			// 
			// label_bottom
			// 
			this.label_bottom.Location = new System.Drawing.Point(16, 184);
			this.label_bottom.Name = "label_bottom";
			this.label_bottom.Size = new System.Drawing.Size(136, 16);
			this.label_bottom.TabIndex = 45;
			this.label_bottom.Text = "Bottom Latitude:";
			// 
			// textBox_right
			// 
			this.textBox_right.Location = new System.Drawing.Point(152, 152);
			this.textBox_right.Name = "textBox_right";
			this.textBox_right.ReadOnly = true;
			this.textBox_right.Size = new System.Drawing.Size(232, 20);
			this.textBox_right.TabIndex = 36;
			this.textBox_right.Text = "";
			// 
			// label_right
			// 
			this.label_right.Location = new System.Drawing.Point(16, 152);
			this.label_right.Name = "label_right";
			this.label_right.Size = new System.Drawing.Size(144, 23);
			this.label_right.TabIndex = 35;
			this.label_right.Text = "Right Longitude:";
			// 
			// textBox_left
			// 
			this.textBox_left.Location = new System.Drawing.Point(152, 120);
			this.textBox_left.Name = "textBox_left";
			this.textBox_left.ReadOnly = true;
			this.textBox_left.Size = new System.Drawing.Size(232, 20);
			this.textBox_left.TabIndex = 25;
			this.textBox_left.Text = "";
			// 
			// label1_left
			// 
			this.label1_left.Location = new System.Drawing.Point(16, 120);
			this.label1_left.Name = "label1_left";
			this.label1_left.Size = new System.Drawing.Size(128, 23);
			this.label1_left.TabIndex = 24;
			this.label1_left.Text = "Left Lonitude:";
			// 
			// textBox_top
			// 
			this.textBox_top.Location = new System.Drawing.Point(152, 88);
			this.textBox_top.Name = "textBox_top";
			this.textBox_top.ReadOnly = true;
			this.textBox_top.Size = new System.Drawing.Size(232, 20);
			this.textBox_top.TabIndex = 8;
			this.textBox_top.Text = "";
			// 
			// label_top
			// 
			this.label_top.Location = new System.Drawing.Point(16, 88);
			this.label_top.Name = "label_top";
			this.label_top.Size = new System.Drawing.Size(128, 23);
			this.label_top.TabIndex = 7;
			this.label_top.Text = "Top Latitude:";
			// 
			// button_browse
			// 
			this.button_browse.Location = new System.Drawing.Point(672, 56);
			this.button_browse.Name = "button_browse";
			this.button_browse.Size = new System.Drawing.Size(80, 24);
			this.button_browse.TabIndex = 4;
			this.button_browse.Text = "Browse";
			this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
			// 
			// textBox_fileName
			// 
			this.textBox_fileName.Location = new System.Drawing.Point(104, 56);
			this.textBox_fileName.Name = "textBox_fileName";
			this.textBox_fileName.Size = new System.Drawing.Size(560, 20);
			this.textBox_fileName.TabIndex = 3;
			this.textBox_fileName.Text = "";
			// 
			// label_file
			// 
			this.label_file.Location = new System.Drawing.Point(24, 56);
			this.label_file.Name = "label_file";
			this.label_file.Size = new System.Drawing.Size(56, 23);
			this.label_file.TabIndex = 2;
			this.label_file.Text = "FileName:";
			// 
			// textBox_title
			// 
			this.textBox_title.Location = new System.Drawing.Point(104, 24);
			this.textBox_title.Name = "textBox_title";
			this.textBox_title.Size = new System.Drawing.Size(648, 20);
			this.textBox_title.TabIndex = 1;
			this.textBox_title.Text = "";
			// 
			// label_title
			// 
			this.label_title.Location = new System.Drawing.Point(24, 24);
			this.label_title.Name = "label_title";
			this.label_title.Size = new System.Drawing.Size(32, 23);
			this.label_title.TabIndex = 0;
			this.label_title.Text = "Title:";
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(832, 245);
			this.dataGrid1.TabIndex = 4;
			this.dataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								  this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dataGrid1;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5,
																												  this.dataGridTextBoxColumn6,
																												  this.dataGridTextBoxColumn7});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "dtMapSource";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Title";
			this.dataGridTextBoxColumn1.MappingName = "Title";
			this.dataGridTextBoxColumn1.Width = 150;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "FileName";
			this.dataGridTextBoxColumn3.MappingName = "FileName";
			this.dataGridTextBoxColumn3.Width = 300;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "Top Latitude";
			this.dataGridTextBoxColumn4.MappingName = "TopLatitude";
			this.dataGridTextBoxColumn4.Width = 75;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "Left Longitude";
			this.dataGridTextBoxColumn5.MappingName = "LeftLongitude";
			this.dataGridTextBoxColumn5.Width = 80;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "Right Latitude";
			this.dataGridTextBoxColumn6.MappingName = "RightLongitude";
			this.dataGridTextBoxColumn6.Width = 80;
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.Format = "";
			this.dataGridTextBoxColumn7.FormatInfo = null;
			this.dataGridTextBoxColumn7.HeaderText = "Bottom Lonitude";
			this.dataGridTextBoxColumn7.MappingName = "BottomLatitude";
			this.dataGridTextBoxColumn7.Width = 90;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.button_edit);
			this.panel1.Controls.Add(this.button_delete);
			this.panel1.Controls.Add(this.button_colse);
			this.panel1.Controls.Add(this.button_insert);
			this.panel1.Controls.Add(this.button_next);
			this.panel1.Controls.Add(this.button_pre);
			this.panel1.Controls.Add(this.button_cancel);
			this.panel1.Controls.Add(this.button_ok);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 232);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(832, 48);
			this.panel1.TabIndex = 10;
			// 
			// button_edit
			// 
			this.button_edit.Location = new System.Drawing.Point(344, 16);
			this.button_edit.Name = "button_edit";
			this.button_edit.TabIndex = 16;
			this.button_edit.Text = "Edit";
			this.button_edit.Click += new System.EventHandler(this.button_edit_Click);
			// 
			// button_delete
			// 
			this.button_delete.Location = new System.Drawing.Point(264, 16);
			this.button_delete.Name = "button_delete";
			this.button_delete.TabIndex = 15;
			this.button_delete.Text = "Delete";
			this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
			// 
			// button_colse
			// 
			this.button_colse.Location = new System.Drawing.Point(688, 16);
			this.button_colse.Name = "button_colse";
			this.button_colse.TabIndex = 14;
			this.button_colse.Text = "Colse";
			this.button_colse.Click += new System.EventHandler(this.button_colse_Click);
			// 
			// button_insert
			// 
			this.button_insert.Location = new System.Drawing.Point(184, 16);
			this.button_insert.Name = "button_insert";
			this.button_insert.TabIndex = 13;
			this.button_insert.Text = "Insert";
			this.button_insert.Click += new System.EventHandler(this.button_insert_Click);
			// 
			// button_next
			// 
			this.button_next.Location = new System.Drawing.Point(104, 16);
			this.button_next.Name = "button_next";
			this.button_next.TabIndex = 12;
			this.button_next.Text = "Next";
			this.button_next.Click += new System.EventHandler(this.button_next_Click);
			// 
			// button_pre
			// 
			this.button_pre.Location = new System.Drawing.Point(24, 16);
			this.button_pre.Name = "button_pre";
			this.button_pre.TabIndex = 11;
			this.button_pre.Text = "Previous";
			this.button_pre.Click += new System.EventHandler(this.button_pre_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.Location = new System.Drawing.Point(536, 16);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.TabIndex = 10;
			this.button_cancel.Text = "Cancel";
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// button_ok
			// 
			this.button_ok.Location = new System.Drawing.Point(456, 16);
			this.button_ok.Name = "button_ok";
			this.button_ok.TabIndex = 9;
			this.button_ok.Text = "Ok";
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.dataGrid1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(832, 245);
			this.panel3.TabIndex = 5;
			// 
			// MapSourceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(832, 525);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Name = "MapSourceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MapSourceForm";
			((System.ComponentModel.ISupportInitialize)(this.dtMapSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			try
			{
				// IgnoreSchema reads the data into the columns built by the designer, so stored
				// coordinates load as doubles and data for columns outside that schema is dropped.
				// A missing or unreadable file leaves the table empty.
				dataSet1.ReadXml(System.IO.Path.Combine(WorkDir, "mapsource.xml"),XmlReadMode.IgnoreSchema);
			}
			catch(Exception e2)
			{
				System.Windows.Forms.MessageBox.Show("No map source, create a new one" +e2.ToString());
			}
			// Every binding uses the table object itself as its source, so the grid and all six
			// boxes share the one CurrencyManager fetched below.
			this.dataGrid1.DataSource = this.dtMapSource;
			textBox_title.DataBindings.Add("Text", this.dtMapSource,"Title");
			textBox_fileName.DataBindings.Add("Text", this.dtMapSource,"FileName");
			textBox_top.DataBindings.Add("Text", this.dtMapSource, "TopLatitude");
			textBox_left.DataBindings.Add("Text", this.dtMapSource, "LeftLongitude");
			textBox_right.DataBindings.Add("Text", this.dtMapSource, "RightLongitude");
			textBox_bottom.DataBindings.Add("Text", this.dtMapSource, "BottomLatitude");
			
			// Looking up the same table object in BindingContext returns the manager those
			// bindings already follow.
			this.cmMapSource = (System.Windows.Forms.CurrencyManager)this.BindingContext[this.dtMapSource];
			this.cmMapSource.Position = 0;
			status = "start";
			// The form starts in browse mode with the "start" status, which writes nothing into
			// the rows.
			isEnabled(false);

		}

		private void button_colse_Click(object sender, System.EventArgs e)
		{
			// Saving happens only through this button. Closing the window any other way does not
			// write the file. If saving fails, the form stays open with its changes.
			if(SaveMapSource())
				Close();
		}
		private bool SaveMapSource()
		{
			try
			{
				// IgnoreSchema writes the rows without a schema, in the form OnLoad reads back.
				dataSet1.WriteXml(System.IO.Path.Combine(WorkDir, "mapsource.xml"),XmlWriteMode.IgnoreSchema);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				return false;
			}
			return true;
		}

		private void button_pre_Click(object sender, System.EventArgs e)
		{
			// Stops at the first row instead of moving past it.
			if(this.cmMapSource.Position >0)
				this.cmMapSource.Position = this.cmMapSource.Position -1;
		}

		private void button_next_Click(object sender, System.EventArgs e)
		{
			// Stops at the last row; with an empty table Count-1 is -1, so nothing moves.
			if(this.cmMapSource.Position < this.cmMapSource.Count-1)
				this.cmMapSource.Position = this.cmMapSource.Position + 1;
		}

		private void button_insert_Click(object sender, System.EventArgs e)
		{
			DataRow r = this.dtMapSource.NewRow();
			// Title rejects nulls, so a single space is put in before the row is added; adding a
			// row with a null Title would throw.
			r["Title"] = " ";
			dtMapSource.Rows.Add(r);
			// Moves to the appended row, so the bound boxes show it and isEnabled(true) finds no
			// stored coordinates to split.
			this.cmMapSource.Position = this.cmMapSource.Count-1;
			status = "insert";
			isEnabled(true);

		}

		private void button_delete_Click(object sender, System.EventArgs e)
		{
			// Delete only switches to entry mode. The row is removed when Ok is clicked, while
			// status is still "delete".
			status = "delete";
			isEnabled(true);
		}

		private void button_edit_Click(object sender, System.EventArgs e)
		{
			// Only under this status does an emptied set of boxes clear a stored coordinate when
			// entry mode ends.
			status = "edit";
			isEnabled(true);
		}

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			// A degree, minute or second box that does not hold a number is rejected, and entry
			// mode stays on.
			double number;
			foreach(TextBox c in DegreeBoxes())
				if(c.Text != "" && !Double.TryParse(c.Text, out number))
				{
					System.Windows.Forms.MessageBox.Show("Degrees, minutes and seconds must be numbers.");
					return;
				}
			// Leaving entry mode first writes the boxes into the current row, and only then does a
			// pending delete remove that row.
			isEnabled(false);
			// With an empty table the position is -1, and there is no row to remove.
			if(status == "delete" && this.cmMapSource.Position >= 0)
				dtMapSource.Rows.RemoveAt(this.cmMapSource.Position);
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			// Cancel keeps the row as it was: the edits bound to the row are cancelled, and the
			// boxes are emptied under a status that has leaving entry mode write nothing.
			this.cmMapSource.CancelCurrentEdit();
			foreach(TextBox c in DegreeBoxes())
				c.Text = "";
			status = "cancel";
			isEnabled(false);
		}

		/// <summary>
		/// The degree, minute and second boxes of the four edges.
		/// </summary>
		private System.Collections.ArrayList DegreeBoxes()
		{
			// Collects the three text boxes of each edge group (top, left, bottom, right), twelve
			// in all, and skips the labels and radio buttons.
			System.Collections.ArrayList boxes = new System.Collections.ArrayList();
			foreach(GroupBox box in new GroupBox[]{this.groupBox2, this.groupBox3, this.groupBox4, this.groupBox5})
				foreach(Control c in box.Controls)
					if(c is TextBox)
						boxes.Add(c);
			return boxes;
		}
		/// <summary>
		/// Switches between browse mode (false) and entry mode (true). Browse mode shows the
		/// navigation and action buttons and enables the grid. Entry mode shows Ok and Cancel and
		/// enables the title, file and edge inputs. Each call also moves data between the current
		/// row and the degree boxes, so it is meant to run once per change of mode.
		/// </summary>
		private void isEnabled(bool Enable)
		{
			this.button_insert.Visible = !Enable;
			this.button_delete.Visible = !Enable;
			this.button_edit.Visible = !Enable;
			this.button_pre.Visible = !Enable;
			this.button_pre.Visible = !Enable;
			this.button_next.Visible = !Enable;
			this.dataGrid1.Enabled = !Enable; 
			this.button_ok.Visible = Enable;
			this.button_cancel.Visible = Enable;
			this.textBox_title.Enabled = Enable;
			this.textBox_fileName.Enabled = Enable;
			this.groupBox2.Enabled = Enable;
			this.groupBox3.Enabled = Enable;
			this.groupBox4.Enabled = Enable;
			this.groupBox5.Enabled = Enable;
			if(!Enable)
			{
				// A partly filled set of boxes leaves the stored value unchanged. A fully empty set
				// clears it only when the user emptied the boxes while editing.
				if(this.textBox_top1.Text !="" && this.textBox_top2.Text !="" && this.textBox_top3.Text !="")
				{
					double top;
					// Joins degrees, minutes and seconds. For example, 30, 15 and 36 give 30 +
					// 15/60 + 36/3600 = 30.26, and checking S (radioButton2) turns that into
					// -30.26.
					top  = System.Convert.ToDouble(this.textBox_top1.Text) + System.Convert.ToDouble(this.textBox_top2.Text)/60+System.Convert.ToDouble(this.textBox_top3.Text)/3600;
					if(this.radioButton2.Checked)
						top  =  - top;
					// Writes into the row at the manager's position, which is the row the bound
					// boxes show.
					this.dtMapSource.Rows[this.cmMapSource.Position]["TopLatitude"] = top;
				}
				else if(status == "edit" && this.cmMapSource.Position>=0)
					this.dtMapSource.Rows[this.cmMapSource.Position]["TopLatitude"] = DBNull.Value;
         
				if(this.textBox_left1.Text !="" && this.textBox_left2.Text !="" && this.textBox_left3.Text !="")
				{
					double left;
					left  = System.Convert.ToDouble(this.textBox_left1.Text) + System.Convert.ToDouble(this.textBox_left2.Text)/60+System.Convert.ToDouble(this.textBox_left3.Text)/3600;
					// For the left edge, W (radioButton3) gives the minus sign; otherwise the
					// value stays positive.
					if(this.radioButton3.Checked)
						left = 0 - left;
					this.dtMapSource.Rows[this.cmMapSource.Position]["LeftLongitude"] = left;
				}
				else if(status == "edit" && this.cmMapSource.Position>=0)
					this.dtMapSource.Rows[this.cmMapSource.Position]["LeftLongitude"] = DBNull.Value;
             
				if(this.textBox_bottom1.Text !="" && this.textBox_bottom2.Text !="" && this.textBox_bottom3.Text !="")
				{
					double bottom;
					bottom  = System.Convert.ToDouble(this.textBox_bottom1.Text) + System.Convert.ToDouble(this.textBox_bottom2.Text)/60+System.Convert.ToDouble(this.textBox_bottom3.Text)/3600;
					// For the bottom edge, S (radioButton8) gives the minus sign.
					if(this.radioButton8.Checked)
						bottom = - bottom;
					this.dtMapSource.Rows[this.cmMapSource.Position]["BottomLatitude"] = bottom;
				}
				else if(status == "edit" && this.cmMapSource.Position>=0)
					this.dtMapSource.Rows[this.cmMapSource.Position]["BottomLatitude"] = DBNull.Value;
             
				if(this.textBox_right1.Text !="" && this.textBox_right2.Text !="" && this.textBox_right3.Text !="")
				{
					double right;
					right  = System.Convert.ToDouble(this.textBox_right1.Text) + System.Convert.ToDouble(this.textBox_right2.Text)/60+System.Convert.ToDouble(this.textBox_right3.Text)/3600;
					// For the right edge, W (radioButton5) gives the minus sign.
					if(this.radioButton5.Checked)
						right = - right;
					this.dtMapSource.Rows[this.cmMapSource.Position]["RightLongitude"] = right;
				}
				else if(status == "edit" && this.cmMapSource.Position>=0)
					this.dtMapSource.Rows[this.cmMapSource.Position]["RightLongitude"] = DBNull.Value;

				// The boxes are emptied on every return to browse mode, so moving to another row
				// never shows the previous row's split values.
				this.textBox_top1.Text ="";
				this.textBox_top2.Text ="";
				this.textBox_top3.Text ="";

				this.textBox_left1.Text ="";
				this.textBox_left2.Text ="";
				this.textBox_left3.Text ="";

				this.textBox_right1.Text ="";
				this.textBox_right2.Text ="";
				this.textBox_right3.Text ="";

				this.textBox_bottom1.Text ="";
				this.textBox_bottom2.Text ="";
				this.textBox_bottom3.Text ="";
			}
			// With no row left, a bound box can still show the last row's text; there is nothing
			// to split.
			else if(this.cmMapSource.Position >= 0)
			{
				// An empty summary box is taken to mean the cell holds no value, so the cast to
				// double below runs only when the box shows a number.
				if(this.textBox_top.Text !="")
				{
					double top = (double)(this.dtMapSource.Rows[this.cmMapSource.Position]["TopLatitude"]);
					// Zero and below select S. The sign is then dropped and carried only by the
					// radio button.
					if( top > 0)
						this.radioButton1.Checked = true;
					else
						this.radioButton2.Checked = true;
					top = Math.Abs(top);
					// Position splits the value into degrees, minutes and seconds from one
					// rounded count of seconds, so a stored 10.1 opens as 10 6' 0" and is
					// stored back unchanged.
					TrackingController.Position p = new TrackingController.Position(top, 0);
					int d1 = p.LatDegree();
					int d2 = p.LatMin();
					int d3 = p.LatSec();
					this.textBox_top1.Text = System.Convert.ToString(d1);
					this.textBox_top2.Text = System.Convert.ToString(d2);
					this.textBox_top3.Text = System.Convert.ToString(d3);

				}
				if(this.textBox_left.Text != "")
				{
					double left = (double)(this.dtMapSource.Rows[this.cmMapSource.Position]["LeftLongitude"]);
					// For longitudes only the W button is set or cleared, and on saving the sign
					// depends on W alone.
					if( left < 0)
						this.radioButton3.Checked = true;
					else
						this.radioButton3.Checked = false;
					left = Math.Abs(left);
					// The longitude goes in the second argument and is read back with the Lon
					// methods.
					TrackingController.Position p = new TrackingController.Position(0, left);
					int d1 = p.LonDegree();
					int d2 = p.LonMin();
					int d3 = p.LonSec();
					this.textBox_left1.Text = System.Convert.ToString(d1);
					this.textBox_left2.Text = System.Convert.ToString(d2);
					this.textBox_left3.Text = System.Convert.ToString(d3);
				}
				if(this.textBox_right.Text !="")
				{
					double right = (double)(this.dtMapSource.Rows[this.cmMapSource.Position]["RightLongitude"]);
					if(right < 0)
						this.radioButton5.Checked = true;
					else
						this.radioButton5.Checked = false;
					right = Math.Abs(right);
					TrackingController.Position p = new TrackingController.Position(0, right);
					int d1 = p.LonDegree();
					int d2 = p.LonMin();
					int d3 = p.LonSec();

					this.textBox_right1.Text = System.Convert.ToString(d1);
					this.textBox_right2.Text = System.Convert.ToString(d2);
					this.textBox_right3.Text = System.Convert.ToString(d3);
				}
				if(this.textBox_bottom.Text !="")
				{
					double bottom = (double)(this.dtMapSource.Rows[this.cmMapSource.Position]["BottomLatitude"]);
					if( bottom > 0)
						this.radioButton7.Checked = true;
					else
						this.radioButton8.Checked = true;
					bottom = Math.Abs(bottom);
					TrackingController.Position p = new TrackingController.Position(bottom, 0);
					int d1 = p.LatDegree();
					int d2 = p.LatMin();
					int d3 = p.LatSec();

					this.textBox_bottom1.Text = System.Convert.ToString(d1);
					this.textBox_bottom2.Text = System.Convert.ToString(d2);
					this.textBox_bottom3.Text = System.Convert.ToString(d3);
				}

			}
		}

		private void button_browse_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog f = new OpenFileDialog();
			// Image extensions form the first filter entry, and FilterIndex 1 makes that list the
			// default.
			f.Filter="IMAGE files (*.map;*.bmp;*.jpg;*.gif;*.jpeg;*.jpe;)|*.map;*.bmp;*.jpg;*.jpeg;*.gif|All files (*.*)|*.*" ;
			f.FilterIndex =1 ;
			f.InitialDirectory = this.WorkDir;
			// RestoreDirectory puts the process's current folder back after the dialog closes.
			f.RestoreDirectory = true ;
			if(f.ShowDialog() != DialogResult.OK)
				return;
			// The full chosen path goes into the box, and the box's binding carries it to the
			// FileName cell of the current row.
			this.textBox_fileName.Text = f.FileName;
		}
	}
}
