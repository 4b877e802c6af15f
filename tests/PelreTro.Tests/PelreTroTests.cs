/*
 * Drives the HorizonCalibration form without a user and checks the display strings of DeviceMount
 * and ViewType. Raise calls Control's protected event methods by reflection. Pump runs the message
 * loop for a set time so that timer-driven repeats fire on the test thread. Together they check
 * that a held arrow button repeats until release, that Return saves while other keys are
 * forwarded, and that known and unknown enum values get labels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using PelreTro.Client.Data;
using PelreTro.Client.Forms;
using VideoOS.Platform;
using Xunit;

namespace PelreTro.Tests
{
    /// <summary>
    /// The horizon calibration dialog needs an X display (Xvfb). ExportCheckBoxWatcher needs UI Automation,
    /// which Mono lacks, so its job is followed through the code.
    /// </summary>
    public class PelreTroTests
    {
        /// <summary>
        /// The MethodInfo is looked up on Control, but invoking it on the control runs the override
        /// declared by the control's own class.
        /// </summary>
        private static void Raise(Control control, string handler, EventArgs args) =>
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });

        /// <summary>
        /// Calls DoEvents every 10 ms until the time is up, so window timer ticks queued on this
        /// thread are handled; the sleep stops the loop from spinning.
        /// </summary>
        private static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        [Fact]
        public void HeldArrowButtonRepeatsItsStepUntilReleased()
        {
            ClientControl.Instance.Theme.ThemeType = VideoOS.Platform.Client.ThemeType.Light;
            using (var form = new HorizonCalibration())
            {
                var steps = new List<Tuple<int, int>>();
                form.CalibrationEvent += (s, e) => steps.Add(Tuple.Create(e.Roll, e.Pitch));
                var button = form.Controls.Find("buttonRollIncrease", true)[0];
                Assert.Equal("Horizon calibration", form.Text);

                // A 350 ms hold is expected to give 3 to 5 steps, leaving room for timer jitter.
                // The count is taken at release, and the further 250 ms of pumping must add
                // nothing. Each step must be roll 1, pitch 0.
                Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Pump(350);
                Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                var held = steps.Count;
                Pump(250);

                Assert.InRange(held, 3, 5);
                Assert.Equal(held, steps.Count);
                Assert.All(steps, step => Assert.Equal(Tuple.Create(1, 0), step));
            }
        }

        [Fact]
        public void ArrowButtonWithoutListenerSendsNothingAndReturnSaves()
        {
            using (var form = new HorizonCalibration())
            {
                var saved = 0;
                var forwarded = new List<Keys>();
                form.SaveEvent += (s, e) => saved++;
                form.OnKeyDownEvent += (s, e) => forwarded.Add(e.KeyCode);

                // The button is pressed before any CalibrationEvent handler exists; even after one
                // is added, 250 ms of pumping delivers no steps.
                Raise(form.Controls.Find("buttonPitchDecrease", true)[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                var steps = 0;
                form.CalibrationEvent += (s, e) => steps++;
                Pump(250);
                Assert.Equal(0, steps);

                // Return raises SaveEvent once and is not forwarded, while Left goes out through
                // OnKeyDownEvent.
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Left));
                Assert.Equal(1, saved);
                Assert.Equal(new List<Keys> { Keys.Left }, forwarded);
            }
        }

        [Fact]
        public void KeyOnAFocusedArrowButtonIsHandledOnce()
        {
            using (var form = new HorizonCalibration())
            {
                var saved = 0;
                var forwarded = new List<Keys>();
                form.SaveEvent += (s, e) => saved++;
                form.OnKeyDownEvent += (s, e) => forwarded.Add(e.KeyCode);
                var button = form.Controls.Find("buttonRollIncrease", true)[0];

                // The path of a WM_KEYDOWN to the focused button: the form's key preview, then the button.
                foreach (var key in new[] { Keys.Return, Keys.A })
                    typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(button, new object[] { Message.Create(button.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero) });

                // Each key passed once through both the form's preview and the button: one save
                // for Return and a single forwarded A show that neither path handled a key twice.
                Assert.Equal(1, saved);
                Assert.Equal(new List<Keys> { Keys.A }, forwarded);
            }
        }

        [Fact]
        public void MountAndViewTypesHaveLabels()
        {
            // Known values give their names; an undefined DeviceMount 7 falls back to "7", while
            // ViewType's AsString gives null for 7.
            Assert.Equal("Wall", DeviceMount.Wall.AsDisplayString());
            Assert.Equal("Panorama", ViewType.Panorama.AsDisplayString());
            Assert.Equal("7", ((DeviceMount)7).AsDisplayString());
            Assert.Null(((ViewType)7).AsString());
        }
    }
}
