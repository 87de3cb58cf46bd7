using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// The service stand-in, started in-process on a free loopback port for the tests of one
    /// collection; the tests that point the process-wide service addresses at it run one at a time.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        private readonly WebApplication _app;

        public StandInFixture()
        {
            var hashListPath = Path.Combine(AppContext.BaseDirectory, "hashes.txt");
            _app = StandIn.Create("http://127.0.0.1:0", hashListPath, out var valkyrie, out var cmc);
            Cmc = cmc;
            Fls = new FlsService(HashList.Load(hashListPath), 0, 0);
            _app.StartAsync().GetAwaiter().GetResult();
            Valkyrie = valkyrie;
            BaseUri = new Uri(_app.Urls.First() + "/");
        }

        public Uri BaseUri { get; }

        public ValkyrieService Valkyrie { get; }

        public FlsService Fls { get; }

        public CmcService Cmc { get; }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            Fls.Dispose();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
