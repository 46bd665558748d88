// Stand-in for the host library's event hub (CommuIO.dll): the host and the parts talk through
// these static events.
using System;

namespace CommuIO
{
    public static class EventCenter
    {
        public delegate void ConfigEventHandler(int grade, string title, string message);
        public delegate void ExceptionHandler(string source, string msg);
        public delegate void AutoConfigEventHandler(short slot, AutoConfigStruct configStruct);
        public delegate void ProtocolChangedHandler(int protocol);
        public delegate void SearchingProgressHandler(CIO io);
        public delegate void IOFoundEventHandler(CIO io);
        public delegate void ActivatedEventHandler(string id, IntPtr handle);

        public static event ConfigEventHandler doConfigEvent;
        public static event ExceptionHandler ExceptionEvent;
        public static event AutoConfigEventHandler AutoConfigEvent;
        public static event ProtocolChangedHandler ProtocolChangedEvent;
        public static event SearchingProgressHandler SearchingEvent;
        public static event IOFoundEventHandler FindIOEvent;
        public static event ActivatedEventHandler ActivatedFormEvent;

        /// <summary>Reports an exception of a part to whoever listens (the host's log).</summary>
        public static void Raise(string source, string msg)
        {
            ExceptionEvent?.Invoke(source, msg);
        }

        /// <summary>grade: 0 trace, 1 message, 2 fatal, 3 config error, 4 status bar, 5 INIT hint, 6 ZT note.</summary>
        public static void ConfigEvent(int grade, string title, string message)
        {
            doConfigEvent?.Invoke(grade, title, message);
        }

        /// <summary>Reports a command sent: titled by its name, the command and its reply.</summary>
        public static void ConfigEvent(int grade, CmdDebug dbg)
        {
            ConfigEvent(grade, dbg.cmdName, dbg.cmd + " : " + dbg.rec);
        }

        /// <summary>Tells the host which module's dialog came to the front.</summary>
        public static void ActivatedEvent(string id, IntPtr handle)
        {
            ActivatedFormEvent?.Invoke(id, handle);
        }

        public static void AutoConfig(short slot, AutoConfigStruct configStruct)
        {
            AutoConfigEvent?.Invoke(slot, configStruct);
        }

        public static void ProtocolChanged(int protocol)
        {
            ProtocolChangedEvent?.Invoke(protocol);
        }

        public static void Searching(CIO io)
        {
            SearchingEvent?.Invoke(io);
        }

        public static void FindIO(CIO io)
        {
            FindIOEvent?.Invoke(io);
        }
    }
}
