/*
 * Gives the Windows Forms tests a fresh temporary working folder with a blank map image,
 * reflection access to private fields, buttons and methods, a free loopback port and a
 * mapsource.xml writer. It also gives them timers that act on dialogs the program opens. Create
 * must run before the program starts and Remove after it. Tests run one at a time because both
 * change the process-wide current directory and the timers scan the shared Application.OpenForms
 * list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a work folder as Tools starts from, and the forms' private controls.
static class Work
{
    // A program delay-loads the machine's remoting client channels; the test host does not.
    static Work()
    {
        // Runs once per process, before the first use of any Work member.
        ChannelServices.RegisterChannel(new TcpClientChannel("test tcp", null), false);
        ChannelServices.RegisterChannel(new HttpClientChannel("test http", null), false);
    }

    public static string Create()
    {
        // The "N" format writes the Guid as 32 hex digits without hyphens, so each call gets its
        // own folder.
        string dir = Path.Combine(Path.GetTempPath(), "tools-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "profile"));
        SaveImage(Path.Combine(dir, "earthEquidistant.gif"), 720, 360, ImageFormat.Gif, Color.White);
        // Set last so that relative paths in the program resolve inside the new folder.
        Environment.CurrentDirectory = dir;
        return dir;
    }

    public static void SaveImage(string file, int width, int height, ImageFormat format, Color color)
    {
        using (Bitmap b = new Bitmap(width, height))
        {
            // The Graphics is disposed before Save, so the clear is finished when the file is
            // written.
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(color);
            b.Save(file, format);
        }
    }

    public static void Remove(string dir)
    {
        // Steps out of the folder first so that it is not the current directory while it is being
        // deleted recursively.
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(dir, true);
    }

    public static T Get<T>(object o, string field)
    {
        // Only non-public instance fields of the runtime type are searched; for an unknown name
        // GetField returns null and this line throws NullReferenceException.
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    public static void Click(object form, string button)
    {
        Get<Button>(form, button).PerformClick();
    }

    public static T Open<T>() where T : Form
    {
        // Returns the first open form of type T, or null if none is open.
        foreach (Form f in Application.OpenForms)
            if (f is T)
                return (T)f;
        return null;
    }

    public static void Call(object o, string method, params object[] args)
    {
        o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port; it is released again before returning.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // mapsource.xml as MapSourceForm keeps it: six values a row, an empty bound as null.
    public static void MapSources(string dir, params object[] rows)
    {
        string[] columns = { "Title", "FileName", "TopLatitude", "LeftLongitude", "RightLongitude", "BottomLatitude" };
        string xml = "<NewDataSet>";
        // Rows are read six values at a time. For example, ("A", "a.gif", 10, null, 20, 5) writes
        // one row with no LeftLongitude element.
        for (int r = 0; r < rows.Length; r += 6)
        {
            xml += "<dtMapSource>";
            for (int c = 0; c < 6; c++)
                if (rows[r + c] != null)
                    xml += "<" + columns[c] + ">" + rows[r + c] + "</" + columns[c] + ">";
            xml += "</dtMapSource>";
        }
        File.WriteAllText(Path.Combine(dir, "mapsource.xml"), xml + "</NewDataSet>");
    }

    // Presses OK on each message box that the program shows next, as a user would, and counts them.
    public static int Dismissed;

    public static Timer DismissMessages()
    {
        Dismissed = 0;
        Timer timer = new Timer();
        timer.Interval = 50;
        // Each tick closes at most one message box, so several boxes take several ticks. The timer
        // keeps running until the caller stops it.
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Dismissed++;
                    f.Close();
                    return;
                }
        };
        timer.Start();
        return timer;
    }

    // Picks a row in the MapListForm that the program opens next, as a user would, and presses OK.
    public static Timer Choose(int row)
    {
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            tools.MapListForm f = Open<tools.MapListForm>();
            if (f != null)
            {
                // Stopping on the first hit makes the choice happen only once.
                timer.Stop();
                // Moving the table's binding position selects the row that the form then reads on
                // OK.
                f.BindingContext[Get<System.Data.DataTable>(f, "dtMapSource")].Position = row;
                Click(f, "button_ok");
            }
        };
        timer.Start();
        return timer;
    }
}
