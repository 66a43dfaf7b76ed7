/*
 * Persists the resizer's user settings in a per-user registry key and offers to add a Send To
 * shortcut for the running executable. LoadSettings opens or creates the key path under
 * HKEY_CURRENT_USER\SOFTWARE, reads each value with a string default and pushes the converted
 * results onto the MainForm. SaveSettings writes those same MainForm members back, but it opens
 * the key without creating it, so it relies on LoadSettings having run first.
 */
using System;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

using IWshRuntimeLibrary;
namespace DorvaRo.PhotoResizer
{
    public class Configuration
    {
        /// <summary>
        /// Defaults are strings so they pass through the same Convert calls as stored values; for
        /// example a missing Compression value yields "9" and then 9.
        /// </summary>
        private const string MaximumSizeDefault = "1024";
        private const string CompressionDefault = "9";
        private const string ScaleUpDefault = "false";
        private const string AutomaticallyOpenOutputDirectoryDefault = "true";

        /// <summary>
        /// Sentinel stored under OutputType meaning SelectedCodec is null.
        /// </summary>
        public const string OriginalOutput = "Original";

        /// <summary>
        /// Loads Registry Settings
        /// </summary>
        /// <param name="mainForm"></param>
        public static void LoadSettings(MainForm mainForm)
        {
            // Opened writable so the vendor and application subkeys can be created beneath it when
            // absent.
            Microsoft.Win32.RegistryKey SoftwareRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE", true);

            Microsoft.Win32.RegistryKey DorvaRo = SoftwareRegKey.OpenSubKey(@"DorvaRo", true);
            if (DorvaRo == null)
            {
                //It does not exist, create it
                DorvaRo = SoftwareRegKey.CreateSubKey("DorvaRo");
            }

            Microsoft.Win32.RegistryKey ApplicationRegKey = DorvaRo.OpenSubKey("PhotoResizer", true);
            if (ApplicationRegKey == null)
            {
                //Entry does not exist, go ahead and create it
                ApplicationRegKey = DorvaRo.CreateSubKey("PhotoResizer");
            }

            // GetValue returns the default when the name is missing, so a first run fills the form
            // with the constants above.
            mainForm.SizeBox.Text = ApplicationRegKey.GetValue("MaximumSize", MaximumSizeDefault).ToString();
            mainForm.Compression = Convert.ToInt32(ApplicationRegKey.GetValue("Compression", CompressionDefault));
            mainForm.ScaleUp = Convert.ToBoolean(ApplicationRegKey.GetValue("ScaleUp", ScaleUpDefault));
            mainForm.AutomaticallyOpenOutputDirectory = Convert.ToBoolean(ApplicationRegKey.GetValue("AutomaticallyOpenOutputDirectory", AutomaticallyOpenOutputDirectoryDefault));

            // SaveSettings writes FormatDescription here; on load any value other than the
            // sentinel gets a leading dot before being passed to GetEncoderInfo.
            string OutputType = ApplicationRegKey.GetValue("OutputType", OriginalOutput).ToString();
            mainForm.SelectedCodec = OutputType == OriginalOutput ? null : BatchResizer.GetEncoderInfo("." + OutputType);

            ApplicationRegKey.Close();
            DorvaRo.Close();
            SoftwareRegKey.Close();
        }

        /// <summary>
        /// Saves Registry Settings
        /// </summary>
        /// <param name="mainForm"></param>
        public static void SaveSettings(MainForm mainForm)
        {
            Microsoft.Win32.RegistryKey ApplicationRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\DorvaRo\PhotoResizer", true);

            // SetValue stores the booleans as text such as True, which Convert.ToBoolean parses
            // back on the next load.
            ApplicationRegKey.SetValue("MaximumSize", mainForm.SizeBox.Text);
            ApplicationRegKey.SetValue("Compression", mainForm.Compression);
            ApplicationRegKey.SetValue("ScaleUp", mainForm.ScaleUp);
            ApplicationRegKey.SetValue("AutomaticallyOpenOutputDirectory", mainForm.AutomaticallyOpenOutputDirectory);
            ApplicationRegKey.SetValue("OutputType", mainForm.SelectedCodec == null ? OriginalOutput : mainForm.SelectedCodec.FormatDescription);

            ApplicationRegKey.Close();
        }

        public static void InstallShellExtensions(MainForm mainForm)
        {
            DialogResult result = MessageBox.Show(mainForm,
                "Would you like to add PhotoResizer to your 'Send To' explorer context menu?",
                mainForm.Text,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // The shell object is created from its CLSID and called dynamically, and the
                // returned shortcut is cast to IWshShortcut.
                Type WshShell = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                dynamic shellObj = Activator.CreateInstance(WshShell);
                // The .lnk file is placed in the current user's Send To folder.
                IWshShortcut shortcut = (IWshShortcut)shellObj.CreateShortcut(
                    Environment.GetFolderPath(Environment.SpecialFolder.SendTo) + @"\Jordan's Free PhotoResizer.lnk");

                // The shortcut targets this assembly's own file, and Save writes it to disk only
                // after both properties are set.
                shortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
                shortcut.Description = "Resize with Jordan's Free PhotoResizer";
                shortcut.Save();

                MessageBox.Show(mainForm,
                    "The 'Send To' explorer context menu has been installed",
                    "PhotoResizer Send To Menu",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }
    }
}
