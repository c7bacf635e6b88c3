using System.Collections;
using Lic.Logic;
using Lic.Processes;
using Lic.Tools;
using Xunit;

public class LicenceTests
{
    private static string security(string connectionString)
    {
        string all = string.Empty;
        foreach (string[] row in Install.rows(connectionString, "SELECT * FROM Security"))
            all += string.Join("|", row) + "\n";
        return all;
    }

    [Fact]
    public void A_fresh_install_is_a_demo_with_twenty_uses_that_the_commands_change()
    {
        Install.fresh();
        Assert.Equal(Constants.VALID_DEMO, Courier.Startup.checkLicence());
        Assert.Equal(20, SecurityTools.getUsesLeft());
        Assert.Equal("DEMO", Install.value(Install.Accounting, "SELECT ID FROM Security"));

        Commands.lockOut();
        Assert.True(Tests.locked());
        Assert.Equal(Constants.INVALID, Courier.Startup.checkLicence());
        Commands.unLock();
        Assert.Equal(Constants.VALID_DEMO, Courier.Startup.checkLicence());

        Commands.expire();
        Assert.True(Tests.expired());
        Assert.Equal(Constants.INVALID, Courier.Startup.checkLicence());

        Commands.setUses(5);
        Assert.False(Tests.expired());
        Assert.Equal(5, SecurityTools.getUsesLeft());
        Assert.Equal(Constants.VALID_DEMO, Courier.Startup.checkLicence());
    }

    [Fact]
    public void The_heartbeat_against_the_refusing_service_changes_nothing()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        Install.run(Install.Shop, "UPDATE Security SET WebServiceUserName = 'shop@example.org', WebServicePassword = 'secret'");
        string cart = security(Install.Shop), accounting = security(Install.Accounting);

        Lic.HeartBeat.HeartBeat.heartbeat();

        Assert.Contains("authenticate -> nvu", System.IO.File.ReadAllText(System.IO.Path.Combine(Install.Folder, "vendor/soap.log")));
        Assert.Equal(cart, security(Install.Shop));
        Assert.Equal(accounting, security(Install.Accounting));
    }

    [Fact]
    public void Tests_seed_an_empty_table_and_read_a_demo_row()
    {
        Install.fresh();
        Assert.Equal(string.Empty, security(Install.Shop));

        Assert.False(Tests.locked());
        Assert.StartsWith("DEMO|", security(Install.Shop));
        Assert.Equal(20, SecurityTools.getUsesLeft());
        Assert.True(Tests.demoVersion());
        Assert.False(Tests.validKey());
        Assert.False(Tests.registered());
    }

    [Fact]
    public void An_unparsable_flag_counts_as_set()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        Install.run(Install.Accounting, "UPDATE Security SET LOCKED = 'maybe', Broken = 'maybe'");

        Assert.True(Tests.locked());
        Assert.True(Tests.brokenSystem());
        Assert.False(Tests.expired());
    }

    [Fact]
    public void A_key_that_is_not_the_demo_falls_back_to_an_expired_demo()
    {
        Install.fresh();
        Courier.Startup.checkLicence();
        Install.run(Install.Shop, "UPDATE Security SET ID = 'ABCD-1234'");
        Install.run(Install.Accounting, "UPDATE Security SET ID = 'ABCD-1234'");

        Assert.Equal(Constants.INVALID, Courier.Startup.checkLicence());
        Assert.Equal("DEMO", Install.value(Install.Shop, "SELECT ID FROM Security"));
        Assert.True(Tests.expired());
        Assert.Equal(0, SecurityTools.getUsesLeft());
    }
}
