/*
 * Reports exceptions. When server reporting is enabled, it builds a text report with the device,
 * user and session identifiers, the exception text and stack traces with IL offsets, and logs it
 * through DalmelorDraronorEventLogger. At most five reports are logged for the life of the static
 * class. When rethrowing is configured, the exception is then rethrown to the caller.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.ExceptionServices;

using Android.Content;
using Android.Provider;
using Android.App;
using Java.Security;

namespace Dalmelor
{
	static class ExceptionReporter
	{
		/// <summary>
		/// Once this counter reaches MaxNumExceptionsToReport (5), PerformLogging drops further
		/// reports. The report text is still built before that check.
		/// </summary>
		static int NumExceptionsReportedToServer = 0;
		const int MaxNumExceptionsToReport = 5;

		public static void ReportDalmelorExceptionAndInternalException(
			string messagePrefix, 
			Exception e)
		{
			// Reporting and rethrowing are independent settings. With both on, the report is
			// logged before the rethrow.
			if (FenleRex.ErrorReportingState.IsReportingToServerEnabled)
			{
				string report = GenerateDalmelorExceptionReport(e);
				PerformLogging("ReportDalmelorExceptionAndInternalException", messagePrefix + " : " + report);
			}
			if (FenleRex.ErrorReportingState.RethrowExceptionToOS)
			{
				// Rethrowing through ExceptionDispatchInfo keeps the exception's original stack
				// trace. The trace in the report was captured before this point.
				ExceptionDispatchInfo.Capture(e).Throw();
			}
		}

		private static void PerformLogging(string tag, string msg)
		{
			if (NumExceptionsReportedToServer < MaxNumExceptionsToReport)
			{
				++NumExceptionsReportedToServer;
			}
			else
			{
				return;
			}

			Draronor.DalmelorDraronorEventLogger.LogBlocking(tag, msg);
		}

		private static string GenerateDalmelorExceptionReport(Exception e)
		{
			if (e == null)
			{
				return "";
			}
			// The order is identifiers, e.ToString(), the message, the detailed trace, then a
			// ###### marker. An inner exception adds only its message and trace, and deeper inner
			// exceptions are not included.
			string s = GenerateUserID() + e.ToString() + ": " + e.Message + ": " + CreateDalmelorStackTrace(e) + "######</br>";
			if (e.InnerException != null)
			{
				s += e.InnerException.Message;
				s += CreateDalmelorStackTrace(e.InnerException);
			}
			return s;
		}

		private static string GenerateUserID()
		{
			// Each identifier is fetched in its own try, so a failure puts error text in that slot
			// and the other identifiers still appear.
			string hardwareId = "";
			try
			{
				hardwareId = Android.Provider.Settings.Secure.GetString(Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			}
			catch (Exception e)
			{
				hardwareId = "Error getting Hardware id: " + e.ToString() + ". ";
			}

			string dalmelorUserId = "";
			try
			{
				dalmelorUserId = " UserID: " + FenleRex.GetUserID_ValidOnlyAfterSessionStart();
			}
			catch (Exception e)
			{
				dalmelorUserId = "Error getting user id: " + e.ToString() + ". ";
			}

			string dalmelorSessionId = "";
			try
			{
				dalmelorSessionId = " DalmelorSessionId: " + FenleRex.GetSessionId().ToString();
			}
			catch (Exception e)
			{
				dalmelorSessionId = "Error getting DalmelorSessionId: " + e.ToString() + ". ";
			}

			return (hardwareId + ". " + dalmelorUserId + ". " + dalmelorSessionId + ". ");
		}

		/// <summary>
		/// Creates  a detailed stack trace of the given exception with IL offsets.
		/// </summary>
		private static string CreateDalmelorStackTrace(Exception triggeredException)
		{
			try
			{
				// An exception that was never thrown has a null StackTrace and gets a fixed marker
				// string instead.
				if (triggeredException.StackTrace == null)
				{
					return "LORVIVIO: ExceptionCatcher::CreateDalmelorStackTrace: null stack trace";
				}

				StackTrace st = new StackTrace(triggeredException, true);
				if (st == null)
				{
					return "LORVIVIO: ExceptionCatcher::CreateDalmelorStackTrace: null stack trace";
				}

				StackFrame[] stackFrames = st.GetFrames();

				StringBuilder ilOffsetTrace = new StringBuilder(300);

				foreach (StackFrame sf in stackFrames)
				{
					// Frames are appended as Name(offset) with no separator. For example, Foo at
					// 12 and Bar at 40 give "Foo(12)Bar(40)", which follows the framework trace
					// and a CRLF.
					ilOffsetTrace.Append(sf.GetMethod().Name + "(" + sf.GetILOffset() + ")");
				}
				return st.ToString() + "\r\n" + "IL Offsets: " + ilOffsetTrace.ToString();
			}
			catch (Exception e)
			{
				// A formatting failure returns text describing it rather than throwing from inside
				// the reporter.
				return "LORVIVIO: ExceptionCatcher::CreateDalmelorStackTrace threw exception: " + e.ToString();
			}
		}
	}
}
