using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GarviDor.Tests
{
    /// <summary>
    /// Runs the program as the README starts it: the backend stand-in on a free port, and a head on the device
    /// with a script of user actions; the device's output (the screen after each action) comes back as text.
    /// </summary>
    public sealed class DeviceRun : IDisposable
    {
        private readonly Process _server;
        public string Root { get; } = Directory.CreateTempSubdirectory("garvidor-run").FullName;
        public string ApiUrl { get; }

        public DeviceRun()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ApiUrl = "http://127.0.0.1:" + port + "/";
            var start = Dotnet("ServiceHost.dll");
            start.Environment["GARVIDOR_PORT"] = port.ToString();
            start.Environment["GARVIDOR_SERVER_DATA"] = Path.Combine(Root, "server");
            _server = Process.Start(start);
            using (var http = new HttpClient())
            {
                for (int i = 0; i < 100; i++)
                {
                    try { http.GetStringAsync(ApiUrl + "admin/state").Wait(); return; }
                    catch (AggregateException) { Thread.Sleep(100); }
                }
            }
            throw new InvalidOperationException("the backend stand-in did not start");
        }

        /// <summary>Plays the script on the head (BribeVio or ElvoRa); its device data stays between runs of one test.
        /// duringWait, if given, runs once while the device does the script's first wait.</summary>
        public string Play(string head, string script, Action duringWait = null)
        {
            var file = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, script);
            var start = Dotnet("Device.dll", head, file, "--data", Path.Combine(Root, "device-" + head));
            start.Environment["GARVIDOR_API_URL"] = ApiUrl;
            start.Environment["GARVIDOR_FILES_URL"] = ApiUrl + "files/";
            start.Environment["TZ"] = "Asia/Tokyo";
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (var device = Process.Start(start))
            {
                var error = device.StandardError.ReadToEndAsync();
                var output = new StringBuilder();
                for (string line; (line = device.StandardOutput.ReadLine()) != null; output.Append(line).Append('\n'))
                {
                    if (duringWait != null && line.StartsWith("> wait", StringComparison.Ordinal)) { duringWait(); duringWait = null; }
                }
                device.WaitForExit();
                return output + error.Result;
            }
        }

        /// <summary>What the backend holds now (its admin state, JSON).</summary>
        public string ServerState()
        {
            using (var http = new HttpClient()) return http.GetStringAsync(ApiUrl + "admin/state").Result;
        }

        private ProcessStartInfo Dotnet(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = Root, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, args[0]));
            for (int i = 1; i < args.Length; i++) start.ArgumentList.Add(args[i]);
            return start;
        }

        public void Dispose()
        {
            try { _server.Kill(true); _server.WaitForExit(); } catch (InvalidOperationException) { }
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
