/*
 * Test resource manager over the embedded resource set named QuareFen.Tests.Resources plus the
 * given name, with a plain settable culture.
 */
namespace QuareFen.Tests;

using System.Globalization;
using System.Resources;
using QuareFen.Core;

public class TestResourceManager : ResourceManagerBase
{
    public TestResourceManager(string resxName)
    {
        ResourceManager = new ResourceManager($"QuareFen.Tests.Resources.{resxName}", typeof(TestResourceManager).Assembly);
    }

    protected override ResourceManager ResourceManager { get; }

    public override CultureInfo CultureInfo { get; set; }
}
