/*
 * The default Windows Forms setup that Program.Main applies before it runs Form1.
 */
using System.Windows.Forms;

namespace CyraRel
{
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
