using GarviDor.Core.ViewModels;

namespace GarviDor.Core.Utils
{
    public static class CommonUtil
    {
        /// <summary>
        /// The absolute address of a page path of the web service.
        /// </summary>
        public static string builder(string path)
        {
            return ValsatoDefine.ApplicationBaseURL + path;
        }
    }
}
