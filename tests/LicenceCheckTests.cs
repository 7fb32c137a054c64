/*
 * Checks the fixed answers of the three licence classes, whether a key is issued as the staff
 * table fills, and that server time reads back in the current culture. The key test writes
 * straight to a local PostgreSQL table through SetStaff and always empties it afterwards.
 */
using GARTATRO.BLL;
using GARTATRO.Model;
using Npgsql;
using System;
using System.Globalization;
using Xunit;

// The tests of one class run one at a time, so the staff rows written by one are not seen by another.
public class LicenceCheckTests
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
        // LS_OA01 answers "indefinitely", while the other two classes answer "f".
        Assert.Equal("indefinitely", new LS_OA01().date_dsgse329ewqdfssre05d());
        Assert.Equal("f", new LS_OA01_2().date_dsgse329ewqdfssre05d());
        Assert.Equal("f", new LSOA01().DateDsgse329ewqdfssre05d());
    }

    [Fact]
    public void LicenceKeyWhileStaffWithinLicensedNumber()
    {
        try
        {
            // With ten rows the count is within the licensed number, so every class should issue a
            // key.
            SetStaff(10);
            ls_OA01info info = new LS_OA01().OA01yrfjkyrddeyg59();
            Assert.NotEmpty(info.strstaffnum);
            Assert.NotEmpty(info.strstaffnum2);
            Assert.NotEmpty(new LS_OA01_2().OA01yrfjkyrddeyg59().strstaffnum);
            info = new LSOA01().OA01yrfjkyrddeyg59();
            Assert.Equal("10", info.staffnum);
            Assert.NotEmpty(info.strstaffnum);

            // Eleven rows is one over the licensed number, so all three classes must return an
            // empty key.
            SetStaff(11);
            Assert.Empty(new LS_OA01().OA01yrfjkyrddeyg59().strstaffnum);
            Assert.Empty(new LS_OA01_2().OA01yrfjkyrddeyg59().strstaffnum);
            Assert.Empty(new LSOA01().OA01yrfjkyrddeyg59().strstaffnum);
        }
        finally
        {
            // This runs even when an assert fails, so later tests start from an empty table.
            SetStaff(0);
        }
    }

    [Fact]
    public void ServerTimeInCurrentCulture()
    {
        // Each time must parse with CurrentCulture, the same culture mg.cu gives for writing it.
        foreach (string time in new[] { new LS_OA01().sqlserverTime(), new LS_OA01_2().sqlserverTime(), new LSOA01().SqlServerTime() })
            Assert.InRange(Convert.ToDateTime(time, CultureInfo.CurrentCulture), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
    }

    /// <summary>
    /// Makes the table hold exactly count rows, with ids 1 to count; count 0 leaves it empty.
    /// </summary>
    static void SetStaff(int count)
    {
        using NpgsqlConnection conn = new NpgsqlConnection("Host=127.0.0.1;Username=gartatro;Password=gartatro;Database=gartatro");
        conn.Open();
        // The rows are deleted first, so the new count replaces the old one instead of adding to
        // it.
        new NpgsqlCommand("DELETE FROM ls_staff", conn).ExecuteNonQuery();
        for (int i = 1; i <= count; i++)
            new NpgsqlCommand("INSERT INTO ls_staff VALUES (@id, @name)", conn) { Parameters = { new("id", i), new("name", "staff " + i) } }.ExecuteNonQuery();
    }
}
