/*
 * Writes tagged messages to the platform log and appends each one, with a local timestamp, to a
 * private app file. The async entry point only queues the blocking writer on a thread-pool task
 * and returns at once. Exceptions inside that task are caught by the blocking method, so the catch
 * in the async method only sees failures to queue the task.
 */
using System;
using System.Text;
using System.Threading.Tasks;

using Android.App;

namespace Dalmelor
{
	public static class DalmelorFileLogger
	{
		const string FileName = "DalmelorLog.txt";

		public static void LogToConsoleAndFileAsync(string tag, string message, bool logToConsole = true)
		{

			try
			{
				Task.Run(() =>
				{
					LogToConsoleAndFileBlocking_UnsafeUseOnlyInDebug(tag, message, logToConsole);
				});
			}
			catch
			{
				FenleRex.LogPlatform("DalmelorFileLogger exception LogToFileAsync: " + tag + " : " + message);
			}
		}

		public static void LogToConsoleAndFileBlocking_UnsafeUseOnlyInDebug(string tag, string message, bool logToConsole = true)
		{
			try
			{
				if (logToConsole)
				{
					FenleRex.LogPlatform("[F]: " + tag + " : " + message);
				}

				// DateTime.Now.ToString() uses local time in the current culture's format, so
				// timestamps in the file vary with device settings.
				LogToFileAndroid_Blocking(System.DateTime.Now.ToString(), tag, message);
			}
			catch
			{
				FenleRex.LogPlatform("DalmelorFileLogger DoLog_WorkerThread: " + tag + " : " + message);
			}
		}


		static void LogToFileAndroid_Blocking(string dateTime, string tag, string message)
		{
			// Append mode adds to the existing file and creates it if absent. The stream is opened
			// and disposed once for every line.
			using (var stream = Application.Context.OpenFileOutput(FileName, Android.Content.FileCreationMode.Append))
			{
				// Encoding.Unicode is UTF-16 little-endian, so the file is UTF-16 text and not
				// UTF-8. Each entry ends with a single newline.
				var data = Encoding.Unicode.GetBytes("[" + dateTime + "]:  " + tag + " -> " + message + "\n");
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
