/*
 * End-to-end tests for the client. The first starts the tracking server on a free port and uses a
 * named pipe made with mkfifo as the serial port. It writes report lines into the pipe and checks
 * both the client's log box and the trackee on the server. The second checks SerialPort on a
 * missing path and on a plain file, checks that the monitor returns when the port is not open, and
 * checks the marshalled size of the native DCB.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using client;
using tools;
using TrackingController;
using Xunit;

public class ClientTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own work directory, which Dispose removes.
    /// </summary>
    string dir = Work.Create();

    public void Dispose()
    {
        Work.Remove(dir);
    }

    static void Send(string port, string text)
    {
        // Opening a FIFO for writing blocks until a reader has it open, so Send waits for the
        // client to open its port.
        using (FileStream f = new FileStream(port, FileMode.Open, FileAccess.Write))
        {
            byte[] b = System.Text.Encoding.ASCII.GetBytes(text);
            f.Write(b, 0, b.Length);
        }
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls up to 250 times with a 20 ms sleep, about five seconds. It pumps the message loop
        // each time so that Invoke calls from the monitor thread can run on this thread, and it
        // asserts the condition once more at the end.
        for (int i = 0; i < 250 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(done());
    }

    [Fact]
    public void PositionReportOnTheSerialPortMovesTheClientsTrackee()
    {
        mainform tools = new mainform();
        tools.Controller.Port = Work.FreePort();
        Assert.True(tools.StartServer());
        string gps = Path.Combine(dir, "gps");
        Process.Start("mkfifo", gps).WaitForExit();
        ClientForm form = new ClientForm();
        form.Show();
        TextBox received = Work.Get<TextBox>(form, "receivedTextBox");
        try
        {
            Work.Get<TextBox>(form, "urlTextBox").Text = "tcp://localhost:" + tools.Controller.Port + "/TrackeeManager";
            Work.Get<TextBox>(form, "portTextBox").Text = gps;
            Work.Click(form, "startButton");
            // The new server holds only the trackee that Start created, so it is at index 0.
            TrackeeServant trackee = (TrackeeServant)tools.Controller.Trackees[0];

            Send(gps, "!4530.00N/01230.00E>\r\n");
            WaitFor(() => received.Text.Contains("Lat 45 30' 00\" N Lon 12 30' 00\" E"));
            // "01230.00E" is 12 degrees 30 minutes, which is 12.5.
            Assert.Equal(12.5, trackee.Position.Longitude, 6);

            Send(gps, "a line that holds no position\r\n");
            WaitFor(() => received.Text.Contains("no position"));
            // A line without a position is still logged, but the trackee keeps its last latitude
            // of 45.5.
            Assert.Equal(45.5, trackee.Position.Latitude, 6);

            Work.Click(form, "stopButton");
            Assert.True(form.m_stop);
        }
        finally
        {
            form.Dispose();
            tools.StopServer();
            tools.Dispose();
        }
    }

    [Fact]
    public void SerialPortOpensOnlyAnExistingPortAndWritesToIt()
    {
        SerialPort port = new SerialPort();
        // Opening a path that does not exist fails, and writing to the port that never opened
        // throws.
        Assert.False(port.PortInitialize(Path.Combine(dir, "missing"), 1200, 8, 0, 1));
        Assert.Throws<ApplicationException>(() => port.Write(new byte[] { 1 }));

        string file = Path.Combine(dir, "port");
        File.WriteAllText(file, "");
        // A plain file opens as a port, so the bytes written can be read back after Close.
        Assert.True(port.PortInitialize(file, 9600, 8, 0, 1));
        port.Write(new byte[] { 0x41, 0x42, 0x0d });
        port.Close();
        Assert.Equal(new byte[] { 0x41, 0x42, 0x0d }, File.ReadAllBytes(file));

        // A wait on a port that is not open fails, and the monitor ends.
        ClientForm form = new ClientForm();
        form.m_stop = false;
        Thread monitor = new Thread(() => new SerialPort().monitorSerialPort(form));
        monitor.IsBackground = true;
        monitor.Start();
        // The monitor must return within five seconds.
        Assert.True(monitor.Join(5000));
        form.Dispose();

        // The flag bits of the native DCB share one 32-bit word: 28 bytes in all.
        Assert.Equal(28, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SerialPort).GetNestedType("DCB", System.Reflection.BindingFlags.NonPublic)));
    }
}
