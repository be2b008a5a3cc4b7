/*
 * Times one UI event and writes start and end entries to DiagnosticLogger. The constructors build
 * a name from the control, its screen, the event and a label, and Start logs "EventStart" and
 * records the first tick. Partial can append more tick/label pairs. Dispose calls End, which logs
 * the milliseconds between the first and last ticks, so a using block around the event gives one
 * start/end pair. When logging is disabled at construction, none of the methods record or log
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BXMobileClientFramework.Utilities
{
    public class BenchmarkTimer : IDisposable
    {
        private List<int> myTicks;
        private List<string> myLabels;
        string myName;
        string myValue;
        bool myDiagLogEnabled;

        public BenchmarkTimer(string controlName, string screenName, string eventName, string label, string value)
        {
            Start(controlName, screenName, eventName, label, value);
        }

        /// <summary>
        /// Walks up the parent chain and keeps each ancestor's name until one contains "screen"
        /// (case-insensitive). If none does, the topmost ancestor's name is used, and "?" only when
        /// the control has no parent. Example: a button in panel "pnlMain" on form "OrderScreen"
        /// gives "OrderScreen".
        /// </summary>
        public BenchmarkTimer(Control c, string eventName, string label, string value)
        {
            Control parent = c.Parent;
            string screenName = "?";
            while (parent != null)
            {
                screenName = parent.Name;
                if (screenName.ToLower().Contains("screen")) break;
                parent = parent.Parent;
            }

            Start(c.Name, screenName, eventName, label, value);
        }

        private void Start(string controlName, string screenName, string eventName, string label, string value)
        {
            myTicks = new List<int>();
            myLabels = new List<string>();
            // The flag is read once here, so End and Partial follow the same choice as Start even
            // if logging is toggled in between.
            myDiagLogEnabled = DiagnosticLogger.Enabled;
            if (!myDiagLogEnabled) return;

            // Produces "screen:control event (label)", e.g. "OrderScreen:btnSave Click (save)".
            string name = string.Format("{1}:{0} {3} ({2})", controlName, screenName, label, eventName);
            myValue = value;
            myName = name;
            DiagnosticLogger.Me.Log(string.Format("EventStart {0} {1}", myName, myValue != null ? myValue : ""));
            myTicks.Add(Environment.TickCount);
        }

        private void End()
        {
            if (!myDiagLogEnabled) return;
            myTicks.Add(Environment.TickCount);
            // Index 0 is the Start tick and the last entry is the one just added, so any Partial
            // ticks in between do not change the total.
            int ticksDiff = myTicks[myTicks.Count - 1] - myTicks[0];
            DiagnosticLogger.Me.Log(string.Format("EventEnd {0} - {1} ms", myName, ticksDiff));
        }

        public void Partial(string label)
        {
            if (!myDiagLogEnabled) return;
            myTicks.Add(Environment.TickCount);
            myLabels.Add(label);
        }

        public void Dispose()
        {
            End();
        }
    }

}
