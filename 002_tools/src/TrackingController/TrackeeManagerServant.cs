/*
 * Remote entry point that creates trackee objects, publishes them through .NET Remoting under
 * their ID and keeps them in the Controller's shared list. Both create paths marshal the new
 * TrackeeServant before adding it to Controller.Trackees, so a failed publish leaves the list
 * unchanged. Lookups scan that list by ID and skip null slots, and position updates go to the
 * matching TrackeeServant, which logs the position and refreshes the views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;   //for MessageBox.Show
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace TrackingController
{
	public class TrackeeManagerServant : MarshalByRefObject
	{
		protected Controller m_controller;

		/// <summary>
		/// Returning null gives this object an infinite remoting lease, so it stays reachable
		/// however long clients stay idle.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			base.InitializeLifetimeService();
			return null;
		}

		public TrackeeManagerServant(Controller aController)
		{ 
			m_controller = aController;
		}

		public Controller Controller
		{
			get
			{
				return m_controller;
			}
			set
			{
				m_controller = value;
			}
		}

		/// <summary>
		/// Takes the ID from TrackeeServant's static counter, for example "Trackee100000" and then
		/// "Trackee100001"; on any failure it shows the error and returns null instead of throwing.
		/// </summary>
		public string create()
		{
			TrackeeServant tracker;
			string trackerID;
			try
			{
				tracker = new TrackeeServant(Color.Red,Controller);
				tracker.ID = TrackeeServant.getTrackeeIndentity();
				tracker.Label = tracker.ID;
				trackerID = tracker.ID;
				RemotingServices.Marshal(tracker,trackerID);				
				Controller.Trackees.Add(tracker);
				return trackerID;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				return null;
			}
		}

		public void create(string trackerID)
		{
			try
			{
				TrackeeServant tracker = new TrackeeServant(Color.Red,Controller);
				tracker.ID = trackerID;
				tracker.Label = trackerID;
				RemotingServices.Marshal(tracker,trackerID);
				Controller.Trackees.Add(tracker);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				// Unlike the parameterless create, the error is rethrown after it is shown, so the
				// remote caller also receives it.
				throw;
			}
		}

		public bool isAliveTracker(string trackerID)
		{
			TrackeeServant tracker = null;
			for (int icount = 0; icount < Controller.Trackees.Count; ++icount)
			{
				if(Controller.Trackees[icount] == null)
				{
					continue;
				}
				else
				{
					tracker = (TrackeeServant)Controller.Trackees[icount];
					if (tracker.ID == trackerID)
					{
						return true;
					}
				}
			}
			return false;
		}

		public void setPosition(string trackerID,double lat, double lon)
		{
			TrackeeServant tracker=null;
			int icount = 0;
			for(icount = 0; icount < Controller.Trackees.Count; ++icount)
			{
				if(Controller.Trackees[icount] == null)
				{
					continue;
				}
				else
				{
					tracker = (TrackeeServant)Controller.Trackees[icount];
					if(tracker.ID == trackerID)
					{
						break;
					}
				}
			}
			
			// The loop leaves icount equal to Count only when no ID matched, so an unknown ID
			// first gets a new trackee, which is added to the list, before the position is
			// applied.
			if(icount >= Controller.Trackees.Count)
			{
				tracker = new TrackeeServant(Color.Red,Controller);
				tracker.ID = trackerID;
				tracker.Label = trackerID;
				Controller.Trackees.Add(tracker);
			}
			tracker.setPosition(lat,lon);
		}

	}
}
