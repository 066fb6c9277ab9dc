/*
 * A remotable tracked object that holds an ID, a display label, colors, a font and its latest
 * Position, and is linked to the Controller that lists and draws it. Setting a position replaces
 * Position, marks this object as the controller's current tracker, appends a line to a per-ID log
 * file under the work directory's profile folder, then refreshes every view. A static counter
 * shared by all instances supplies default IDs; the constructors read it and only
 * getTrackeeIndentity advances it.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;   //for MessageBox.Show
using System.Drawing;
using System.IO;

namespace TrackingController
{
	public class TrackeeServant:MarshalByRefObject
	{
		protected string m_id;
		protected Color  m_color;
		protected Controller m_controller;
		protected Color m_labelColor;

		protected Position m_position = null;
		protected string m_label = null;
		protected Font m_font = null;

		/// <summary>
		/// Starts at 100000; the constructors copy it as the default ID and label without advancing
		/// it, so callers set ID afterwards.
		/// </summary>
		protected static long numOfTrackee = 100000;

		public TrackeeServant(Position aPosition, Color aColor, Controller aController)
		{
			m_id = Convert.ToString(numOfTrackee);
			m_position =aPosition;
			m_color = aColor;
			m_controller = aController;
			m_label = Convert.ToString(numOfTrackee);
			m_labelColor = Color.Black;
			m_font = new Font("Arial",7);
		}

		public TrackeeServant(Color aColor, Controller aController)
		{
			m_id = Convert.ToString(numOfTrackee);
			m_color = aColor;
			m_controller = aController;
			m_label = Convert.ToString(numOfTrackee);
			m_labelColor = Color.Black;
			m_font = new Font("Arial",7);
		}

		public void delete()
		{
			// Ends remote access to this object, then removes it from the shared list and repaints
			// so it disappears from every view.
			RemotingServices.Disconnect(this);

			this.Controller.Trackees.Remove(this);
			this.Controller.update();
		}

		public string ID
		{
			set{ m_id = value;}
			get{ return m_id;}
		}

		public Position Position
		{
			get{ return m_position;}
			set{ m_position = value;}
		}

		public Color Color
		{
			get{ return m_color;}
			set{ m_color = value;}
		}

		public Controller Controller
		{
			get{ return m_controller;}
			set{ m_controller = value;}
		}

		public string Label
		{
			get{ return m_label;}
			set{ m_label = value;}
		}

		public Font Font
		{
			get{ return m_font;}
			set{ m_font = value;}
		}

		public Color LabelColor
		{
			get{ return m_labelColor;}
			set{ m_labelColor = value;}
		}
		public void setPosition(double lat, double lon)
		{
			Position = new Position(lat,lon);

			Controller.CurrentTracker = this;
			// The file is the ID plus ".dat" in the profile folder; the line is written before
			// update(), so a logging exception leaves the new Position set but skips the repaint.
			StreamWriter sw = File.AppendText(LogFilePath(Path.Combine(m_controller.WorkDir, "profile" + Path.DirectorySeparatorChar)));
			sw.WriteLine(ID + "\t" + DateTime.Now.ToString() + ": " + Position.Latitude + " " + Position.Longitude);
			sw.Close();

			Controller.update();
		}

		public void setPosition(Position pos)
		{
			setPosition(pos.Latitude, pos.Longitude);
		}

		private string LogFilePath(string baseDir)
		{
			string fullBase = Path.GetFullPath(baseDir.Length > 0 ? baseDir : ".");
			if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
				fullBase += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(baseDir + this.ID + ".dat");
			// Throws when the resolved file path does not start with the base folder, compared
			// case-insensitively; for example an ID of "..\x" resolves one folder up and is
			// refused.
			if (fullPath.Length <= fullBase.Length || String.Compare(fullPath, 0, fullBase, 0, fullBase.Length, true) != 0)
				throw new ArgumentException("Invalid trackee ID: " + this.ID);
			return fullPath;
		}

		public static string getTrackeeIndentity()
		{
			string identity = "Trackee" + numOfTrackee;
			++numOfTrackee;
			return identity;
		}
	}
}
