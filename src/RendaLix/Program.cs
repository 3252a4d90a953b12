using System;
using System.Windows.Forms;

namespace RendaLix
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The form can dispose itself during construction, and Application.Run throws on a
            // disposed form.
            var f = new formRendaLix(false, 0, "", "");
            if (!f.IsDisposed) Application.Run(f);

        }

    }
}
