// Stand-in: builds the one web app that answers for every service the program talks to.
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

public static class StandIn
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    public const int DefaultFlsPort = 5081;

    /// <summary>
    /// The app, not yet started, listening on url (port 0 takes a free one; app.Urls then says
    /// which after StartAsync). The services' state is on the returned holder.
    /// </summary>
    public static WebApplication Create(string url, string hashListPath)
    {
        return Create(url, hashListPath, out _, out _);
    }

    public static WebApplication Create(string url, string hashListPath, out ValkyrieService valkyrie, out CmcService cmc)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var hashes = HashList.Load(hashListPath);
        var login = new LoginService(Path.Combine(Path.GetDirectoryName(hashListPath), "accounts.txt"));
        login.Map(app);
        valkyrie = new ValkyrieService(hashes, login);
        valkyrie.Map(app);
        cmc = new CmcService();
        cmc.Map(app);
        return app;
    }
}
