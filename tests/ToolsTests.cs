/*
 * Exercises the tools main form and its map views, with a fresh work directory and main form for
 * each test. The cases cover the first view showing the world map, a missing world map, new, tile
 * and close, raster images and vector .map files built with MapFile, zoom steps and the fill
 * toggle. They also cover hiding the toolbar and status bar, saving in the format of the
 * extension, and opening a map source and locating a trackee on it. The last cases check the
 * merged menu of a maximized view, an empty map list and the print page drawing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using tools;
using TrackingController;
using Xunit;

public class ToolsTests : IDisposable
{
    string dir = Work.Create();
    mainform m = new mainform();

    public ToolsTests()
    {
        m.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        m.Dispose();
        Work.Remove(dir);
    }

    /// <summary>
    /// The active MDI child is the view that the menu commands act on.
    /// </summary>
    MapView View { get { return (MapView)m.ActiveMdiChild; } }

    void Menu(string item)
    {
        Work.Get<MenuItem>(m, item).PerformClick();
    }

    static string Head(string file, int count)
    {
        // The leading bytes are turned into characters for signature checks: PNG files start with
        // 0x89 "PNG", JPEG with 0xFF 0xD8 and BMP with "BM".
        byte[] b = File.ReadAllBytes(file);
        string head = "";
        for (int i = 0; i < count; i++)
            head += (char)b[i];
        return head;
    }

    static Bitmap Draw(Control c)
    {
        Bitmap b = new Bitmap(c.ClientSize.Width, c.ClientSize.Height);
        // Renders the control as it is shown, scroll offset included.
        c.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
        return b;
    }

    [Fact]
    public void StartShowsOneViewWithTheWorldMap()
    {
        Assert.Single(m.Controller.Views);
        Assert.Same(View, m.Controller.Views[0]);
        // The world map is read from the work directory.
        Assert.Equal(Path.Combine(dir, "earthEquidistant.gif"), View.ImageFile);
        Assert.Equal(new Size(720, 360), View.Image.Size);
    }

    [Fact]
    public void AMissingWorldMapIsShownOnceAndLeavesTheViewEmpty()
    {
        File.Delete(Path.Combine(dir, "earthEquidistant.gif"));
        Timer dismiss = Work.DismissMessages();
        Menu("menuItemNew");
        // Repaints several times so that a message raised on each paint would be counted more than
        // once.
        for (int i = 0; i < 20; i++)
        {
            View.Refresh();
            Application.DoEvents();
        }
        Menu("menuItemZoomIn");
        dismiss.Dispose();
        Assert.Equal(1, Work.Dismissed);
        Assert.Null(View.Image);
    }

    [Fact]
    public void NewViewAndTileAndCloseView()
    {
        Menu("menuItemNew");
        Assert.Equal(2, m.Controller.Views.Count);
        Assert.Equal(2, m.MdiChildren.Length);
        Menu("menuItemTile");
        Assert.NotEqual(m.MdiChildren[0].Left, m.MdiChildren[1].Left);
        Menu("menuItemClose");
        Application.DoEvents();
        Assert.Single(m.MdiChildren);
    }

    [Fact]
    public void ImageFilesLoadAsRasterOrVectorAndZoom()
    {
        string png = Path.Combine(dir, "a.png");
        Work.SaveImage(png, 300, 200, ImageFormat.Png, Color.White);
        View.LoadImage(png, 0, 0, 0, 0);
        Assert.Equal(new Size(300, 200), View.Image.Size);
        Menu("menuItemZoomIn");
        // Zoom In scales by 1.2: 300x200 becomes 360x240. Two Zoom Outs divide by 1.2 twice,
        // giving widths of 300 and then 250.
        Assert.Equal(new Size(360, 240), View.Image.Size);
        Menu("menuItemZoomOut");
        Menu("menuItemZoomOut");
        Assert.Equal(250, View.Image.Width);
        View.ImageFile = png;
        Menu("menuItemZoomHome");
        // Zoom Home reloads ImageFile at its own size.
        Assert.Equal(new Size(300, 200), View.Image.Size);

        string map = Path.Combine(dir, "b.map");
        new MapFile().Point(0xff, 0, 50, 0).Point(9, 0, 40, 20).Save(map, "B", 60, -10, 30, 35);
        View.LoadImage(map, 0, 0, 0, 0);
        // A vector map is drawn at the view's client size rather than at a stored image size.
        Assert.Equal(View.ClientSize, View.Image.Size);
        Menu("menuItemZoomIn");
        Assert.Equal(2.0, Work.Get<double>(View, "m_currentZoom"));
    }

    [Fact]
    public void FillObjectSwitchesVectorFill()
    {
        string map = Path.Combine(dir, "c.map");
        // Five points with pen code 0x8c trace a closed rectangle from 55 N to 40 N and 0 to 20 E,
        // which holds 47 N 10 E.
        new MapFile().Point(0xff, 0x8c, 55, 0).Point(0, 0x8c, 55, 20).Point(0, 0x8c, 40, 20)
            .Point(0, 0x8c, 40, 0).Point(0, 0x8c, 55, 0).Save(map, "C", 60, -10, 30, 35);
        View.LoadImage(map, 0, 0, 0, 0);
        // Converts the position with the view's scales and the map's top 60 and left -10 edges to
        // a pixel of the image.
        Point inside = new Position(47, 10).ToPoint(Work.Get<double>(View, "m_scaleX"), Work.Get<double>(View, "m_scaleY"), 60, -10);
        Assert.Equal(MyColor.color(0x8c).ToArgb(), ((Bitmap)View.Image).GetPixel(inside.X, inside.Y).ToArgb());
        Menu("menuItemFill");
        Assert.False(m.isFillObject);
        // With fill switched off, the inside of the rectangle is drawn white.
        Assert.Equal(Color.White.ToArgb(), ((Bitmap)View.Image).GetPixel(inside.X, inside.Y).ToArgb());
    }

    [Fact]
    public void ViewMenuHidesToolbarAndStatusBar()
    {
        Menu("menuItemToolbar");
        Menu("menuItemStatusbar");
        Assert.False(Work.Get<ToolBar>(m, "toolBar1").Visible);
        Assert.False(m.statusBar1.Visible);
    }

    [Fact]
    public void SaveImageWritesTheFormatOfTheExtension()
    {
        string file = Path.Combine(dir, "out");
        View.SaveImage(file + ".png", "png");
        View.SaveImage(file + ".jpg", "JPG");
        View.SaveImage(file + ".xyz", "xyz");
        Assert.Equal("\x89PNG", Head(file + ".png", 4));
        Assert.Equal("\xff\xd8", Head(file + ".jpg", 2));
        Assert.Equal("BM", Head(file + ".xyz", 2));
    }

    [Fact]
    public void MapSourceOpensWithItsBoundsAndTrackeesLandOnIt()
    {
        string png = Path.Combine(dir, "europe.png");
        Work.SaveImage(png, 2000, 1250, ImageFormat.Png, Color.White);
        // The Europe image spans 40 degrees of longitude (-10 to 30) in 2000 pixels and 25 degrees
        // of latitude (60 to 35) in 1250 pixels, so 45 N lies 15 degrees below the top and 10 E
        // lies 20 degrees right of the left edge.
        Work.MapSources(dir, "World", "w.gif", 90, -180, 180, -90, "Europe", png, 60, -10, 30, 35);
        // Picks row 1, Europe, when the map list opens.
        Timer pick = Work.Choose(1);
        Menu("menuItemOpenImage");
        pick.Dispose();
        MapView v = View;
        Assert.Equal("Europe", v.Text);

        TrackeeServant t = new TrackeeServant(Color.Red, m.Controller);
        t.Position = new Position(45, 10);
        m.Controller.Trackees.Add(t);
        // AutoScrollPosition is set with positive values but reads back negative, which is why it
        // is added to the image point.
        v.AutoScrollPosition = new Point(800, 600);
        // 50 pixels a degree: 45N 10E is at (1000, 750) on the image.
        Point at = new Point(1000 + v.AutoScrollPosition.X, 750 + v.AutoScrollPosition.Y);
        // A point 3 pixels down and right of the position must still lie inside the trackee's red
        // mark.
        Assert.Equal(Color.Red.ToArgb(), Draw(v).GetPixel(at.X + 3, at.Y + 3).ToArgb());
        Work.Call(v, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
        Work.Call(v, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        // Moving the mouse shows the latitude under it, and pressing the left button records the
        // captured longitude.
        Assert.Equal("Lat 45 00' 00\" N", m.statusBarPanel1.Text);
        Assert.Equal("Capture Position Lon 10 00' 00\" E", m.statusBarPanel4.Text);

        Menu("menuItemZoomHome");
        Assert.Equal(new Size(2000, 1250), v.Image.Size);
    }

    [Fact]
    public void MenuCopiesOfAMaximizedViewWork()
    {
        View.WindowState = FormWindowState.Maximized;
        Application.DoEvents();
        MenuItem zoomIn = null;
        foreach (MenuItem top in View.MergedMenu.MenuItems)
            foreach (MenuItem item in top.MenuItems)
                if (item.Text == "Zoom In")
                    zoomIn = item;
        // A maximized child's merged menu holds copies of the main form's items, and clicking a
        // copy must still zoom: 720x360 times 1.2 is 864x432.
        Assert.NotSame(Work.Get<MenuItem>(m, "menuItemZoomIn"), zoomIn);
        zoomIn.PerformClick();
        Assert.Equal(new Size(864, 432), View.Image.Size);
    }

    [Fact]
    public void MapListOfNoMapSourceTakesTheFocus()
    {
        // An empty data set gives the grid no rows, and focusing the grid must not throw.
        File.WriteAllText(Path.Combine(dir, "mapsource.xml"), "<NewDataSet />");
        using (MapListForm f = new MapListForm())
        {
            f.WorkDir = dir;
            f.Show();
            Work.Get<DataGrid>(f, "dataGrid1").Focus();
            Application.DoEvents();
        }
    }

    [Fact]
    public void PrintPreviewDrawsTheActiveView()
    {
        string png = Path.Combine(dir, "black.png");
        Work.SaveImage(png, 100, 100, ImageFormat.Png, Color.Black);
        View.LoadImage(png, 0, 0, 0, 0);
        // Mono previews only with an installed printer: the page is drawn as the document's
        // PrintPage event draws it.
        Bitmap page = new Bitmap(850, 1100);
        using (Graphics g = Graphics.FromImage(page))
            Work.Call(m, "PrintPage", null, new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null));
        // The top centre of the page, above the 100-pixel margin rectangle, must already be black
        // from the image.
        Assert.Equal(Color.Black.ToArgb(), page.GetPixel(page.Width / 2, 5).ToArgb());
    }
}
