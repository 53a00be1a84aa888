/*
 * Gates the application's start on a first-launch time stored under the current user's registry
 * key. The first launch creates the key with the current time and a count of 1, then runs
 * MainForm. Later launches read both values and show an expiry message once more than 30 days have
 * passed; otherwise they increment the stored count and run MainForm.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ESenTRy
{
    static class Program
    {
        /// <summary>
        /// Main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\WinESTR");

            if (regkey != null)
            {
                // The string written by DateTime.Now.ToString() on first launch is parsed back
                // with the current culture.
                DateTime oldvalue = Convert.ToDateTime(regkey.GetValue("Set11").ToString());
                int runCount = int.Parse(regkey.GetValue("Set22").ToString());

                // Example: first launch 31 days ago gives TotalDays 31, so the app is expired,
                // while exactly 30.0 days still runs.
                if (((TimeSpan)(DateTime.Now - oldvalue)).TotalDays > 30.0)
                {
                    DialogResult Result = MessageBox.Show("The academic version is expired", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (Result == DialogResult.OK)
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    runCount++;            
                    // OpenSubKey above opened the key read-only, so a writable handle is needed to
                    // store the new count.
                    RegistryKey writeKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\WinESTR");
                    writeKey.SetValue("Set22", runCount.ToString());
                    writeKey.Close();
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm());              
                }
                regkey.Close();
            }
            else
            {
                // The 30-day window checked above is measured from the time stored here.
                regkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\WinESTR");
                regkey.SetValue("Set11", DateTime.Now.ToString());
                regkey.SetValue("Set22", "1");
                regkey.Close();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());             
            }    
        }
    }
}
