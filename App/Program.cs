using System;
using System.Windows.Forms;

namespace App
{
    static class Program
    {
        /// <summary>
        /// The main form
        /// </summary>
        public static MainForm mainFrm;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Localizer.LoadSavedLanguage();
            Application.EnableVisualStyles();
            // Must run before any window is created, which is why the main form is built only
            // afterwards.
            Application.SetCompatibleTextRenderingDefault(false);
            mainFrm = new MainForm();
            Application.Run(mainFrm);
        }
    }
}
