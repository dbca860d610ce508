/*
 * Site settings read from appSettings on every access, so edits to the config take effect without
 * caching here; a missing key yields null.
 */
using System.Configuration;

namespace ZoomLa.Components
{
    public static class SiteConfig
    {
        /// <summary>web.config appSettings 中的站点设置</summary>
        public static class SiteOption
        {
            public static string UploadDir { get { return ConfigurationManager.AppSettings["UploadDir"]; } }

            /// <summary>允许上传的扩展名，以 "|" 分隔</summary>
            public static string UploadFileExts { get { return ConfigurationManager.AppSettings["UploadFileExts"]; } }
        }
    }
}
