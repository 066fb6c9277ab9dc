/*
 * Exposes tracked subjects to remote clients through .NET Remoting and keeps them in the shared
 * Controller.Trackees list. TrackeeManagerServant is the entry point: create publishes a new
 * TrackeeServant with its ID as the URI, and setPosition finds a subject by ID or adds one, then
 * forwards to TrackeeServant.setPosition. That method stores the new Position, makes the subject
 * the controller's CurrentTracker, appends a line to its trace file and calls Controller.update. A
 * static counter shared by all servants supplies generated IDs, and MyColor maps integer ColorType
 * codes to drawing colors.
 */
namespace TrackingController
{
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Drawing;
using System.IO;

/// <summary>
/// As a MarshalByRefObject it is used by remote clients through a proxy. It keeps the default
/// lease, unlike TrackeeManagerServant, so an idle remote reference to it can expire.
/// </summary>
public class TrackeeServant : System.MarshalByRefObject
{
    /// <summary>
    /// Counter shared by every instance for generated IDs, starting at 100000. The constructors
    /// read it for the default ID and label without advancing it, and only getTrackeeIndentity
    /// increments it; every caller in this file overwrites ID afterwards.
    /// </summary>
    protected static long numOfTrackee = 100000;
    protected string m_id;                          // identification of instance
    protected Color m_color;                        // Color of the subject on the map
    protected Controller m_controller;              // Controller
    protected Color m_labelColor;                   // Color of the label text
    protected Position m_position = null;           
    protected string m_label = null;                // Text of the label
    protected Font m_font = null;                   // Font of the label text

    public TrackeeServant(Position aPosition, Color aColor, Controller aController)
    {
        m_id = Convert.ToString(numOfTrackee);
        m_position = aPosition;
        m_color = aColor;
        m_controller = aController;
        m_label = Convert.ToString(numOfTrackee);
        m_labelColor = Color.Black;
        m_font = new Font("Arial", 7);
    }

    /// <summary>
    /// Leaves m_position null, so Position stays null until setPosition is first called.
    /// </summary>
    public TrackeeServant(Color aColor, Controller aController)
    {
        m_id = Convert.ToString(numOfTrackee);
        m_color = aColor;
        m_controller = aController;
        m_label = Convert.ToString(numOfTrackee);
        m_labelColor = Color.Black;
        m_font = new Font("Arial", 7);
    }

    /// <summary>
    /// Disconnects the remoting identity first so the URI stops taking calls, then removes the
    /// subject from the shared list, then calls Controller.update, as setPosition does after each
    /// move.
    /// </summary>
    public void delete()
    {          
            System.Runtime.Remoting.RemotingServices.Disconnect(this);
            this.Controller.Trackees.Remove(this);
            this.Controller.update();        
    }

    public string ID
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public Position Position
    {
        get { return m_position; }
        set { m_position = value; }
    }
    public Color Color
    {
        get { return m_color; }
        set { m_color = value; }
    }
    public Controller Controller
    {
        get { return m_controller; }
        set { m_controller = value; }
    }

    public string Label
    {
        get { return m_label; }
        set { m_label = value; }
    }

    public Font Font
    {
        get { return m_font; }
        set { m_font = value; }
    }

    public Color LabelColor
    {
        get { return m_labelColor; }
        set { m_labelColor = value; }
    }

    /// <summary>
    /// Traces go to &lt;WorkDir&gt;\profile\&lt;ID&gt;.dat, and each line has a timestamp; the
    /// Position(pos) overload traces the same way. The directory must already exist, or AppendText
    /// throws.
    /// </summary>
    public void setPosition(double lat, double lon)
    {
        Position = new Position(lat, lon);
        // The subject is made current before the trace is written and before Controller.update
        // runs at the end of this method.
        Controller.CurrentTracker = this;

        // Save the trace in a file named "trackeeID.dat"
        StreamWriter fileInput = File.AppendText(TraceFilePath(m_controller.WorkDir +
            "\\profile\\"));
		// Writes one line per call: ID, a tab, the local time, a colon, then latitude and
		// longitude separated by a space.
		fileInput.WriteLine(ID + "\t" + System.DateTime.Now.ToString() + ": "
			+ this.Position.Latitude + " " + this.Position.Longitude);
        // The file is reopened and closed on every call, so no handle is held between moves.
        fileInput.Close();
        Controller.update(); 
    }

