/*
 * Creates a directory together with any missing parents; a directory that already exists is left
 * as it is, without error.
 */
using System.IO;
using System.Web;

namespace ZoomLa.Common
{
    public static class FileSystemObject
    {
        /// <summary>目录不存在时创建它</summary>
        public static void CreateFileFolder(string path, HttpContext context)
        {
            Directory.CreateDirectory(path);
        }
    }
}
