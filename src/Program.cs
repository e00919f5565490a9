/*
 * Applies default application configuration, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace CyraRel
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1());
        }
    }
}
