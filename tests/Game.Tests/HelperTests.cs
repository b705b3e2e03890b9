using System;
using Xunit;

// The formatters the screens call, as they call them.
public class HelperTests : IDisposable
{
    public HelperTests()
    {
        GameRun.Boot();
        GameRun.Until(() => ConfigManager.Instance.LanUtil != null, "the global strings");
    }

    public void Dispose()
    {
        GameRun.Stop();
    }

    [Fact]
    public void RemainingTimeFormatsAsItsCallersCallIt()
    {
        // ShopPanel's refresh countdown is a float, GameUpdatePanel's remaining time an int.
        float refreshCD = 3725f;
        int remainTime = 90000;
        Assert.Equal("01:02:05", refreshCD.TimeToString2());
        Assert.Equal("25:00:00", remainTime.TimeToString2());
        Assert.Equal("01:02", 3725f.TimeToString5());
        // Whole days go in front of the clock through the day text.
        Assert.Equal(string.Format(LanUtil.GetLanStr(4705), 1) + "01:01:01", 90061f.TimeToString4());
    }

    [Fact]
    public void UnixDurationCountsSeconds()
    {
        Assert.Equal(new TimeSpan(0, 1, 30), TimeConverter.ConvertUnixTimeToTimeDuration(90));
    }

    [Fact]
    public void HalvesRoundAwayFromZero()
    {
        Assert.Equal(3, MathUtil.RoundToInt(2.5f));
        Assert.Equal(-3, MathUtil.RoundToInt(-2.5f));
        Assert.Equal(0, MathUtil.ParseInt("x"));
    }
}
