/*
 * Turns Point3D pixel positions into left-button mouse events on a WinForms control by calling
 * Control's protected OnMouseDown, OnMouseMove and OnMouseUp through reflection. Click and Drag
 * chain those calls in press order, and FeedWhile lets a timer play such steps while another
 * action holds the thread in a loop that pumps messages.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.sdGeometry;

namespace QuataFen.Tests.Support
{
    /// <summary>Feeds the left button of the mouse to a control as its events, at control pixels.</summary>
    public static class Mouse
    {
        public static void Down(Control control, Point3D pixel)
        {
            Send(control, "OnMouseDown", MouseButtons.Left, pixel);
        }

        public static void Move(Control control, Point3D pixel)
        {
            // Move always reports no button held, even between Down and Up inside Drag.
            Send(control, "OnMouseMove", MouseButtons.None, pixel);
        }

        public static void Up(Control control, Point3D pixel)
        {
            Send(control, "OnMouseUp", MouseButtons.Left, pixel);
        }

        public static void Click(Control control, Point3D pixel)
        {
            Down(control, pixel);
            Up(control, pixel);
        }

        public static void Drag(Control control, Point3D from, Point3D to)
        {
            Down(control, from);
            Move(control, from.midPoint(to));
            Move(control, to);
            Up(control, to);
        }

        /// <summary>Runs action, which waits for the mouse, while a timer takes the steps one a tick.</summary>
        public static void FeedWhile(Action action, params Action[] steps)
        {
            int next = 0;
            using (Timer timer = new Timer())
            {
                timer.Interval = 20;
                // A Windows Forms timer ticks from this thread's message loop, so steps run only
                // while action pumps messages, as a modal dialog does; each tick takes one step
                // and later ticks do nothing.
                timer.Tick += delegate
                {
                    if (next < steps.Length)
                        steps[next++]();
                };
                timer.Start();
                action();
            }
        }

        private static void Send(Control control, string handler, MouseButtons button, Point3D pixel)
        {
            // Math.Round rounds halves to even: an x of 12.5 gives pixel 12, and 13.5 gives 14.
            MouseEventArgs e = new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1,
                (int)Math.Round(pixel.x), (int)Math.Round(pixel.y), 0);
            MethodInfo method = typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                method.Invoke(control, new object[] { e });
            }
            catch (TargetInvocationException error)
            {
                // Rethrowing the inner exception lets the test see the handler's own error rather
                // than the reflection wrapper.
                throw error.InnerException;
            }
        }
    }
}
