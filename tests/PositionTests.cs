/*
 * Checks that Position.StringToObject reads ddmm.mm latitude and dddmm.mm longitude ending in a
 * hemisphere symbol, and returns null on malformed or out-of-range text. It also checks the
 * degree, minute and second strings that Position formats.
 */
using TrackingController;
using Xunit;

public class PositionTests
{
    [Fact]
    public void StringToObjectReadsEveryHemisphereSymbol()
    {
        Position p = Position.StringToObject("4530.00N", "01230.00E");
        Assert.Equal(45.5, p.Latitude, 6);
        Assert.Equal(12.5, p.Longitude, 6);
        p = Position.StringToObject("4530.00S", "01230.00W");
        Assert.Equal(-45.5, p.Latitude, 6);
        Assert.Equal(-12.5, p.Longitude, 6);
        // As these asserts show, ',' and ')' give negative values: "0130.00," gives -1.5 and
        // "00030.00)" gives -0.5.
        p = Position.StringToObject("0130.00,", "00030.00)");
        Assert.Equal(-1.5, p.Latitude, 6);
        Assert.Equal(-0.5, p.Longitude, 6);
    }

    [Fact]
    public void StringToObjectRejectsMalformedText()
    {
        Assert.Null(Position.StringToObject("4530.00X", "01230.00E"));
        Assert.Null(Position.StringToObject("4530.0N", "01230.00E"));
        Assert.Null(Position.StringToObject("45x0.00N", "01230.00E"));
        // 95 degrees is beyond the latitude range, so no Position is made.
        Assert.Null(Position.StringToObject("9530.00N", "01230.00E"));
        Assert.Null(Position.StringToObject(null, "01230.00E"));
    }

    [Fact]
    public void DegreeStringsStayNormalised()
    {
        Position p = new Position(10.1, -120.5);
        Assert.Equal("Lat 10 6' 00\" N", p.LatString());
        Assert.Equal("Lon 120 30' 00\" W", p.LonString());
        // 7 59' 59.9" rounds its seconds to 60, which carries into minutes and then degrees,
        // giving "8 00' 00"". Likewise 10.1 is shown as 10 6' 00".
        p = new Position(-(45 + 12 / 3600.0), 7 + 59 / 60.0 + 59.9 / 3600);
        Assert.Equal("Lat 45 00' 12\" S", p.LatString());
        Assert.Equal("Lon 8 00' 00\" E", p.LonString());
    }
}
