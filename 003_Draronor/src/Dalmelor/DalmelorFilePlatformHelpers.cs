/*
 * Reads, writes and checks files whose paths are taken relative to the Android app's cache
 * directory. Most helpers build a Java File from the cache directory path plus the given relative
 * path. The read and write helpers then open that file's full path with .NET streams. Debug output
 * is written only when FenleRex.IsDebugModeEnabled is set. DeleteFileIfExists takes an
 * already-built File rather than a relative path.
 */
using System;
using System.Net;
using System.IO;
using System.Threading.Tasks;
using System.Threading.Tasks;
using File = Java.IO.File;

namespace Dalmelor
{
	internal class DalmelorFilePlatformHelpers
	{

        public static async Task<File> GetAndroidFileOrNullIfNotExisting(string path)
        {
            // The existence check runs on a thread-pool thread via Task.Run; a null result means
            // the file was absent at the moment of the check.
            return await Task.Run(() =>
            {
                File file = new File(Android.App.Application.Context.CacheDir.Path, path);
                if (!file.Exists())
                {
                    return null;
                }
                return file;
            });
        }


		public static async Task<byte[]> ReadFileAsBytes(string path)
		{
            File file = new File(Android.App.Application.Context.CacheDir.Path, path);
            if (FenleRex.IsDebugModeEnabled)
				System.Diagnostics.Debug.WriteLine("Dalmelor.DalmelorFilePlatformHelpers.ReadFileAsBytes:  Going to attempt to read the file at: \"" + file.Path + "\".");
			using (FileStream fs = System.IO.File.OpenRead(file.Path))
			{
				// The buffer is sized to the whole file, so the entire contents are held in memory
				// at once.
				byte[] imgBytes = new byte[fs.Length];
				await fs.ReadAsync(imgBytes, 0, (int)fs.Length);
				return imgBytes;
			}
		}


		public static async Task<string> ReadFile(string path)
		{
            File file = new File(Android.App.Application.Context.CacheDir.Path, path);
            string fileContents = "";
			if (FenleRex.IsDebugModeEnabled)
				System.Diagnostics.Debug.WriteLine("Dalmelor.DalmelorFilePlatformHelpers.ReadFile:  Going to attempt to read the file at: \"" + file.Path + "\".");
			using (StreamReader file1 = System.IO.File.OpenText(file.Path))
				fileContents = await file1.ReadToEndAsync();
			return fileContents;
		}


        public static async Task WriteContentsToFile(string path, byte[] data)
		{
            File file = new File(Android.App.Application.Context.CacheDir.Path, path);
            int num = 4096;
			if (FenleRex.IsDebugModeEnabled)
				System.Diagnostics.Debug.WriteLine("Dalmelor.DalmelorFilePlatformHelpers.WriteContentsToFile:  Going to attempt to write to the file at: \"" + file.Path + "\".");
			// FileMode.Create truncates an existing file or creates a new one, FileShare.None
			// blocks other opens during the write, and the final true requests asynchronous I/O
			// with a 4096-byte buffer.
			using (FileStream fileStream = new FileStream(file.Path, FileMode.Create, FileAccess.Write, FileShare.None, num, true))
				await fileStream.WriteAsync(data, 0, data.Length);
		}


        public static async Task WriteWebResponseContentToFile(string path, WebResponse response) 
        {            
            using (Stream responseStream = response.GetResponseStream())
            {
                File file = new File(Android.App.Application.Context.CacheDir.Path, path);
                int num = 4096;
                if (FenleRex.IsDebugModeEnabled)
                    System.Diagnostics.Debug.WriteLine("Dalmelor.DalmelorFilePlatformHelpers.WriteWebResponseContentToFile:  Going to attempt to write to the file at: \"" + file.Path + "\".");
                using (FileStream fileStream = new FileStream(file.Path, FileMode.Create, FileAccess.Write, FileShare.None, num, true))
                {
                    byte[] buffer = new byte[65536];
                    int num1;
                    // Copies in 64 KB chunks until ReadAsync returns 0 at the end of the response;
                    // only the bytes actually read are written, so a final read of 1000 bytes
                    // writes just those 1000.
                    while ((num1 = await responseStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        await fileStream.WriteAsync(buffer, 0, num1);
                }
            }
        }


        internal static async Task<bool> DeleteFileIfExists(File file)
        {
            // A missing file yields false without further work; otherwise true reports that Delete
            // was called, not what it returned.
            if (!file.Exists())
            {
                return await Task.Run(() =>
                {
                    return false;
                });
            }
            file.Delete();
            return await Task.Run(() =>
            {
                return true;
            });
        }
	}
}
