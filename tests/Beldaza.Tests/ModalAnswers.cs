using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Beldaza.Tests
{
    /// <summary>
    /// Answers the modal windows of the code under test from a timer of the test's thread, which
    /// ticks in their modal loops. A message box (Mono's MessageBoxForm) has its text noted and is
    /// closed with the next queued answer, else with the default one; every other open window is
    /// handed to the test's own handler.
    /// </summary>
    internal sealed class ModalAnswers : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<DialogResult> Queued = new Queue<DialogResult>();
        private readonly Timer m_timer = new Timer { Interval = 20 };

        public ModalAnswers(DialogResult defaultAnswer, Action<Form> otherWindow = null)
        {
            m_timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name != "MessageBoxForm")
                    {
                        if (otherWindow != null) otherWindow(form);
                    }
                    else if (form.DialogResult == DialogResult.None)
                    {
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.DialogResult = Queued.Count > 0 ? Queued.Dequeue() : defaultAnswer;
                        return;
                    }
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
