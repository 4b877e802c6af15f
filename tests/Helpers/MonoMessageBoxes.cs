// Test helper, linked into the test projects that click a tray's or helper's handlers (see their .csproj).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TestHelpers
{
    internal static class MonoMessageBoxes
    {
        /// <summary>Runs the action and closes each message box it shows, returning their texts (Mono keeps the text in msgbox_text).
        /// Another modal window goes to <paramref name="answer"/> when one is given.</summary>
        public static List<string> ShownBy(Action action, Action<Form> answer = null)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box);
                        if (text == null && answer != null)
                        {
                            answer(box);
                            continue;
                        }
                        shown.Add(text ?? box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
