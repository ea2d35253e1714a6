using System.IO;

namespace WebXinLib.Utils
{
    public static class FileUtil
    {
        public static void MakeFolder(string path)
        {
            // Creates any missing parent folders and does nothing if the folder already exists.
            Directory.CreateDirectory(path);
        }
    }
}
