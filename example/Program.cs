// Wires the library as a host would: usage: <mutex name> <link>
using Microsoft.Extensions.DependencyInjection;
using MiraLor.Utils;
using QuareFen;
using QuareFen.Account.Authorization;
using QuareFen.Core;
using QuareFen.Example;

// Builds a provider from the core registrations, so the mutex factory is resolved the way a host
// would get it.
var provider = new OfficeSuite.DependencyInjection.ServiceCollection()
    .RegisterMobiSystemCoreDependencies()
    .BuildServiceProvider();

// args[0] names the mutex; the using block disposes it after the one-second wait and the release.
using (var mutex = provider.GetRequiredService<IMutexFactory>().CreateCrossProcessSynchronizationMutex(args[0]))
{
    Console.WriteLine($"Mutex '{args[0]}' created by this handle: {mutex.CreatedNew}");
    Console.WriteLine($"Mutex taken: {mutex.WaitOne(1000)}");
    mutex.ReleaseMutex();
}

var logger = new ConsoleLogger();
// args[1] is the link; OpenSafe reports failures through the console display and logger instead of
// throwing.
new UriOpener(new ShellBrowserLauncher(), new ConsoleUriOpenFailureDisplay(), logger).OpenSafe(args[1]);
