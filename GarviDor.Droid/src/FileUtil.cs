/*
 * Android side of the IFileUtil helpers: platform name, paths read from SettingsManager, the
 * app-private files directory, the installed version name, guarded deletes, zip extraction and
 * opening files for reading. ExtractZipFile reports each exception type as an ExtractResult and
 * removes the archive only after a clean extraction. GetDrawResourceID is a static helper for
 * finding a drawable by name.
 */
using System;
using Android.Content;
using GarviDor.Core.Enums;
using GarviDor.Core.Views;
using GarviDor.Core.Utils;
using System.IO;
using System.IO.Compression;
using Android.App;

namespace GarviDor.Droid
{
    public class FileUtil : IFileUtil
    {
        static readonly string PngFileSuffix = ".png";
        readonly Context _context;
        private readonly string VERSION_FILE_NAME = $"android_version.txt";

        public FileUtil (Context context)
        {
            _context = context;
        }

        public override string PLATFORM_NAME()
        {
            return "android";
        }

        public override string APP_VERSION_FILE_PATH()
        {
            return SettingsManager.Settings.AppVersionFilePath;
        }

        public override string NOTICE_FILE_PATH()
        {
            return SettingsManager.Settings.NoticeFilePath;
        }

        public override string FilePath()
        {
            return _context.FilesDir.Path;
        }

        public override void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        public override void DeleteDirectory(string directory)
        {
            // Directory.Delete throws for a missing directory, so the check turns that case into a
            // no-op; true removes all contents recursively.
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
        }

        public override string VersionUpFileName()
        {
            return VERSION_FILE_NAME;
        }

        public override string LocalAppVersion()
        {
            return _context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionName;
        }

        public static int GetDrawResourceID(Context context, string resourceName)
        {
            if (!string.IsNullOrEmpty(resourceName))
            {
                // Every ".png" in the name is removed, so "icon.png" becomes "icon", since
                // drawable lookups use names without an extension.
                var strippedResourceName = resourceName.Replace(PngFileSuffix, "");
                // GetIdentifier yields 0 for an unknown name, matching the value returned for an
                // empty one.
                var resourceId = context.Resources.GetIdentifier(strippedResourceName, "drawable", context.PackageName);
                return resourceId;
            }

            return 0;
        }

        public override ExtractResult ExtractZipFile(string zipFilePath, string extract2Path)
        {
            var result = ExtractResult.OK;
            try
            {
                // Passing true overwrites files that already exist under the target directory.
                ZipFile.ExtractToDirectory(zipFilePath, extract2Path, true);
            }
            catch (IOException err)
            {
                System.Console.WriteLine("解凍エラー >>> {0}", err);
                result = ExtractResult.IO_ERROR;
            }catch (InvalidDataException err)
            {
                System.Console.WriteLine("解凍エラー >>> {0}", err);
                result = ExtractResult.INVALID_ERROR;
            }
            catch(TypeInitializationException err)
            {
                System.Console.WriteLine("解凍エラー >>> {0}", err);
                result = ExtractResult.ENCORDING_ERROR;
            }
            catch (Exception err)
            {
                System.Console.WriteLine("解凍エラー >>> {0}", err);
                result = ExtractResult.OTHER_ERROR;
            }

            // On any failure the archive stays on disk.
            if (result == ExtractResult.OK)
            {
                DeleteFile(zipFilePath);
            }

            return result;
        }

        public override StreamReader GetReader(string filePath)
        {
            // The caller owns the reader; disposing it also closes the underlying file stream.
            return new StreamReader(File.OpenRead(filePath));
        }
    }
}
