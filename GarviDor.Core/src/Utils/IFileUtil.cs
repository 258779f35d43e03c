/*
 * The base for platform file handling around downloaded notices and version files. Subclasses
 * supply the platform paths and the operations for zip extraction, deletion and reading. This
 * class combines those paths with fixed file names to give both remote download URLs and local
 * paths. Remote URLs join the base URL, a subclass-provided folder and a file name. Local paths
 * hang the notice folder, CSV file and html folder under FilePath().
 */
using System.IO;
using GarviDor.Core.Enums;

namespace GarviDor.Core.Utils
{
    public abstract class IFileUtil 
    {
        /// <summary>
        /// Read once, during type initialization, from the GARVIDOR_FILES_URL environment variable,
        /// with a fallback when the variable is unset.
        /// </summary>
        protected static readonly string DOWNLOAD_URL = System.Environment.GetEnvironmentVariable("GARVIDOR_FILES_URL") ?? "https://files.example/";

        private static readonly string NOTICE_VERSION_FILE_NAME = "notice_version.txt";
        private static readonly string NOTICE_ZIP_FILE_NAME = "notice.zip";
        private static readonly string NOTICE_CSV_FILE_NAME = "notice.csv";
        private static readonly string NOTICE_FOLDER_PATH = "notice";
        private static readonly string NOTICE_HTML_FOLDER_PATH = "html";

        public abstract string APP_VERSION_FILE_PATH();
        public abstract string NOTICE_FILE_PATH();

        public string NoticeVersionUpFileName() { return NOTICE_VERSION_FILE_NAME; }

        public string AppVersionDownloadURL() {
            // Path.Combine uses the platform directory separator and drops earlier parts when a
            // later part is rooted. The subclass paths therefore need to be relative.
            return Path.Combine(DOWNLOAD_URL, APP_VERSION_FILE_PATH(), VersionUpFileName());
        }

        public string NoticeVersionDownloadURL() { 
            return Path.Combine(DOWNLOAD_URL, NOTICE_FILE_PATH(), NoticeVersionUpFileName()); 
        }

        public string ZipDownloadURL() { 
            return Path.Combine(DOWNLOAD_URL, NOTICE_FILE_PATH(), NOTICE_ZIP_FILE_NAME); 
        }

        public string ZipFileName() { return NOTICE_ZIP_FILE_NAME; }
        /// <summary>
        /// The zip is stored directly under FilePath(), and its contents are expected under
        /// FilePath()/notice with an html subfolder.
        /// </summary>
        public string ZipFilePath() { return Path.Combine(FilePath(), NOTICE_ZIP_FILE_NAME); }

        public string NoticeCSVFilePath() { return Path.Combine(NoticeFolderPath(), NOTICE_CSV_FILE_NAME); }
        public string NoticeFolderPath() { return Path.Combine(FilePath(), NOTICE_FOLDER_PATH); }
        public string NoticeHtmlFolderPath() { return Path.Combine(NoticeFolderPath(), NOTICE_HTML_FOLDER_PATH); }


        public abstract string PLATFORM_NAME();
    
        public abstract string FilePath();
        public abstract ExtractResult ExtractZipFile(string zipFilePath, string extract2Path);
        public abstract void DeleteFile(string filePath);
        public abstract void DeleteDirectory(string directory);

        public abstract string VersionUpFileName();
        public abstract string LocalAppVersion();
    
        public abstract StreamReader GetReader(string filePath);
    }
}
