// Stand-in for the app's backend (not available): the API server and file host DataSyncService and FileDownloadManager call, on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace ServiceHost
{
    public static class Program
    {
        /// <summary>GARVIDOR_PORT (default 5080); GARVIDOR_SERVER_DATA keeps state between starts (default: a new temp
        /// folder, so a fresh start has none); GARVIDOR_TOKEN_MINUTES sets how long an access token lives (default 1440).</summary>
        public static void Main(string[] args)
        {
            var port = Environment.GetEnvironmentVariable("GARVIDOR_PORT");
            var dataDir = Environment.GetEnvironmentVariable("GARVIDOR_SERVER_DATA");
            var minutes = int.TryParse(Environment.GetEnvironmentVariable("GARVIDOR_TOKEN_MINUTES"), out var m) ? m : 1440;
            var projectDir = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(x => x.Key == "ServiceHostProjectDir").Value;

            var seed = Seed.Load(Path.Combine(projectDir, "seed", "seed.json"));
            var store = new Store(string.IsNullOrEmpty(dataDir) ? Path.Combine(Path.GetTempPath(), "garvidor-server-" + Guid.NewGuid().ToString("N")) : dataDir, TimeSpan.FromMinutes(minutes));

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = projectDir });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls("http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "5080" : port));
            var app = builder.Build();
            new Api(store, seed).Map(app);
            new FileHost(projectDir, seed).Map(app);
            app.Run();
        }
    }
}
