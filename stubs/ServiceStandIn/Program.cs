// Stand-in for the servers Unknown File Hunter talks to (the cloud analysis web API, ...), bound
// to loopback. Start: dotnet run --project stubs/ServiceStandIn [-- http://127.0.0.1:5080]
using System;
using System.IO;
using System.Linq;

var url = args.FirstOrDefault() ?? StandIn.DefaultUrl;
var app = StandIn.Create(url, Path.Combine(AppContext.BaseDirectory, "hashes.txt"));
app.Run();
