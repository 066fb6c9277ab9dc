/*
 * Point and Label append fixed-size records to two separate buffers and count them. Save writes
 * the header with the title, the four edges and both counts, then all points, then all labels.
 * Every integer is four bytes, big-endian. Coordinates are whole tenths of an arc second measured
 * from 180 W and from 90 N.
 */
using System.IO;

// Writes an APRS vector .map file: a 256-byte header, 10-byte point records, 44-byte label records.
class MapFile
{
    MemoryStream points = new MemoryStream();
    MemoryStream labels = new MemoryStream();
    int pointCount, labelCount;

    static void Put(byte[] b, int at, long v)
    {
        // Big-endian: the most significant byte goes first.
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    /// <summary>
    /// 36000 units per degree. Longitude 12.5 gives 450000 + 6480000 = 6930000, and latitude 45.5
    /// gives 3240000 - 1638000 = 1602000. Both start at 0 (180 W, 90 N) and grow eastward and
    /// southward.
    /// </summary>
    static long Lon(double lon) { return (long)(lon * 36000 + 6480000); }
    static long Lat(double lat) { return (long)(3240000 - lat * 36000); }

    // color 0xff starts a new line (fill then holds the pen code).
    public MapFile Point(byte color, byte fill, double lat, double lon)
    {
        byte[] r = new byte[10];
        r[0] = color; r[1] = fill;
        Put(r, 2, Lon(lon)); Put(r, 6, Lat(lat));
        points.Write(r, 0, 10); pointCount++;
        return this;
    }

    public MapFile Label(string text, int mag, double lat, double lon)
    {
        byte[] r = new byte[44];
        // The magnitude takes bytes 10 and 11, high byte first; each character of the text is one
        // byte from offset 12 on.
        r[10] = (byte)(mag >> 8); r[11] = (byte)mag;
        Put(r, 2, Lon(lon)); Put(r, 6, Lat(lat));
        for (int i = 0; i < text.Length; i++) r[12 + i] = (byte)text[i];
        labels.Write(r, 0, 44); labelCount++;
        return this;
    }

    public void Save(string file, string title, double top, double left, double right, double bottom)
    {
        byte[] h = new byte[256];
        h[0] = (byte)'M'; h[1] = (byte)'A'; h[2] = (byte)'P'; h[3] = (byte)'1';
        // The title starts at byte 40. The edges follow in the order left, right, top, bottom at
        // 84 to 96, and the point and label counts are at 108 and 112.
        for (int i = 0; i < title.Length; i++) h[40 + i] = (byte)title[i];
        Put(h, 84, Lon(left)); Put(h, 88, Lon(right)); Put(h, 92, Lat(top)); Put(h, 96, Lat(bottom));
        Put(h, 108, pointCount); Put(h, 112, labelCount);
        using (FileStream f = File.Create(file))
        {
            f.Write(h, 0, 256);
            points.WriteTo(f);
            labels.WriteTo(f);
        }
    }
}
