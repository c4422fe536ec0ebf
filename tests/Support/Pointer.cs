using System.Reflection;
using System.Windows.Forms;

namespace QuataFen.Tests.Support
{
    /// <summary>Mouse and keys fed to a control through its own protected event methods, as Windows would.</summary>
    public static class Pointer
    {
        public static void Down(Control control, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Raise(control, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
        }

        public static void Move(Control control, int x, int y, MouseButtons button = MouseButtons.None)
        {
            Raise(control, "OnMouseMove", new MouseEventArgs(button, 0, x, y, 0));
        }

        public static void Up(Control control, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Raise(control, "OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>Moves to the pixel, then presses and releases the left button there.</summary>
        public static void Click(Control control, int x, int y)
        {
            Move(control, x, y);
            Down(control, x, y);
            Up(control, x, y);
        }

        /// <summary>Presses the left button at one pixel, moves with it held to another and releases it there.</summary>
        public static void Drag(Control control, int x0, int y0, int x1, int y1)
        {
            Move(control, x0, y0);
            Down(control, x0, y0);
            Move(control, x1, y1, MouseButtons.Left);
            Up(control, x1, y1);
        }

        public static void DoubleClick(Control control, int x, int y, MouseButtons button)
        {
            Raise(control, "OnMouseDoubleClick", new MouseEventArgs(button, 2, x, y, 0));
        }

        public static void Key(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        private static void Raise(Control control, string method, object args)
        {
            MethodInfo handler = typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                handler.Invoke(control, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            Application.DoEvents();
        }
    }
}
