/*
 * Writes a small map file to a temporary path, loads it with VectorMap and checks the header, the
 * two lines built from its points, one line's fill brush and the single label.
 */
using System.IO;
using tools;
using Xunit;

public class VectorMapTests
{
    [Fact]
    public void ReadsHeaderLinesAndLabels()
    {
        string file = Path.GetTempFileName();
        new MapFile().Point(0, 0, 1, 1)
            .Point(0xff, 1, 50, 0).Point(12, 0, 40, 20)
            .Point(0xff, 0, 55, 5).Point(9, 0x85, 45, 5).Point(9, 0x20, 45, 15)
            .Label("Paris", 300, 48.85, 2.35).Save(file, "Europe", 60, -10, 30, 35);
        VectorMap map = new VectorMap(file);
        // The file can be deleted right away because the assertions below only read fields the
        // constructor already filled.
        File.Delete(file);

        Assert.Equal("MAP1", map.m_type);
        Assert.Equal("Europe", map.m_title);
        // The last four Save arguments come back in order as top, left, right and bottom.
        Assert.Equal(new double[] { 60, -10, 30, 35 }, new[] { map.m_top, map.m_left, map.m_right, map.m_bottom });
        Assert.Equal(2, map.m_lines.Count);
        MapLineEntry line = (MapLineEntry)map.m_lines[0];
        Assert.Equal(2, line.getPoints().Count);
        Assert.Equal(2, line.Pen.Width);
        Assert.Null(line.Brush);
        // The expected values match the third Point call's last two arguments, 40 and 20, read
        // back as latitude and longitude.
        Assert.Equal(20, ((MapPointEntry)line.getPoints()[1]).Position.Longitude, 6);
        Assert.Equal(40, ((MapPointEntry)line.getPoints()[1]).Position.Latitude, 6);
        // The last point decides the line: fill codes outside 0x80-0x8f fall back to 0x80.
        MapLineEntry filled = (MapLineEntry)map.m_lines[1];
        Assert.Equal(3, filled.getPoints().Count);
        Assert.Equal(TrackingController.MyColor.color(0x80), ((System.Drawing.SolidBrush)filled.Brush).Color);

        MapLabelEntry label = (MapLabelEntry)map.m_labels[0];
        Assert.Equal("Paris", label.m_text);
        Assert.Equal(300, label.m_mag);
        Assert.False(label.isSymbol);
        Assert.Equal(48.85, label.m_location.Latitude, 4);
    }
}
