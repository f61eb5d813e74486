/*
 * Helpers that drive WinForms controls from tests: they find controls by name, call members and
 * read fields through reflection, and spin the message loop until a condition holds or time runs
 * out.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    // Drives controls as a user would: finds them by name and raises their own protected On... handlers.
    static class Ui
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches nested controls too; Single throws unless exactly one control has the name.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Raise(object target, string method, params object[] args)
        {
            // The overload is chosen from the runtime types of args, so a null argument throws
            // before any call is made.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        public static void Click(Control c)
        {
            Raise(c, "OnClick", EventArgs.Empty);
        }

        public static void MouseClick(Control c)
        {
            Raise(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            // Pumps messages every 20 ms so timers and posted work can run on this thread; done()
            // is checked once more after the deadline.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }
    }
}
