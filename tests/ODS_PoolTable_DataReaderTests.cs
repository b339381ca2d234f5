/*
 * Exercises ODS_PoolTable_DataReader against its database: construction without config, lookup by
 * server name, and an update that is checked, then reverted.
 */
using System;
using Xunit;

public class ODS_PoolTable_DataReaderTests
{
    ODS_PoolTable_DataReader Reader = new ODS_PoolTable_DataReader();

    /// <summary>
    /// Returns the column from the first matching row, or null when no row matches.
    /// </summary>
    object Column(string ServerName, string Column)
    {
        using (var Row = Reader.Select_ODS_PoolTable(ServerName))
            return Row.Read() ? Row[Column] : null;
    }

    [Fact]
    public void Initialize()
    {
        var Domain = AppDomain.CreateDomain("NoConfig", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = "none" });
        // CreateInstance wraps the constructor's exception, so the inner message must name the
        // missing setting.
        Assert.Contains("PersonalConnectionString", Assert.ThrowsAny<Exception>(() => Domain.CreateInstance("Program", "ODS_PoolTable_DataReader")).InnerException.Message);
    }

    [Fact]
    public void Select()
    {
        Assert.Equal(1, Column("web1", "ServerAct"));
        Assert.Null(Column("web0", "ServerAct"));
    }

    [Fact]
    public void Update()
    {
        Assert.Equal("系統參數已更新完成，會在下一次登入時生效!\\n", Reader.Update_ODS_PoolTable("web1", "web3", "", "7", "2026-03-01", "2026-04-01 11:30"));
        Assert.Equal(new DateTime(2026, 4, 1, 11, 30, 0), Convert.ToDateTime(Column("web3", "ServEnd")));
        // Null here means no row remains under web1.
        Assert.Null(Column("web1", "ServerAct"));
        Assert.Throws<FormatException>(() => Reader.Update_ODS_PoolTable("", "", "", "x", "2026-03-01", "2026-03-01"));
        // Renames web3 back to web1 so Select still finds web1.
        Reader.Update_ODS_PoolTable("web3", "web1", "", "1", "2026-02-01", "2026-11-30");
    }
}
