/*
 * Stands in for the java.* classes of Mono.Android that the app calls: java.io.File paths and a
 * FileOutputStream over the real file system, Thread.sleep, System.exit, the default locale, and
 * the java.security namespaces the app imports without using.
 */
using System.Globalization;
using System.IO;

namespace Java.IO
{
    public partial class File
    {
        readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Joins as java.io.File does: one separator between parent and child.
        /// </summary>
        public File(string parent, string child)
        {
            path = parent.TrimEnd('/') + "/" + child.TrimStart('/');
        }

        public File(File parent, string child)
            : this(parent.Path, child)
        {
        }

        public string Path
        {
            get { return path; }
        }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(path); }
        }

        public bool Exists()
        {
            return global::System.IO.File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// Deletes a file or an empty folder; false when nothing was deleted.
        /// </summary>
        public bool Delete()
        {
            try
            {
                if (global::System.IO.File.Exists(path))
                {
                    global::System.IO.File.Delete(path);
                    return true;
                }
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, false);
                    return true;
                }
            }
            catch (IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            return false;
        }
    }

    public partial class FileOutputStream : Java.Lang.Object
    {
        FileStream stream;

        /// <summary>
        /// Creates the file or truncates it.
        /// </summary>
        public FileOutputStream(File file)
        {
            stream = new FileStream(file.Path, FileMode.Create, FileAccess.Write);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public void Flush()
        {
            stream.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }
            base.Dispose(disposing);
        }
    }
}

namespace Java.Lang
{
    public partial class Exception
    {
        public Exception(string message)
            : base(message)
        {
        }
    }

    public partial class Thread : Object
    {
        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep(System.TimeSpan.FromMilliseconds(millis));
        }
    }

    public static partial class JavaSystem
    {
        public static void Exit(int status)
        {
            System.Environment.Exit(status);
        }
    }
}

namespace Java.Util
{
    public partial class Locale : Java.Lang.Object
    {
        Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>
        /// The process culture as a Java locale; a process without one (the invariant culture)
        /// counts as en-US, the locale a phone ships with.
        /// </summary>
        public static Locale Default
        {
            get { return FromCulture(CultureInfo.CurrentCulture); }
        }

        public string Language { get; }

        public string Country { get; }

        internal static Locale FromCulture(CultureInfo culture)
        {
            if (string.IsNullOrEmpty(culture.Name))
                culture = CultureInfo.GetCultureInfo("en-US");
            string country = "";
            if (!culture.IsNeutralCulture)
            {
                try
                {
                    country = new RegionInfo(culture.Name).TwoLetterISORegionName;
                }
                catch (System.ArgumentException)
                {
                }
            }
            return new Locale(culture.TwoLetterISOLanguageName, country);
        }
    }

    public partial class LocaleList : Java.Lang.Object
    {
        readonly Locale[] locales;

        internal LocaleList(params Locale[] locales)
        {
            this.locales = locales;
        }

        public Locale Get(int index)
        {
            return index >= 0 && index < locales.Length ? locales[index] : null;
        }
    }
}

namespace Java.Security
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Java.Security.Spec
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
