/*
 * Connects a serial port to a remote tracking server. Start gets a proxy for the trackee manager
 * at the URL in the form and asks it to create a trackee. It then binds a second proxy to that
 * trackee's URI next to the manager's. Only after that does it open the serial port and start a
 * background thread that runs the port's monitor with this form. receiveFromComPort takes received
 * text, sends the first position it finds to the trackee and appends a line to the log box. m_stop
 * is cleared when Start succeeds and set again by Stop or by closing the form.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TrackingController;

namespace client
{
	public class SerialPortEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Reads position reports from a serial port and hands them to a trackee on the tracking server.
	/// </summary>
	public class ClientForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts true, so stopButton_Click, which also handles the form's Closed event, does
		/// nothing before a successful Start.
		/// </summary>
		public bool m_stop = true;
		private SerialPort serialPort = new SerialPort();
		private TrackeeServant m_trackee;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox urlTextBox;
		private System.Windows.Forms.TextBox portTextBox;
		private System.Windows.Forms.TextBox baudTextBox;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.TextBox receivedTextBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ClientForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The boxes start with the port object's defaults, so Start with untouched boxes opens
			// the default port at its default rate.
			portTextBox.Text = serialPort.PortNum;
			baudTextBox.Text = "" + serialPort.BaudRate;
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.urlTextBox = new System.Windows.Forms.TextBox();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.baudTextBox = new System.Windows.Forms.TextBox();
			this.startButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.receivedTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Server:";
			// 
			// urlTextBox
			// 
			this.urlTextBox.Location = new System.Drawing.Point(96, 16);
			this.urlTextBox.Name = "urlTextBox";
			this.urlTextBox.Size = new System.Drawing.Size(296, 20);
			this.urlTextBox.TabIndex = 1;
			this.urlTextBox.Text = "tcp://localhost:4000/TrackeeManager";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Serial port:";
			// 
			// portTextBox
			// 
			this.portTextBox.Location = new System.Drawing.Point(96, 48);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(128, 20);
			this.portTextBox.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(232, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Baud rate:";
			// 
			// baudTextBox
			// 
			this.baudTextBox.Location = new System.Drawing.Point(304, 48);
			this.baudTextBox.Name = "baudTextBox";
			this.baudTextBox.Size = new System.Drawing.Size(88, 20);
			this.baudTextBox.TabIndex = 5;
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(408, 16);
			this.startButton.Name = "startButton";
			this.startButton.TabIndex = 6;
			this.startButton.Text = "Start";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Enabled = false;
			this.stopButton.Location = new System.Drawing.Point(408, 48);
			this.stopButton.Name = "stopButton";
			this.stopButton.TabIndex = 7;
			this.stopButton.Text = "Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// receivedTextBox
			// 
			this.receivedTextBox.Location = new System.Drawing.Point(16, 88);
			this.receivedTextBox.Multiline = true;
			this.receivedTextBox.Name = "receivedTextBox";
			this.receivedTextBox.ReadOnly = true;
			this.receivedTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.receivedTextBox.Size = new System.Drawing.Size(467, 184);
			this.receivedTextBox.TabIndex = 8;
			// 
			// ClientForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(499, 288);
			this.Controls.Add(this.receivedTextBox);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.baudTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.portTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.urlTextBox);
			this.Controls.Add(this.label1);
			this.Name = "ClientForm";
			this.Text = "Tracking Client";
			this.Closed += new System.EventHandler(this.stopButton_Click);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ClientForm());
		}

		private void startButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				string url = urlTextBox.Text;
				// Activator.GetObject only builds a proxy, so a server that cannot be reached
				// surfaces at the create() call below and lands in the catch.
				TrackeeManagerServant manager = (TrackeeManagerServant)Activator.GetObject(typeof(TrackeeManagerServant), url);
				// The new trackee's ID is its URI on the same server.
				string trackeeID = manager.create();
				m_trackee = (TrackeeServant)Activator.GetObject(typeof(TrackeeServant), url.Substring(0, url.LastIndexOf("/") + 1) + trackeeID);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return;
			}
			if (!serialPort.PortInitialize(portTextBox.Text, Convert.ToInt32(baudTextBox.Text), 8, 0, 1))
			{
				MessageBox.Show("Open the serial port " + portTextBox.Text + " failed!");
				return;
			}
			// The run state is set before the monitor thread starts, and disabling Start below
			// stops a second monitor from being launched on the same port.
			m_stop = false;
			Thread monitor = new Thread(new ThreadStart(monitorSerialPort));
			// As a background thread it does not keep the process alive after the form closes.
			monitor.IsBackground = true;
			monitor.Start();
			startButton.Enabled = false;
			stopButton.Enabled = true;
		}

		private void monitorSerialPort()
		{
			serialPort.monitorSerialPort(this);
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			// The guard makes a second Stop, or closing the form without a running monitor, a
			// no-op.
			if (m_stop)
				return;
			m_stop = true;
			serialPort.Close();
			startButton.Enabled = true;
			stopButton.Enabled = false;
		}

		/// <summary>
		/// Finds the 8-character latitude, a symbol and the 9-character longitude of a position
		/// report such as "!4530.00N/01230.00E>" and sends that position to the trackee.
		/// </summary>
		public void receiveFromComPort(string text)
		{
			// If no window of the text parses, the raw text is logged unchanged.
			string shown = text;
			// Tries every offset where 8 latitude characters, one symbol and 9 longitude
			// characters fit (i + 18 <= Length), and the first one that parses wins; for
			// "!4530.00N/01230.00E>" that is i = 1, giving "4530.00N" and "01230.00E".
			for (int i = 0; i + 18 <= text.Length; ++i)
			{
				Position pos = Position.StringToObject(text.Substring(i, 8), text.Substring(i + 9, 9));
				if (pos != null)
				{
					try
					{
						// A failed remote call only shows a message box, and the position is still
						// logged below.
						m_trackee.setPosition(pos);
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}
					shown = text.Trim() + "  " + pos.LatString() + " " + pos.LonString() + "\r\n";
					break;
				}
			}
			// Invoke runs the append on the thread that owns the text box and waits for it, so
			// this method can be called from the monitor thread.
			Invoke(new ShowText(receivedTextBox.AppendText), new object[] { shown });
		}

		private delegate void ShowText(string text);
	}
}