	public void setPosition(Position pos)
    {
        setPosition(pos.Latitude, pos.Longitude);
    }
    /// <summary>
    /// Resolves dir to a full path, with an empty string meaning the current directory, and appends
    /// a separator so the prefix test cannot match a sibling such as profile2. An ID such as ..\x
    /// resolves outside the directory and throws ArgumentException before setPosition opens any
    /// file; the comparison ignores case.
    /// </summary>
    private string TraceFilePath(string dir)
    {
        string baseDir = Path.GetFullPath(dir.Length == 0 ? "." : dir);
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            baseDir += Path.DirectorySeparatorChar;
        string file = Path.GetFullPath(Path.Combine(baseDir, ID + ".dat"));
        if (!file.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            throw new ArgumentException("Invalid trackee identification: " + ID);
        return file;
    }

    /// <summary>
    /// Returns the counter's current value with a Trackee prefix, then advances it: Trackee100000
    /// on the first call, Trackee100001 on the next.
    /// </summary>
    public static string getTrackeeIndentity()
    {
        string ID = "Trackee" + numOfTrackee;
        numOfTrackee++;
        return ID;
    }
}
public class TrackeeManagerServant : System.MarshalByRefObject
{
    protected Controller m_controller;
    /// <summary>
    /// Returning null gives the object no lease, so the remoting runtime keeps it alive for the
    /// life of the process instead of expiring it after idle time.
    /// </summary>
    public override Object InitializeLifetimeService()
     {		
        base.InitializeLifetimeService();
        return null;
    }
	
    public TrackeeManagerServant(Controller aController){ m_controller = aController;}

    public Controller Controller{
        get {return m_controller;}
        set {m_controller = value;}
    }

    /// <summary>
    /// Registers a new red subject under a new ID and returns that ID as the URI for clients. If
    /// Marshal throws, for example on a duplicate URI, the subject is not added to Trackees, and
    /// null is returned.
    /// </summary>
    public string  create(){
        try {

            TrackeeServant rcvr = new TrackeeServant(Color.Red, this.Controller);
            rcvr.ID = TrackeeServant.getTrackeeIndentity();
            rcvr.Label = rcvr.ID;
            string key = rcvr.ID;
            // The generated ID doubles as the remoting URI, which is the key the caller later uses
            // to reach this subject.
            System.Runtime.Remoting.RemotingServices.Marshal(rcvr, key);
            this.Controller.Trackees.Add(rcvr);         

            return key;
        }
        catch (Exception e) {
            // The message box opens in this hosting process, not on the remote caller's side.
            MessageBox.Show(e.ToString());
        }
        return null;
    }

    /// <summary>
    /// If the ID is already marshalled, Marshal throws. No extra subject is added to the list, and
    /// the error reaches the caller.
    /// </summary>
    public void create(string trackerID){
        try{
            TrackeeServant rcvr = new TrackeeServant(Color.Red, this.Controller);
            rcvr.ID = trackerID;
            rcvr.Label = trackerID;
            System.Runtime.Remoting.RemotingServices.Marshal(rcvr, trackerID);
            this.Controller.Trackees.Add(rcvr);         
        }
        catch(Exception e){
            MessageBox.Show(e.ToString());
            // A bare throw rethrows the same exception with its original stack trace.
            throw;
        }
    }

    /// <summary>
    /// Linear search over Trackees that skips null entries. An ID counts as alive whenever it is in
    /// the list, whether or not it was ever marshalled.
    /// </summary>
    public bool isAliveTracker(string trackerID)
    {
        TrackeeServant tracker = null;
        for(int i=0; i<this.Controller.Trackees.Count; i++)
        {
            if (this.Controller.Trackees[i] != null)
            {
                tracker = (TrackeeServant)this.Controller.Trackees[i];
                if (tracker.ID == trackerID)
                    return true;
            }
        }
        return false;
    }

