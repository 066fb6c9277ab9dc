/*
 * Shared state for the tracking tools: the trackee list, the list of view forms, the remoting
 * channel type and port, the work directory and a current tracker. Remote servants change the
 * trackee list and then call update(), which repaints every registered view. The defaults are a
 * TCP channel on port 4000.
 */
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;

namespace TrackingController
{
	public class Controller
	{
		private ArrayList m_trackees;
		private ArrayList m_views;
		private string m_channelType;
		private int m_port;
		/// <summary>
		/// Read by TrackeeServant, which places its per-ID log files in a profile subfolder of this
		/// directory.
		/// </summary>
		private string m_workDirectory;

		private TrackeeServant m_currentTracker = null;

		public Controller()
		{
			m_views = new ArrayList();
			// Remote calls add and remove trackees on remoting threads while views paint them.
			m_trackees = ArrayList.Synchronized(new ArrayList());

			m_port = 4000;
			m_channelType = "TCP";

		}


		public ArrayList Views
		{
			get
			{
				return m_views;
			}
			set
			{
				m_views = value;
			}
		}

		public ArrayList Trackees
		{
			get
			{
				return m_trackees;
			}
			set
			{
				m_trackees = value;
			}
		}

		public string ChannelType
		{
			get
			{
				return m_channelType;
			}
			set
			{
				m_channelType = value;
			}
		}

		public int Port
		{
			get
			{
				return m_port;
			}
			set
			{
				m_port = value;
			}
		}

		public string WorkDir
		{
			get
			{
				return m_workDirectory;
			}
			set
			{
				m_workDirectory = value;
			}
		}

		public TrackeeServant CurrentTracker
		{
			get
			{
				return m_currentTracker;
			}
			set
			{
				m_currentTracker = value;
			}
		}

		public void update()
		{
			// Every entry in Views must be a Form, because each one is cast without a check; an
			// empty list does nothing.
			for (int icount = 0; icount < Views.Count; ++icount)
			{
				System.Windows.Forms.Form fo = (System.Windows.Forms.Form)Views[icount];
				// A remote call refreshes the view on the thread that owns it.
				if (fo.InvokeRequired)
					fo.BeginInvoke(new System.Windows.Forms.MethodInvoker(fo.Refresh));
				else
					fo.Refresh();
			}
		}
	}
}
