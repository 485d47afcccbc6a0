/*
 * Runs frmUPDATETOOL on an STA thread until that form closes.
 */
using System;
using System.Windows.Forms;

namespace FentaNo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmUPDATETOOL());
        }
    }
}