    public void setPosition(string trackerID, double lat, double lon)
    {
        TrackeeServant tracker = null;
        int i=0;
        for(; i<this.Controller.Trackees.Count; i++)
        {
            if (this.Controller.Trackees[i] != null)
            {
                tracker = (TrackeeServant)this.Controller.Trackees[i];
                if (tracker.ID == trackerID)
                {
                    break;
                }
            }
        }
        // break leaves i at the matching index, even for the last slot, so i equals Count only
        // when no entry matched. For example, a match at index 2 of 3 stops with i = 2.
        if (i >= this.Controller.Trackees.Count)
        {
            // Unlike create, this path adds the subject without RemotingServices.Marshal, so it
            // gets no URI of its own.
            tracker = new TrackeeServant(Color.Red, this.Controller);
            tracker.ID = trackerID;
            tracker.Label = trackerID;
            this.Controller.Trackees.Add(tracker);         
        }
        // Runs the trace, CurrentTracker and update steps for both a found and a newly added
        // subject.
        tracker.setPosition(lat, lon);
    }
}
/// <summary>
/// Maps an int ColorType code to a drawing Color, and a code with no case returns Black.
/// </summary>
public class MyColor { 
    static public Color color(int iColorType)
    {
        Color co;
        // The returned color follows this table, not the enum name. RED gives Brown, GRAY gives
        // Black, and BLACK and GREEN both give DarkGreen.
        switch(iColorType)
        { 
            case (int)ColorType.BLACK: 
                co=Color.DarkGreen;
                break; 
            case (int)ColorType.BLUE: 
                co = Color.Purple;
                break; 
            case (int)ColorType.GREEN: 
                co = Color.DarkGreen;
                break; 
            case (int)ColorType.CYAN: 
                co = Color.Cyan;
                break;
            case (int)ColorType.RED:
                co = Color.Brown;
                break; 
            case (int)ColorType.MAGENTA:
                co = Color.Plum;
                break; 
            case (int)ColorType.YELLOW:
                co = Color.Orange;
                break;
            case (int)ColorType.WHITE:
                co = Color.DarkGray;
                break; 
            case (int)ColorType.GRAY:
                co = Color.Black;
                break; 
            case (int)ColorType.BRIGHT_BLUE:
                co = Color.Blue;
                break; 
            case (int)ColorType.BRIGHT_GREEN: 
                co = Color.LightGreen;
                break; 
            case (int)ColorType.BRIGHT_CYAN: 
                co = Color.MediumOrchid;
                break; 
            case (int)ColorType.BRIGHT_RED: 
                co = Color.Red;
                break; 
            case (int)ColorType.BRIGHT_MAGENTA:
                co = Color.Magenta;
                break; 
            case (int)ColorType.BRIGHT_YELLOW :
                co = Color.Yellow;
                break; 
            case (int)ColorType.BRIGHT_WHITE:
                co = Color.White;
                break; 
            case (int)ColorType.BLINK_BLACK: 
            case (int)ColorType.BLINK_BLUE: 
            case (int)ColorType.BLINK_GREEN: 
            case (int)ColorType.BLINK_CYAN:
                co = Color.Black;
                break;
            case (int)ColorType.BLINK_RED:
                co = Color.Silver;
                break; 
            case (int)ColorType.BLINK_MAGENTA:
                co = Color.DeepPink;
                break; 
            case (int)ColorType.BLINK_YELLOW:
                co = Color.MediumOrchid;
                break; 
            case (int)ColorType.BLINK_WHITE:
                co = Color.LightBlue;
                break; 
            case (int)ColorType.BRIGHT_BLINK_BLACK: 
                co = Color.Purple;
                break; 
            case (int)ColorType.BRIGHT_BLINK_CYAN: 
                co = Color.SandyBrown;
                break; 
            case (int)ColorType.BRIGHT_BLINK_RED: 
                co = Color.SteelBlue;
                break; 
            case (int)ColorType.BRIGHT_BLINK_MAGENTA: 
                co = Color.White;
                break; 
            case (int)ColorType.REVERSE_BLACK: 
            case (int)ColorType.REVERSE_BLUE: 
                co = Color.LightGray;
                break; 
            case (int)ColorType.REVERSE_GREEN: 
                co = Color.OrangeRed;
                break; 
            case (int)ColorType.REVERSE_CYAN: 
                co = Color.Yellow;
                break; 
            case (int)ColorType.REVERSE_RED: 
                co = Color.SpringGreen;
                break; 
            case (int)ColorType.REVERSE_MAGENTA: 
                co = Color.DodgerBlue;
                break; 
            case (int)ColorType.REVERSE_YELLOW: 
                co = Color.Cyan;
                break; 
            case (int)ColorType.REVERSE_WHITE: 
                co = Color.Fuchsia;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_BLACK: 
                co = Color.White;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_BLUE: 
                co = Color.DarkOrange;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_GREEN:
                co = Color.Cyan;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_CYAN: 
                co = Color.SandyBrown;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_RED: 
                co = Color.Fuchsia;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_MAGENTA: 
                co = Color.GreenYellow;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_YELLOW: 
                co = Color.LightGray;
                break; 
            case (int)ColorType.BRIGHT_REVERSE_WHITE: 
                co = Color.LightYellow;
                break; 
            default: 
                co = Color.Black;
                break; 
        }
        return co;
    }
};
}
