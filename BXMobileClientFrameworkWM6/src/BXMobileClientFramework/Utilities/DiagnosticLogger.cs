using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace BXMobileClientFramework.Utilities
{
    /// <summary>
    /// The DiagnosticLogger simply keeps a list of messages with a timestamp in 
    /// memory.  This is not intended for long sessions unless the list of 
    /// messages is periodically flushed to disk. The class reports that a 
    /// flush is needed when a threshold number of characters is reached.
    /// 
    /// The class maintains a maximum capacity and will not track messages past 
    /// that size.
    /// </summary>
    public class DiagnosticLogger
    {
        #region Public member variables

        /// <summary>
        /// Defaults to off. Log does not check it, so callers must.
        /// </summary>
        public static bool Enabled = false;

        #endregion

        #region Private member variables

        /// <summary>
        /// Once more than this many characters are logged, new messages are dropped until Clear is
        /// called.
        /// </summary>
        private const int CAPACITY_MAX_CHARACTERS = 200000;
        /// <summary>
        /// NeedsFlush becomes true once the count passes this, well before the capacity is reached.
        /// </summary>
        private const int FLUSH_THRESHOLD = 10000;

        private int CurrentCharCount;
        private static DiagnosticLogger theDiagnosticLogger;

        #endregion

        #region Accessors

        private List<string> LogMessages { get; set; }

        /// <summary>
        /// Lazily created shared instance. Creation is not locked, so first use from two threads
        /// could create two.
        /// </summary>
        public static DiagnosticLogger Me
        {
            get
            {
                if (theDiagnosticLogger == null)
                    theDiagnosticLogger = new DiagnosticLogger();
                return theDiagnosticLogger;
            }
        }

        #endregion

        #region Constructors

        public DiagnosticLogger()
        {
            Clear();
        }

        #endregion

        #region Public methods

        public bool NeedsFlush()
        {
            return (CurrentCharCount > FLUSH_THRESHOLD);
        }

        public string GetLog()
        {
            // Always ends with a newline, even when the log is empty.
            return string.Join(Environment.NewLine, LogMessages.ToArray()) + Environment.NewLine;
        }

        public void Clear()
        {
            LogMessages = new List<string>();
            CurrentCharCount = 0;
        }

        /// <summary>
        /// Logs a wrapped message
        /// </summary>
        public void Log(string message)
        {
            // The check runs before the add, so the last message accepted can push the count past
            // the capacity.
            if (CurrentCharCount > CAPACITY_MAX_CHARACTERS)
                return; // Don't log anything until the data is flushed

            // The timestamp is ISO sortable, for example 2000-01-31T13:45:00.
            LogMessages.Add(DateTime.Now.ToString("s") + " " + message);

            Debug.WriteLine(message);
            // Only the message text is counted, not the timestamp, so the real size is larger than
            // the count.
            CurrentCharCount += message.Length;
        }

        #endregion
    }
}
