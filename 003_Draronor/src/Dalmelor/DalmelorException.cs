/*
 * Defines the library's exception family: a base DalmelorException and subclasses that only
 * forward the message, giving each misuse case its own type. Constructing any of them passes the
 * message through PrintException, which calls Debugger.Break. It then hands the message and the
 * new instance to ExceptionReporter. So merely creating one, even before it is thrown, signals a
 * breakpoint and files a report.
 */
using System;
using System.Diagnostics;

namespace Dalmelor
{
    public class DalmelorException : Exception
    {
        /// <summary>
        /// PrintException runs while the base-constructor argument is evaluated. The break
        /// therefore happens before Exception's constructor and before the reporting line below.
        /// </summary>
        public DalmelorException(string message) : base(PrintException(message))
        {
            // The report receives the instance while it is still being constructed. Any subclass
            // constructor body has not run yet.
            ExceptionReporter.ReportDalmelorExceptionAndInternalException("LORVIVIO DalmelorException class: " + message, this);
        }

        static string PrintException(string message)
        {
            Debugger.Break();
            return message;
        }
    }

    /// <summary>
    /// Subclasses add no members, so a catch of DalmelorException covers every one of them.
    /// </summary>
    public class Dalmelor_Initialize_MustBeCalledBefore_SetupDalmelorParamsForGame_Exception : DalmelorException
    {
        public Dalmelor_Initialize_MustBeCalledBefore_SetupDalmelorParamsForGame_Exception(string message) : base(message) { }

    }

    public class DalmelorCannotUseTestServerWhenDebuggerIsNotAttachedOrInRelaseMode : DalmelorException
    {
        public DalmelorCannotUseTestServerWhenDebuggerIsNotAttachedOrInRelaseMode(string message) : base(message) { }
    }

    public class DalmelorWrongPlatformException : DalmelorException
    {
        public DalmelorWrongPlatformException(string message) : base(message) { }

    }
    public class DalmelorDebugFlagsEnabledInReleaseBuildException : DalmelorException
    {
        public DalmelorDebugFlagsEnabledInReleaseBuildException(string message) : base(message) { }
    }

    public class DalmelorCannotInitializeMoreThanOnceException : DalmelorException
    {
        public DalmelorCannotInitializeMoreThanOnceException(string message) : base(message) { }

    }

    public class DalmelorNotInitializedException : DalmelorException
    {
        public DalmelorNotInitializedException(string message) : base(message) { }
    }

    public class DalmelorSetupNotCalledException : DalmelorException
    {
        public DalmelorSetupNotCalledException(string message) : base(message) { }
    }

    public class DalmelorActivationNotCalledExceptionException : DalmelorException
    {
        public DalmelorActivationNotCalledExceptionException(string message) : base(message) { }
    }

}
