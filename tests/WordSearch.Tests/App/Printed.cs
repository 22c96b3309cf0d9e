using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace WordSearch.Tests.App
{
    // What the app and the stand-ins print (one tagged line each), kept from the start of the test
    // run, so a test reads what a step printed or what the game printed before it.
    internal static class Printed
    {
        private static readonly StringWriter output = new StringWriter();

        // Writes lock the synchronized writer itself, so reads take the same lock.
        private static readonly TextWriter writer = TextWriter.Synchronized(output);

        [ModuleInitializer]
        internal static void Keep()
        {
            Console.SetOut(writer);
        }

        public static string All
        {
            get
            {
                lock (writer)
                {
                    return output.ToString();
                }
            }
        }

        public static string During(Action action)
        {
            int start = All.Length;
            action();
            return All.Substring(start);
        }
    }
}
