using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANNOTRA.Tests
{
    /// <summary>
    /// Builds the CIO of a simulated module as the host stand-in does, on a fresh bus, and reaches
    /// into the parts' forms and controls as a user would.
    /// </summary>
    public static class Sim
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static CIO IO(string id)
        {
            SimBus.Reset();
            CIO io = new CIO();
            Document.LoadModuleINI(id, ref io);
            SimBus.Place(io, SimBus.FindByID(id));
            return io;
        }

        /// <summary>A private field (a control) of a part's form or control.</summary>
        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        /// <summary>Calls a private method (a handler) of a part's form or control.</summary>
        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, Private).Invoke(o, args);
        }

        /// <summary>Clicks a control through its own OnClick: PerformClick does nothing under Mono on a form never shown.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", Private).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Does act and closes each message box it shows (Mono's); their texts.</summary>
        public static List<string> AnswerMessageBoxes(Action act)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            act();
            timer.Dispose();
            return shown;
        }

        /// <summary>
        /// Answers the next file dialog (Mono's) as a user would: types the file name and clicks
        /// the button; suggested gets the name the dialog offered. Dispose it when done.
        /// </summary>
        public static Timer AnswerFileDialog(string file, string button, Action<string> suggested = null)
        {
            Timer user = new Timer();
            user.Interval = 200;
            user.Tick += delegate
            {
                // Until the dialog is shown a click does nothing, so each tick tries again.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Controls.OfType<Button>().Any(b => b.Text == button)).ToList())
                {
                    ComboBox name = f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    suggested?.Invoke(name.Text);
                    suggested = null;
                    name.Text = file;
                    f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                }
            };
            user.Start();
            return user;
        }
    }
}
