/*
 * Async contract for downloading a file from a URL under a given name and for reading an app
 * version string from a URL.
 */
using System.Threading.Tasks;

using GarviDor.Core.Enums;

namespace GarviDor.Core.Utils
{
    public interface IFileDownloadManager
    {
        /// <summary>
        /// Webサーバーからファイルをダウンロードする
        /// </summary>
        /// <param name="url">ダウンロード元</param>
        /// <param name="fileName">ダウンロードするファイル名</param>
        /// <returns>ダウンロードの成否情報</returns>
        Task<FileStateEnum> DownloadFile(string url, string fileName);

        Task<string> GetAppVersion(string url);
    }
}
