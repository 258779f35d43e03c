// Stand-in for the app's file server: app version files, notice_version.txt and notice.zip, local-government images.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ServiceHost
{
    public class FileHost
    {
        private const string NoticeVersionFile = "notice_version.txt";
        private readonly string _root;
        private readonly string _noticeVersion;
        private readonly byte[] _noticeZip;
        private readonly List<AppVersionFile> _versionFiles;
        /// <summary>Served version per version file path (seed path, case-insensitive).</summary>
        private readonly Dictionary<string, string> _versions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Files come from seed/files; the notice package is zipped from seed/notice at start. The app version
        /// defaults to the head's own (android:versionName of its AndroidManifest.xml, else the seed's), or GARVIDOR_APP_VERSION.</summary>
        public FileHost(string projectDir, Seed seed)
        {
            _root = Path.GetFullPath(Path.Combine(projectDir, "seed", "files"));
            var noticeDir = Path.Combine(projectDir, "seed", "notice");
            _noticeVersion = File.ReadAllText(Path.Combine(noticeDir, NoticeVersionFile)).Trim();
            _noticeZip = Zip(noticeDir);
            _versionFiles = seed.AppVersionFiles;
            var repo = Path.GetFullPath(Path.Combine(projectDir, "..", ".."));
            var version = Environment.GetEnvironmentVariable("GARVIDOR_APP_VERSION");
            foreach (var file in _versionFiles)
            {
                _versions[file.Path] = string.IsNullOrEmpty(version) ? ManifestVersion(Path.Combine(repo, file.ManifestFolder)) ?? file.Version : version;
            }
        }

        public void Map(WebApplication app)
        {
            app.MapGet("files/{**path}", Serve);
            app.MapGet("admin/version", ctx => Versions(ctx));
            app.MapPost("admin/version", ctx =>
            {
                // ?version=X[&head=BribeVio|ElvoRa]: the version the file host serves from now on.
                var version = ctx.Request.Query["version"].ToString();
                var head = ctx.Request.Query["head"].ToString();
                foreach (var file in _versionFiles.Where(x => head == "" || x.Head.Equals(head, StringComparison.OrdinalIgnoreCase)))
                {
                    _versions[file.Path] = version;
                }
                return Versions(ctx);
            });
        }

        private Task Versions(HttpContext ctx)
        {
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(JsonConvert.SerializeObject(_versionFiles.ToDictionary(x => x.Head, x => _versions[x.Path])));
        }

        private async Task Serve(HttpContext ctx)
        {
            var path = ctx.Request.RouteValues["path"] as string ?? "";
            byte[] bytes = null;
            var type = "text/plain; charset=utf-8";
            if (_versions.TryGetValue(path, out var version))
            {
                bytes = Encoding.UTF8.GetBytes(version);
            }
            else if (Path.GetFileName(path) == NoticeVersionFile)
            {
                bytes = Encoding.UTF8.GetBytes(_noticeVersion);
            }
            else if (Path.GetFileName(path) == "notice.zip")
            {
                bytes = _noticeZip;
                type = "application/zip";
            }
            else
            {
                var full = Path.GetFullPath(Path.Combine(_root, path));
                if (full.StartsWith(_root + Path.DirectorySeparatorChar) && File.Exists(full))
                {
                    bytes = File.ReadAllBytes(full);
                    type = Path.GetExtension(full).ToLowerInvariant() == ".png" ? "image/png" : "application/octet-stream";
                }
            }
            if (bytes == null)
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength = bytes.Length;
            await ctx.Response.Body.WriteAsync(bytes);
        }

        /// <summary>notice.zip as the app extracts it into its files folder: notice/notice.csv and notice/html/...</summary>
        private static byte[] Zip(string noticeDir)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var file in Directory.EnumerateFiles(noticeDir, "*", SearchOption.AllDirectories).Where(x => Path.GetFileName(x) != NoticeVersionFile))
                    {
                        zip.CreateEntryFromFile(file, "notice/" + Path.GetRelativePath(noticeDir, file).Replace('\\', '/'));
                    }
                }
                return stream.ToArray();
            }
        }

        private static string ManifestVersion(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }
            var android = XNamespace.Get("http://schemas.android.com/apk/res/android");
            return Directory.EnumerateFiles(folder, "AndroidManifest.xml", SearchOption.AllDirectories)
                .Select(x => XDocument.Load(x).Root?.Attribute(android + "versionName")?.Value)
                .FirstOrDefault(x => !string.IsNullOrEmpty(x));
        }
    }
}
