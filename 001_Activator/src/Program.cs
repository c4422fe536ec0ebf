/*
 * Starts the activation tool's message loop with Form1 as its main window.
 */
using System;
using System.Windows.Forms;

namespace Activator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
