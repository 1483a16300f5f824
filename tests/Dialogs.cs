using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The library keeps static settings and shows modal dialogs: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFConvert.Tests
{
    /// <summary>
    /// Runs code that may show message boxes, closing each one and keeping its caption and text.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Shown(Action action)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        // Mono's message box draws its text itself and keeps it in this field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(form.Text + ": " + text.GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
