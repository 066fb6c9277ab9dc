/*
 * Starts the remoting server of the tools main form on a free port and reaches it through
 * Activator.GetObject proxies, as a client would. The tests cover the manager's create,
 * setPosition and isAliveTracker calls, the per-trackee profile file and the status bar. They also
 * cover a trackee addressed by its own URI, calls after the server stops, the connect dialog
 * switching to HTTP and the tracker config dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;
using tools;
using TrackingController;
using Xunit;

public class ServerTests : IDisposable
{
    string dir = Work.Create();
    mainform m = new mainform();
    string url;

    public ServerTests()
    {
        m.Show();
        m.Controller.Port = Work.FreePort();
        // Object URLs are this base plus an object URI: TrackeeManager for the manager and the ID
        // for each trackee.
        url = "tcp://localhost:" + m.Controller.Port + "/";
    }

    public void Dispose()
    {
        if (m.Channel != null)
            m.StopServer();
        m.Dispose();
        Work.Remove(dir);
    }

    TrackeeManagerServant Manager()
    {
        return (TrackeeManagerServant)Activator.GetObject(typeof(TrackeeManagerServant), url + "TrackeeManager");
    }

    TrackeeServant Find(string id)
    {
        // Looks in the server's own list, which this process can read directly.
        foreach (TrackeeServant t in m.Controller.Trackees)
            if (t.ID == id)
                return t;
        return null;
    }

    [Fact]
    public void TrackeeManagerCreatesTrackeesAndTracesPositions()
    {
        Assert.True(m.StartServer());
        TrackeeManagerServant manager = Manager();
        string first = manager.create();
        string second = manager.create();
        Assert.NotNull(first);
        Assert.NotNull(second);
        Assert.NotEqual(first, second);
        // A trackee created without a name takes its ID as its label.
        Assert.Equal(second, Find(second).Label);

        // A remote call that touched the view from its remoting thread would fail here.
        Control.CheckForIllegalCrossThreadCalls = true;
        try
        {
            manager.setPosition(first, 45.5, -12.25);
        }
        finally
        {
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        Assert.Equal(45.5, Find(first).Position.Latitude);
        Assert.Same(Find(first), m.Controller.CurrentTracker);
        // Each position is appended to profile/<id>.dat in the work directory as ": lat lon".
        Assert.Contains(": 45.5 -12.25", File.ReadAllText(Path.Combine(dir, "profile", first + ".dat")));
        // Runs pending UI messages so that the status panel shows the new position before it is
        // read.
        Application.DoEvents();
        Assert.Equal(first + ": Lat 45 30' 00\" N", m.statusBarPanel5.Text);

        manager.create("bus7");
        Assert.True(manager.isAliveTracker("bus7"));
        Assert.False(manager.isAliveTracker("nobody"));
        // setPosition on an unknown name creates a trackee for that name.
        manager.setPosition("newcomer", 1, 2);
        Assert.True(manager.isAliveTracker("newcomer"));
    }

    [Fact]
    public void TrackeeAtItsUriMovesAndDeletesItself()
    {
        Assert.True(m.StartServer());
        string id = Manager().create();
        TrackeeServant remote = (TrackeeServant)Activator.GetObject(typeof(TrackeeServant), url + id);
        remote.setPosition(new Position(10.1, 20));
        // The file ends with the last position written.
        Assert.EndsWith(": 10.1 20", File.ReadAllText(Path.Combine(dir, "profile", id + ".dat")).Trim());
        remote.setPosition(-33, 151);
        Assert.Equal(-33, Find(id).Position.Latitude);
        remote.delete();
        Assert.Null(Find(id));

        Assert.True(m.StopServer());
        // Mono's TCP client channel throws here, or answers null on a connection that the stopped
        // server has closed.
        string after = null;
        try
        {
            after = Manager().create();
        }
        catch (Exception)
        {
        }
        // A throw and a null answer both leave after as null, so either passes.
        Assert.Null(after);
        Assert.Empty(m.Controller.Trackees);
    }

    [Fact]
    public void ConnectFormOkSetsTheChannelTheServerStartsOn()
    {
        Work.Get<MenuItem>(m, "menuItemConnect").PerformClick();
        connectForm form = Work.Open<connectForm>();
        int port = m.Controller.Port;
        // A port that is not a number must raise one message, keep the dialog open and leave the
        // controller's port unchanged.
        Work.Get<TextBox>(form, "portTextBox").Text = "port";
        Timer dismiss = Work.DismissMessages();
        Work.Click(form, "okbutton");
        dismiss.Dispose();
        Assert.Equal(1, Work.Dismissed);
        Assert.True(form.Visible);
        Assert.Equal(port, m.Controller.Port);
        Work.Get<CheckBox>(form, "httpCheckBox").Checked = true;
        // Checking HTTP fills in port 80; it is then replaced with a free port so the test can
        // bind.
        Assert.Equal("80", Work.Get<TextBox>(form, "portTextBox").Text);
        Work.Get<TextBox>(form, "portTextBox").Text = "" + Work.FreePort();
        Work.Click(form, "okbutton");
        Assert.Equal("HTTP", m.Controller.ChannelType);
        url = "http://localhost:" + m.Controller.Port + "/";

        Assert.True(m.StartServer());
        // The started channel matches the HTTP setting chosen in the dialog.
        Assert.IsType<System.Runtime.Remoting.Channels.Http.HttpServerChannel>(m.Channel);
        Assert.NotNull(Manager().create());
    }

    [Fact]
    public void ConfigTrackingEditsTheSelectedTrackee()
    {
        TrackeeServant t = new TrackeeServant(Color.Red, m.Controller);
        m.Controller.Trackees.Add(t);
        trackerConfigForm form = new trackerConfigForm(m.Controller);
        form.Show();
        // Selecting the row fills the edit boxes from that trackee.
        Work.Get<ListView>(form, "TrackingList").Items[0].Selected = true;
        Assert.Equal(t.ID, Work.Get<TextBox>(form, "textId").Text);
        Work.Get<TextBox>(form, "textLabel").Text = "Bus 7";
        Work.Click(form, "button4");
        // button4 applies the edit without closing the dialog, changes only the label and keeps
        // the color.
        Assert.Equal(DialogResult.None, form.DialogResult);
        Assert.Equal("Bus 7", t.Label);
        Assert.Equal(Color.Red, t.Color);
        form.Dispose();
    }
}
