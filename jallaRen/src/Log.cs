/*
 * This class is designed for easily logging to a file. The target log file is in a folder under SpecialFolder.ApplicationData.
 */
using SolidWorks.Interop.swconst;
using System;
using System.IO;
using System.Text;

namespace jallaRen
{
    /// <summary>
    /// Process-wide file logger. Each session writes to a new file named by its start time, such as
    /// jallaren_2018-02-12-15-30-20.log.
    /// </summary>
    public sealed class Log
    {
        #region Singleton

        public static Log I
        {
            get { return Nested.instance; }
        }

        class Nested
        {
            internal static readonly Log instance;

            static Nested()
            {
                instance = new Log();
            }
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// log file extension. You may freely change.
        /// </summary>
        private        const   string    FILE_EXT            = ".log";

        /// <summary>
        /// Date and time format. You may freely change. If you want to write log per second, use datetimeFormat yy-MM-dd-HH-mm-ss or similar.
        /// </summary>
        private        readonly string    datetimeFormat;

        /// <summary>
        /// Full file path.
        /// </summary>
        private        readonly string    logFilename;
        #endregion

        private Log()
        {
            datetimeFormat = "yyyy-MM-dd HH:mm:ss";
            string applicationName = "XTract3D";
            string logDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Melraria\\" + applicationName + "\\";

            var directoryInfo = new DirectoryInfo(logDir);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            // Second resolution: two sessions started within the same second share one file.
            logFilename = logDir + DateTime.Now.ToString("jallaren_yyyy-MM-dd-HH-mm-ss") + FILE_EXT;   // Start time (Like jallaren_2018-02-12-15-30-20.log)

            if (!File.Exists(logFilename))
            {
                // The first line is written without append, so it creates the file or overwrites
                // an existing one of the same name.
                WriteLine(DateTime.Now.ToString(datetimeFormat) + " " + logFilename + " is created.");
            }
        }

        /// <summary>
        /// Log level. If needed, other levels may be added.
        /// </summary>
        [Flags]
        enum LogLevel
        {
            TRACE,
            INFO,
            DEBUG,
            WARNING,
            ERROR,
            FATAL
        }

        
        public void Debug(string text)
        {
            WriteFormattedLog(LogLevel.DEBUG, text);
        }

        public void Error(string text)
        {
            WriteFormattedLog(LogLevel.ERROR, text);
        }

        public void Fatal(string text)
        {
            WriteFormattedLog(LogLevel.FATAL, text);
        }

        public void Info(string text)
        {
            WriteFormattedLog(LogLevel.INFO, text);
        }

        public void Trace(string text)
        {
            WriteFormattedLog(LogLevel.TRACE, text);
        }

        public void Warning(string text)
        {
            WriteFormattedLog(LogLevel.WARNING, text);
        }

        public void Write(string text)
        {
            Debug(text);
        }


        private readonly object      fileLock = new object();

        /// <summary>
        /// Writes a line.
        /// </summary>
        /// <param name="text">contents</param>
        /// <param name="append">Append to the file if true, otherwise overwrite it.</param>
        private void WriteLine(string text, bool append = false)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
                // The lock keeps concurrent writers from opening the file at the same time. Every
                // write opens and closes the file, so lines already written stay in it if the
                // process ends.
                lock (fileLock)
                {
                    using (StreamWriter output = new StreamWriter(logFilename, append, Encoding.UTF8))
                    {
                        output.WriteLine(text);
                    }
                }
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        /// Logs with the format of "Date Time [Log Level] text"
        /// </summary>
        /// <param name="level">Log level. If needed, other levels may be added.</param>
        /// <param name="text">contents</param>
        private void WriteFormattedLog(LogLevel level, string text)
        {
            string prefix;
            switch (level)
            {
                case LogLevel.TRACE:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [TRACE]   ";
                    break;
                case LogLevel.INFO:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [INFO]    ";
                    break;
                case LogLevel.DEBUG:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [DEBUG]   ";
                    break;
                case LogLevel.WARNING:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [WARNING] ";
                    break;
                case LogLevel.ERROR:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [ERROR]   ";
                    break;
                case LogLevel.FATAL:
                    prefix = DateTime.Now.ToString(datetimeFormat) + " [FATAL]   ";
                    break;
                default:
                    prefix = "";
                    break;
            }
            WriteLine(prefix + text, true);
        }
    }

}
