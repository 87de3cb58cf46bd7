// Stand-in for the servers Unknown File Hunter talks to (the cloud analysis web API, the file
// lookup service, the usage events endpoint, the sign-in service), bound to loopback.
// Start: dotnet run --project stubs/ServiceStandIn [-- http://127.0.0.1:5080 [flsPort]]
using System;
using System.IO;
using System.Linq;

var url = args.FirstOrDefault() ?? StandIn.DefaultUrl;
var flsPort = args.Length > 1 ? int.Parse(args[1]) : StandIn.DefaultFlsPort;
var hashListPath = Path.Combine(AppContext.BaseDirectory, "hashes.txt");
using var fls = new FlsService(HashList.Load(hashListPath), flsPort, flsPort);
var app = StandIn.Create(url, hashListPath);
app.Run();
