/*
 * Entry point that enables visual styles and runs Form1 as the main window; the application ends
 * when that form closes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("CalroNor.Tests")]

namespace CalroNor.Ltd
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
