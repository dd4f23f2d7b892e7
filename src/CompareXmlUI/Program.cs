/*
 * Starts the Windows Forms message loop with the comparison window.
 */
using System;
using System.Windows.Forms;

namespace CompareXmlUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
