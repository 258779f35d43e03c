/*
 * Downloads a URL into the top activity's internal files directory and fetches a version string
 * over HTTP, turning failures into return values instead of exceptions. DownloadFile removes any
 * earlier file at the target path, waits up to 30 seconds for the response, checks free space,
 * copies the body in 1 KB chunks, and maps each exception type to a FileStateEnum. GetAppVersion
 * returns the response body as text, or "-1.0" on any failure.
 */
using System;
using System.Net;
using System.IO;
using GarviDor.Core.Utils;
using MvvmCross;
using Android.App;
using Android.Content;
using Android.Util;
using System.Threading.Tasks;
using GarviDor.Core.Extentions;
using GarviDor.Core.Enums;
using System.Net.Http;
using GarviDor.Core.Error;

namespace GarviDor.Droid
{
    public class FileDownloadManager : IFileDownloadManager
    {
        public async Task<FileStateEnum> DownloadFile(string url, string fileName)
        {
            var activity = Mvx.IoCProvider.Resolve<MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity>().Activity;
            var targetFileDir = activity.FilesDir;
            var savePath = Path.Combine(targetFileDir.Path, fileName);
            // Deleting before the request means a failed download never leaves the previous copy
            // at this path.
            Mvx.IoCProvider.Resolve<IFileUtil>().DeleteFile(savePath);
            var fileState = FileStateEnum.OK;
            var request = (HttpWebRequest)WebRequest.Create(url);
            try
            {
                using (var response = await request.GetResponseAsync().Timeout(TimeSpan.FromSeconds(30)).ConfigureAwait(false))
                {
                    var contentLength = response.ContentLength;
                    System.Console.WriteLine($"FilesDir FreeSize[{targetFileDir.FreeSpace}] : Need Size[{contentLength * 3}]");
                    // Three times the reported length must be free, so a 10 MB body needs 30 MB.
                    // An unknown length is reported as -1, giving -3, so the check always passes
                    // then.
                    if (contentLength * 3 > targetFileDir.FreeSpace)
                    {
                        throw new ValsatoLocalDiskException();
                    }

                    using (var raedStream = response.GetResponseStream())
                    {
                        using (var writeStream = new FileStream(savePath, System.IO.FileMode.Create, FileAccess.Write))
                        {
                            int rc;
                            var bytes = new byte[1024];
                            // Only rc bytes are written each pass, so the final short read adds no
                            // padding; Read returning 0 marks the end of the body.
                            while ((rc = raedStream.Read(bytes, 0, bytes.Length)) > 0)
                            {
                                writeStream.Write(bytes, 0, rc);
                            }
                        }
                    }
                }
            }
            catch (ValsatoLocalDiskException)
            {
                fileState = FileStateEnum.LOCALSTORAGE_ERROR;
            }
            catch (WebException)
            {
                // Every WebException, timeouts and server errors included, is reported as
                // CONNECTION_ERROR.
                fileState = FileStateEnum.CONNECTION_ERROR;
            }
            catch (IOException)
            {
                fileState = FileStateEnum.FILE_ERROR;
            }
            catch (Exception)
            {
                // Errors from the request and the copy all end as a state; code above the try,
                // such as resolving services or creating the request, can still throw.
                fileState = FileStateEnum.UNKNOWN_ERROR;
            }

            return fileState;
        }

        public async Task<string> GetAppVersion(string url)
        {
            string appVersion;
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.Timeout = TimeSpan.FromSeconds(30);
                appVersion = await httpClient.GetStringAsync(url);
                System.Console.WriteLine("App Version >>> [{0}]", appVersion);
            }
            catch(Exception e)
            {
                System.Console.WriteLine(e);
                // This sentinel covers every failure, including HttpClient's 30-second timeout,
                // which surfaces as a cancellation exception.
                return "-1.0";
            }

            return appVersion;
        }
    }
}
