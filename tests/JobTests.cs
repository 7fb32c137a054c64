using GARTATRO.BLL;
using Xunit;

public class JobTests
{
    [Fact]
    public void ComponentsOfEachClass()
    {
        Assert.Equal(new[] { "pub", "gz" }, new LS_OA01().componentsBL());
        Assert.Equal(new[] { "pub", "sb" }, new LS_OA01_2().componentsBL());
        Assert.Equal(new[] { "pub", "zb" }, new LSOA01().ComponentsBL());
    }

    [Fact]
    public void FontSpacing()
    {
        Assert.Equal(new[] { "32x", "2px" }, new LS_OA01_2().strFontsize());
        Assert.Equal(new[] { "32x", "2px" }, new LSOA01().Fontsize());
    }

    [Fact]
    public void DaysLeft()
    {
        Assert.Equal("indefinitely", new LS_OA01().date_dsgse329ewqdfssre05d());
        Assert.Equal("f", new LS_OA01_2().date_dsgse329ewqdfssre05d());
        Assert.Equal("f", new LSOA01().DateDsgse329ewqdfssre05d());
    }
}
