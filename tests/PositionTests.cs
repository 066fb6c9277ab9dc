using TrackingController;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PositionTests
{
    [Fact]
    public void StringToObjectReadsAprsPosition()
    {
        Position p = Position.StringToObject("4530.00N", "01230.00W");
        Assert.Equal(45.5, p.Latitude, 6);
        Assert.Equal(-12.5, p.Longitude, 6);
    }
}
