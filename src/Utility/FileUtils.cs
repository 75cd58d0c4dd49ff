/*
 * Zips a folder into a file, and unpacks a zip into a new folder under the system temp path.
 */
using System.IO;
using System.IO.Compression;

namespace GTFSApp.Utility
{
    /// <summary>
    /// ファイルユーティリティクラス
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// フォルダをzipファイルに圧縮する
        /// </summary>
        /// <param name="folderPath">圧縮するフォルダ</param>
        /// <param name="zipPath">zipファイルパス</param>
        public static void Compress(string folderPath, string zipPath)
        {
            if (File.Exists(zipPath))
            {
                // CreateFromDirectory throws if the zip file already exists, so an old file is
                // removed first.
                File.Delete(zipPath);
            }
            ZipFile.CreateFromDirectory(folderPath, zipPath);
        }

        /// <summary>
        /// zipファイルを一時フォルダに展開する
        /// </summary>
        /// <param name="zipPath">zipファイルパス</param>
        /// <returns>展開先フォルダ</returns>
        public static string Decompress(string zipPath)
        {
            // A random folder name gives each call its own folder; nothing here deletes it
            // afterwards.
            string folderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            ZipFile.ExtractToDirectory(zipPath, folderPath);
            return folderPath;
        }
    }
}
