/*
 * Records log entries in memory, in a Serilog text file and as notifications. Each call builds an
 * entry stamped with the local time, then adds it and writes it to the file under one lock.
 * EntryLogged and a LogEvent are raised after the lock is released. The file is opened on first
 * use and closed by FlushLogFile, after which the next entry opens a new file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Utilities;
using Serilog;

namespace Norvetor.ModelCreator.Core.Logging
{
    public enum LogCategory
    {
        Application,
        General,
        Equipment,
        ModelRun,
        IO,
        Error,
        Serilog
    }

    public enum LogSeverity
    {
        Info,
        Notice,
        Error
    }

    public sealed record LogEntry(DateTime Time, LogSeverity Severity, LogCategory Category, string Message)
    {
        /// <summary>
        /// Shows only the time and message, for example 14:03:07 Point 3 solved; severity and
        /// category are left out.
        /// </summary>
        public override string ToString() => $"{Time:HH:mm:ss} {Message}";
    }

    public interface ILogger
    {
        event Action<LogEntry> EntryLogged;

        IReadOnlyList<LogEntry> LogEntries { get; }

        void LogInfo(string message, LogCategory category);

        void LogNotice(string message, LogCategory category);

        void LogError(string message, LogCategory category);

        void LogException(Exception exception, LogCategory category);

        string GetLogEntriesAsString();

        void FlushLogFile();
    }

    /// <summary>
    ///     Keeps the log entries, writes them to the log file and tells the log window.
    /// </summary>
    public sealed class Logger : ILogger
    {
        private readonly IApplicationConfiguration configuration;
        private readonly List<LogEntry> entries = new();
        private readonly IEventRegistry eventRegistry;
        private Serilog.Core.Logger logFile;

        public Logger(IEventRegistry eventRegistry, IApplicationConfiguration configuration)
        {
            this.eventRegistry = eventRegistry;
            this.configuration = configuration;
        }

        public event Action<LogEntry> EntryLogged;

        public IReadOnlyList<LogEntry> LogEntries
        {
            get
            {
                lock (entries)
                {
                    // Returns a copy, so callers can enumerate it while other threads keep
                    // logging.
                    return entries.ToArray();
                }
            }
        }

        public void LogInfo(string message, LogCategory category) => Log(LogSeverity.Info, message, category);

        public void LogNotice(string message, LogCategory category) => Log(LogSeverity.Notice, message, category);

        public void LogError(string message, LogCategory category) => Log(LogSeverity.Error, message, category);

        /// <summary>
        /// A null exception logs a null message.
        /// </summary>
        public void LogException(Exception exception, LogCategory category) => Log(LogSeverity.Error, exception?.ToString(), category);

        /// <summary>
        /// Adds the severity to each line, for example 14:03:07 Point 3 solved [Info].
        /// </summary>
        public string GetLogEntriesAsString() => string.Join(Environment.NewLine, LogEntries.Select(e => $"{e} [{e.Severity}]"));

        public void FlushLogFile()
        {
            lock (entries)
            {
                // Disposing the Serilog logger flushes and closes the file. The next Log call
                // reopens under a new timestamped name.
                logFile?.Dispose();
                logFile = null;
            }
        }

        private void Log(LogSeverity severity, string message, LogCategory category)
        {
            var entry = new LogEntry(DateTime.Now, severity, category, message);
            lock (entries)
            {
                entries.Add(entry);
                // Every severity goes out at Serilog's Information level, with severity and
                // category as text. The :l format writes the strings without quotes.
                GetLogFile()?.Information("{Severity:l} {Category:l} {Message:l}", severity.ToString(), category.ToString(), message);
            }

            EntryLogged?.Invoke(entry);
            eventRegistry.CreateEvent(new LogEvent(message));
        }

        private Serilog.Core.Logger GetLogFile()
        {
            if (logFile == null)
            {
                var folder = configuration.GetLogFolderPath();
                Directory.CreateDirectory(folder);
                logFile = new LoggerConfiguration()
                    .WriteTo.File(Path.Combine(folder, $"ModelCreator_{DateTime.Now:yyyyMMdd_HHmmss}.log"))
                    .CreateLogger();
            }

            return logFile;
        }
    }
}
