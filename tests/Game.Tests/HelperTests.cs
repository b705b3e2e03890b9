using System;
using Xunit;

// J17: the helpers other screens call.
public class HelperTests
{
    [Fact]
    public void UnixDurationCountsSeconds()
    {
        Assert.Equal(new TimeSpan(0, 1, 30), TimeConverter.ConvertUnixTimeToTimeDuration(90));
    }
}
