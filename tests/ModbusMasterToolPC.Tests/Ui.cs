/*
 * Runs window tests on the test thread with a real message loop. Connected starts a Slave on a
 * free loopback port, points the main window at it and clicks Connect; Dispose closes both.
 * Dialogs answers modal dialogs from a WinForms timer, whose Tick runs whenever messages are
 * pumped, inside a dialog's own modal loop or Pump's DoEvents, so a dialog that would block action
 * can be filled in and closed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataList;
using ModbusMasterToolPC;
using ModbusSlave;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModbusMasterToolPC.Tests
{
    /// <summary>
    /// The device stand-in on a free loopback port and the main window connected to it.
    /// </summary>
    public sealed class Connected : IDisposable
    {
        public readonly Slave Slave = new Slave(0);
        public readonly frmMain Main = new frmMain();

        public Connected()
        {
            // The windows format and parse values in this thread's culture, fixed so dots are
            // decimal points.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Main.numPort.Value = Slave.Port;
            Main.Show();
            Main.btnConnect.PerformClick();
        }

        public frmList NewList(FunctionCode fc, DisplayFormat format)
        {
            Main.cboFunctionCode.SelectedItem = fc;
            Main.cboDisplayFormat.SelectedIndex = (int)format;
            Main.btnNewList.PerformClick();
            // The new list window becomes the active MDI child, which is how it is found.
            return (frmList)Main.ActiveMdiChild;
        }

        public void Dispose()
        {
            Main.Dispose();
            Slave.Stop();
        }

        /// <summary>
        /// Lets the polling timer run; a dialog that opens meanwhile is closed and fails the test.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Pump's one answer closes any dialog, and because that dialog is counted the empty
            // check fails.
            Assert.Empty(Dialogs(() =>
            {
                while (watch.ElapsedMilliseconds < milliseconds)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }, f => f.Close()));
        }

        /// <summary>
        /// Runs action and answers the modal dialogs it opens, in order; returns their titles.
        /// </summary>
        public static List<string> Dialogs(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // A form already answered is skipped, so each dialog gets exactly one answer
                    // even if it is still open at the next tick.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !answered.Contains(f));
                    // Once every answer is used, further dialogs are neither answered nor counted.
                    if (dialog != null && seen.Count < answers.Length)
                    {
                        answered.Add(dialog);
                        seen.Add(dialog.Text);
                        // seen.Count - 1 is the index of the dialog just added, so dialogs get the
                        // answers in order.
                        answers[seen.Count - 1](dialog);
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        public static void Ok(Form dialog)
        {
            dialog.AcceptButton.PerformClick();
        }
    }
}
