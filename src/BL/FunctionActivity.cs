using System;
using System.Diagnostics;

namespace BrileVo.Common.BL
{
    /// <summary>
    /// One run of an engine function: opened before the work, finalized with its outcome into the
    /// engine's event log, the activity id being the entry's event id.
    /// </summary>
    public class FunctionActivity
    {
        private BaseEngine engine;
        private int activityID;
        private DateTime started = DateTime.Now;

        public FunctionActivity(BaseEngine engine, int activityID)
        {
            this.engine = engine;
            this.activityID = activityID;
        }

        public void Finalize(bool success, string error)
        {
            if (!success)
                EventLog.WriteEntry(engine.sEventLog, error, EventLogEntryType.Error, activityID);
            else if (engine.bVerboseDebug)
                EventLog.WriteEntry(engine.sEventLog, "Elapsed: " + (DateTime.Now - started), EventLogEntryType.Information, activityID);
        }
    }
}
