/*
 * Writes timestamped error entries to a text log file in a per-user application data folder. The
 * static constructor sets the file name from the string table and works out the folder from the
 * entry assembly's company and product attributes, and the setters can change either later.
 * Creating an instance with an exception or a message formats one entry and appends it at once;
 * the instance keeps no state of its own. ResetLog empties the file, and both writers create the
 * folder first if it is missing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace App.Logging
{
    internal class ErrorLogger
    {
        /// <summary>
        /// The entry joins the current local time, the exception's runtime type name and its full
        /// ToString text, which includes the message and stack trace, with string-table separators
        /// between them.
        /// </summary>
        public ErrorLogger(Exception exc)
        {
            string message = StringTable.StringTable.aml(16370) + DateTime.Now.ToString() + StringTable.StringTable.aml(16376) + exc.GetType().ToString() + StringTable.StringTable.aml(16384) + exc.ToString();
            ErrorLogger.WriteToLog(message);
        }

        /// <summary>
        /// Same layout as the exception form, with the plain message in place of the type and
        /// exception text.
        /// </summary>
        public ErrorLogger(string message)
        {
            string entry = StringTable.StringTable.aml(16394) + DateTime.Now.ToString() + StringTable.StringTable.aml(16400) + message;
            ErrorLogger.WriteToLog(entry);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLogFileName()
        {
            return ErrorLogger.LogFileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLogFileName(string fileName)
        {
            ErrorLogger.LogFileName = fileName;
        }

        /// <summary>
        /// Opening the writer with append set to false cuts an existing file to zero length or
        /// creates an empty one, and closing it at once leaves the file empty.
        /// </summary>
        public static void ResetLog()
        {
            if (!Directory.Exists(ErrorLogger.LogDirectory))
            {
                Directory.CreateDirectory(ErrorLogger.LogDirectory);
            }
            StreamWriter streamWriter = new StreamWriter(ErrorLogger.BuildLogPath(), false);
            streamWriter.Close();
        }

        /// <summary>
        /// The file is appended to if it exists and created otherwise. The finally block closes the
        /// writer even when WriteLine throws, so no handle stays open between entries. Errors from
        /// creating the folder or opening the file reach the caller, which is the constructor.
        /// </summary>
        private static void WriteToLog(string line)
        {
            if (!Directory.Exists(ErrorLogger.LogDirectory))
            {
                Directory.CreateDirectory(ErrorLogger.LogDirectory);
            }
            string path = Path.Combine(ErrorLogger.LogDirectory, ErrorLogger.LogFileName);
            StreamWriter streamWriter = null;
            try
            {
                if (File.Exists(path))
                {
                    streamWriter = File.AppendText(path);
                }
                else
                {
                    streamWriter = File.CreateText(path);
                }
                streamWriter.WriteLine(line);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }

        public static string ResolveLogDirectory()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly can return null when the process did not start from a managed
            // executable. In that case the main module's file is loaded instead, and if that fails
            // the bare ApplicationData folder is used.
            if (entryAssembly == null)
            {
                Process currentProcess = Process.GetCurrentProcess();
                try
                {
                    entryAssembly = Assembly.LoadFrom(currentProcess.MainModule.FileName);
                }
                catch
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                }
            }
            // Only the first attribute of each kind is read. The result is ApplicationData, a
            // separator, the company, a separator and the product.
            object[] companyAttributes = entryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            string company = ((AssemblyCompanyAttribute)companyAttributes[0]).Company;
            object[] productAttributes = entryAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            string product = ((AssemblyProductAttribute)productAttributes[0]).Product;
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return folderPath + StringTable.StringTable.aml(16352) + company + StringTable.StringTable.aml(16358) + product;
        }

        public static string GetLogDirectory()
        {
            return ErrorLogger.LogDirectory;
        }

        public static void SetLogDirectory(string directory)
        {
            ErrorLogger.LogDirectory = directory;
        }

        public static string BuildLogPath()
        {
            return ErrorLogger.GetLogDirectory() + StringTable.StringTable.aml(16364) + ErrorLogger.GetLogFileName();
        }

        /// <summary>
        /// Runs once, before any static member is used, so both fields have values before the first
        /// entry is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ErrorLogger()
        {
            ErrorLogger.LogFileName = StringTable.StringTable.aml(16410);
            ErrorLogger.LogDirectory = ErrorLogger.ResolveLogDirectory();
        }

        protected static string LogFileName;

        internal static string LogDirectory;
    }
}
