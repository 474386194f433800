using System;
using System.Diagnostics;
using System.IO;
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
        while (!File.Exists(Path.Combine(strRoot, "db", "load.sh")))
            strRoot = Path.GetDirectoryName(strRoot);
        var oStart = new ProcessStartInfo("bash", "db/load.sh db/schema.sql stubs/SignIn/users.sql tests/data.sql") { WorkingDirectory = strRoot };
        using (Process oLoad = Process.Start(oStart))
        {
            oLoad.WaitForExit();
            Assert.Equal(0, oLoad.ExitCode);
        }
    }
}
