using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the sample data: the database is reloaded before it.
/// </summary>
public abstract class SiteTest
{
    protected SiteTest()
    {
        string strRoot = AppContext.BaseDirectory;
        // Walk up from the build output to the directory holding db/load.sh, since the script
        // paths below are relative to it.
        while (!File.Exists(Path.Combine(strRoot, "db", "load.sh")))
            strRoot = Path.GetDirectoryName(strRoot);
        var oStart = new ProcessStartInfo("bash", "db/load.sh db/schema.sql stubs/SignIn/users.sql tests/data.sql") { WorkingDirectory = strRoot };
        using (Process oLoad = Process.Start(oStart))
        {
            oLoad.WaitForExit();
            // A failed reload fails the test before it runs.
            Assert.Equal(0, oLoad.ExitCode);
        }
    }

    /// <summary>The user's order book showing the registered order type.</summary>
    protected static async Task<PageClient> RegisteredOrders(string strUserId)
    {
        PageClient oPage = await PageClient.SignIn(strUserId);
        // The type change posts back before the submit.
        await oPage.PostBack("ddlOrdType", "", ("ddlOrdType", "R"));
        await oPage.Click("btnSubmit");
        return oPage;
    }
}
