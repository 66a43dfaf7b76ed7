/*
 * Windows Forms window that collects resize settings from its menus and size box, takes image
 * paths from drag and drop, an open-file dialog or command-line arguments, and hands them to a
 * BatchResizer on a thread-pool thread. The resizer reports back through two events subscribed in
 * the constructor: one updates the status label and progress bar, the other clears the busy flag,
 * may open the output folder, and closes the window after a command-line batch. Configuration
 * loads settings after the codec menu is built and saves them on closing. The currentlyResizing
 * flag stops a second batch from starting while one runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DorvaRo.PhotoResizer
{
    public class MainForm : Form
    {
        private ProgressBar progressBar;
        private Label maximumLabel;
        public TextBox SizeBox;

        private Label status;
        private readonly Container components = null;
        /// <summary>
        /// Set when a batch starts and cleared in ResizerOnResizingFinished; while it is true, new
        /// drops and dialog selections are ignored without any message.
        /// </summary>
        private bool currentlyResizing;
        /// <summary>
        /// Command-line paths, read once in MainForm_Load.
        /// </summary>
        private string[] args;
        /// <summary>
        /// True only for a batch started from command-line arguments, so the window closes when
        /// that batch ends.
        /// </summary>
        private bool closeOnFinish;

        #region "Importing from Configuration class"

        private MenuStrip Menu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem scaleUpToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem jPEGCompressionToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem installShellExtensionsToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem resizeFilesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// Created in the constructor; its settings are overwritten from the menus at every start.
        /// </summary>
        private readonly BatchResizer resizer;
        private ToolStripMenuItem outputTypeToolStripMenuItem;
        private ToolStripMenuItem automaticallyOpenOutputDirectoryToolStripMenuItem;
        private About aboutForm;

        /// <summary>
        /// Maps the checked item's position in the JPEG Compression submenu to 1–10: with the item
        /// "&amp;3" checked, IndexOf gives 2, plus 1 is 3. If no item is checked, the getter
        /// throws.
        /// </summary>
        public int Compression
        {
            get
            {
                foreach (ToolStripMenuItem toolStripMenuItem in jPEGCompressionToolStripMenuItem.DropDownItems)
                {
                    if (toolStripMenuItem.Checked)
                    {
                        return jPEGCompressionToolStripMenuItem.DropDownItems.IndexOf(toolStripMenuItem) + 1;
                    }
                }

                throw new InvalidOperationException("Unable to determine JPEG compression");
            }
            set
            {
                // A value of 1 picks index 0; a value outside 1 to the item count fails in the
                // collection indexer before any check mark changes.
                var itemToCheck = (ToolStripMenuItem)jPEGCompressionToolStripMenuItem.DropDownItems[value - 1];
                foreach (ToolStripMenuItem item in jPEGCompressionToolStripMenuItem.DropDownItems)
                {
                    item.Checked = (item == itemToCheck);
                }
            }
        }

        public bool ScaleUp
        {
            get
            {
                return scaleUpToolStripMenuItem.Checked;
            }
            set
            {
                scaleUpToolStripMenuItem.Checked = value;
            }
        }

        public bool AutomaticallyOpenOutputDirectory
        {
            get
            {
                return automaticallyOpenOutputDirectoryToolStripMenuItem.Checked;
            }
            set
            {
                automaticallyOpenOutputDirectoryToolStripMenuItem.Checked = value;
            }
        }

        /// <summary>
        /// Returns the Tag of the checked output-type item. The "Original" item has no Tag, so
        /// checking it also yields null.
        /// </summary>
        public ImageCodecInfo SelectedCodec
        {
            get
            {
                foreach (ToolStripMenuItem toolStripMenuItem in outputTypeToolStripMenuItem.DropDownItems)
                {
                    if (toolStripMenuItem.Checked)
                    {
                        return (ImageCodecInfo) toolStripMenuItem.Tag;
                    }
                }
                //null is a valid result if the user selected "original image type"
                return null;
            }
            set
            {
                foreach (ToolStripMenuItem toolStripMenuItem in outputTypeToolStripMenuItem.DropDownItems)
                {
                    // The == here compares object references, so only the same ImageCodecInfo
                    // instance stored in a Tag matches. Passing null checks the "Original" item,
                    // whose Tag is null.
                    toolStripMenuItem.Checked = value == toolStripMenuItem.Tag;
                }
            }
        }
        #endregion

        private void FileName_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get a drop effect; other dragged data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void FileName_DragDrop(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Only a single dropped folder is expanded, and Directory.GetFiles takes its top-level
            // files only. A folder dropped together with other items is passed on unchanged.
            if (files.Length == 1 && Directory.Exists(files[0]))
            {
                //User dropped a folder instead of a file
                //resize all files in that folder
                files = Directory.GetFiles(files[0]);
            }

            StartResizePhotos(files, false);
        }

        private void StartResizePhotos(ICollection<string> files, bool closeOnFinish)
        {
            if (currentlyResizing)
            {
                return;
            }

            int desiredSize;
            // Non-numeric text stops here, before any state changes, so currentlyResizing stays
            // false.
            if (!int.TryParse(SizeBox.Text, out desiredSize))
            {
                status.Text = "Please enter a number as the maximum width or height.";
                return;
            }

            currentlyResizing = true;
            this.closeOnFinish = closeOnFinish;
            //Update progress bar
            progressBar.Value = 0;
            progressBar.Minimum = 0;
            // Maximum equals the file count, so the counter reported by the resizer maps directly
            // onto the bar.
            progressBar.Maximum = files.Count;
            resizer.DesiredSize = desiredSize;
            // Menu value 7 becomes 70, so the resizer receives 10 to 100.
            resizer.Compression = Compression * 10;            //Menu values range from 1 - 10
            resizer.ScaleUp = ScaleUp;
            resizer.OutputCodec = SelectedCodec;

            // The files collection is passed as the work item's state object. The work runs off
            // the UI thread, so the form stays responsive.
            ThreadPool.QueueUserWorkItem(resizer.ResizePhotos, files);
        }

        private void ResizerOnResizing(string statusText, int counter)
        {
            status.Text = statusText;
            // Stays within the bar's range only while counter is between 0 and the file count set
            // at start.
            progressBar.Value = counter;
        }

        private void ResizerOnResizingFinished(DirectoryInfo outputDirectory)
        {
            // Clearing the flag first allows the next batch. The folder is opened through the
            // shell only if the option is checked and the directory exists.
            currentlyResizing = false;
            if (AutomaticallyOpenOutputDirectory && outputDirectory != null && outputDirectory.Exists)
            {
                Process.Start(outputDirectory.FullName);
            }

            if (closeOnFinish)
            {
                Close();
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            //Add current version to Text
            var assemblyInfo = Assembly.GetExecutingAssembly().GetName();
            Constants.CurrentVersion = assemblyInfo.Version.Major + "." + assemblyInfo.Version.Minor;
            Text = Text + " " + Constants.CurrentVersion;

            aboutForm = new About();

            // Codec items are built first, so the Output Type submenu is populated when
            // Configuration.LoadSettings receives the form.
            LoadSupportedCodecs();
            Configuration.LoadSettings(this);

            if (args.Length == 0)
            {
                //No args. End method.
                return;
            }

            //Add all selected files to a list
            var selectedFiles = new List<string>();
            // Paths that exist neither as a folder nor as a file are skipped. Folders add only
            // their top-level files.
            foreach (string filename in args)
            {
                if (Directory.Exists(filename))
                {
                    selectedFiles.AddRange(Directory.GetFiles(filename));
                }
                else if (File.Exists(filename))
                {
                    selectedFiles.Add(filename);
                }
            }

            //Start resizing!
            StartResizePhotos(selectedFiles, true);
        }

        private void LoadSupportedCodecs()
        {
            // The untagged "Original" item sits at index 0 and stands for the null codec.
            outputTypeToolStripMenuItem.DropDownItems.Add("Original", null, OutputTypeSet);
            var sb = new StringBuilder();
            foreach (var codec in resizer.SupportedCodecs)
            {
                var toolStripItem = new ToolStripMenuItem(codec.FormatDescription, null, OutputTypeSet)
                                        {
                                            Tag = codec,
                                        };
                outputTypeToolStripMenuItem.DropDownItems.Add(toolStripItem);
                // Each codec adds a description/pattern pair: description "JPEG" with extensions
                // "*.JPG;*.JPEG" adds "JPEG Images|*.JPG;*.JPEG|". "All files|*.*" closes the
                // list.
                sb.AppendFormat("{0} Images|{1}|", codec.FormatDescription, codec.FilenameExtension);
            }
            sb.Append("All files|*.*");
            openFileDialog.Filter = sb.ToString();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the automatic close after a command-line batch.
            Configuration.SaveSettings(this);
        }

        private void ScaleUpToolStripMenuItemClick(object sender, EventArgs e)
        {
            scaleUpToolStripMenuItem.Checked = !scaleUpToolStripMenuItem.Checked;
        }

        private void automaticallyOpenOutputDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            automaticallyOpenOutputDirectoryToolStripMenuItem.Checked = 
                !automaticallyOpenOutputDirectoryToolStripMenuItem.Checked;
        }

        private void CheckForUpdatesToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (var wcResponse = new WebClient())
            {
                string response;
                try
                {
                    // The download is synchronous on the UI thread, so the window waits until the
                    // server answers or fails.
                    response = wcResponse.DownloadString(Constants.Homepage + "?version=check");
                }
                catch (WebException)
                {
                    //Offline or no answer: no version number, so the warning below is shown
                    response = string.Empty;
                }
                double responseNumber;
                // The reply must parse as a double. An empty string from a failed request does
                // not, which leads to the warning branch.
                if (double.TryParse(response, out responseNumber))
                {
                    // The comparison is on text, not numbers. A reply of "2.3" matches
                    // CurrentVersion "2.3", and any other parsable reply shows the newer-version
                    // message and opens the homepage.
                    if (response != Constants.CurrentVersion)
                    {
                        MessageBox.Show(this, "A newer version of Sam's Free PhotoResizer is now available. " +
                                              "We'll take you there now whether you like it or not.", "Check for updates",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Process.Start(Constants.Homepage);
                    }
                    else
                    {
                        MessageBox.Show(this, "You are awesome. You already using the most current PhotoResizer.",
                                        "Check for updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(this, "We are unable to query the server for the correct version number. " +
                                          "Please verify you have the latest version manually on the " +
                                          "following website.", "Check for updates",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Process.Start(Constants.Homepage);
                }
            }
        }

        private void AboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The single About instance created in MainForm_Load is reused on every click.
            aboutForm.Show();
        }

        private void JpegCompressionSet(object sender, EventArgs e)
        {
            RadioTypeSet(sender, jPEGCompressionToolStripMenuItem);
        }

        private void OutputTypeSet(object sender, EventArgs e)
        {
            RadioTypeSet(sender, outputTypeToolStripMenuItem);
        }

        /// <summary>
        /// Gives radio-button behaviour: the clicked item is checked and its siblings are
        /// unchecked. The cast in foreach requires every child to be a ToolStripMenuItem.
        /// </summary>
        private void RadioTypeSet(object sender, ToolStripMenuItem parentMenuItem)
        {
            foreach (ToolStripMenuItem toolStripMenuItem in parentMenuItem.DropDownItems)
            {
                toolStripMenuItem.Checked = (toolStripMenuItem == sender);
            }
        }

        private void InstallShellExtensionsToolStripMenuItemClick(object sender, EventArgs e)
        {
            Configuration.InstallShellExtensions(this);
        }

        private void ExitToolStripMenuItemClick(object sender, EventArgs e)
        {
            Close();
        }

        private void ResizeFilesToolStripMenuItemClick(object sender, EventArgs e)
        {
            var result = openFileDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Multiselect is enabled, so FileNames may hold several paths.
                StartResizePhotos(openFileDialog.FileNames, false);
            }
        }

        /// <summary>
        /// The resizer events are wired before InitializeComponent. The resizer receives this form.
        /// </summary>
        public MainForm(string[] args)
        {
            this.args = args;
            resizer = new BatchResizer(this);
            resizer.OnResizing += ResizerOnResizing;
            resizer.OnResizingFinished += ResizerOnResizingFinished;

            InitializeComponent();
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for drag and drop and the common file
        /// dialogs.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new MainForm(args));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and menus. SizeBox starts at "1024", the status label is the drop
        /// target, and auto-open starts checked. No JPEG compression item is checked here, so
        /// Compression throws until one is checked.
        /// </summary>
        private void InitializeComponent()
        {
            maximumLabel = new Label();
            SizeBox = new TextBox();
            progressBar = new ProgressBar();
            status = new Label();
            Menu = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            resizeFilesToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            settingsToolStripMenuItem = new ToolStripMenuItem();
            scaleUpToolStripMenuItem = new ToolStripMenuItem();
            automaticallyOpenOutputDirectoryToolStripMenuItem = new ToolStripMenuItem();
            jPEGCompressionToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripMenuItem();
            toolStripMenuItem5 = new ToolStripMenuItem();
            toolStripMenuItem6 = new ToolStripMenuItem();
            toolStripMenuItem7 = new ToolStripMenuItem();
            toolStripMenuItem8 = new ToolStripMenuItem();
            toolStripMenuItem9 = new ToolStripMenuItem();
            toolStripMenuItem10 = new ToolStripMenuItem();
            toolStripMenuItem11 = new ToolStripMenuItem();
            outputTypeToolStripMenuItem = new ToolStripMenuItem();
            installShellExtensionsToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            openFileDialog = new OpenFileDialog();
            Menu.SuspendLayout();
            SuspendLayout();
            // 
            // maximumLabel
            // 
            maximumLabel.Location = new Point(9, 37);
            maximumLabel.Name = "maximumLabel";
            maximumLabel.Size = new Size(152, 16);
            maximumLabel.TabIndex = 0;
            maximumLabel.Text = "Maximum Width or Height:";
            // 
            // SizeBox
            // 
            SizeBox.Location = new Point(171, 33);
            SizeBox.Name = "SizeBox";
            SizeBox.Size = new Size(70, 20);
            SizeBox.TabIndex = 2;
            SizeBox.Text = "1024";
            // 
            // progressBar
            // 
            progressBar.Location = new Point(12, 210);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(229, 27);
            progressBar.TabIndex = 5;
            // 
            // status
            // 
            status.AllowDrop = true;
            status.BorderStyle = BorderStyle.FixedSingle;
            status.Location = new Point(12, 57);
            status.Name = "status";
            status.Size = new Size(229, 150);
            status.TabIndex = 7;
            status.Text = "Drag and drop the files you want to resize (or the single folder the files reside in) to this area";
            status.TextAlign = ContentAlignment.MiddleCenter;
            status.DragDrop += FileName_DragDrop;
            status.DragEnter += FileName_DragEnter;
            // 
            // Menu
            // 
            Menu.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, settingsToolStripMenuItem, helpToolStripMenuItem });
            Menu.Location = new Point(0, 0);
            Menu.Name = "Menu";
            Menu.Size = new Size(253, 24);
            Menu.TabIndex = 11;
            Menu.Text = "Menu";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { resizeFilesToolStripMenuItem, toolStripMenuItem1, exitToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            // 
            // resizeFilesToolStripMenuItem
            // 
            resizeFilesToolStripMenuItem.Name = "resizeFilesToolStripMenuItem";
            resizeFilesToolStripMenuItem.Size = new Size(139, 22);
            resizeFilesToolStripMenuItem.Text = "Resize files...";
            resizeFilesToolStripMenuItem.Click += ResizeFilesToolStripMenuItemClick;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(136, 6);
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new Size(139, 22);
            exitToolStripMenuItem.Text = "E&xit";
            exitToolStripMenuItem.Click += ExitToolStripMenuItemClick;
            // 
            // settingsToolStripMenuItem
            // 
            settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { scaleUpToolStripMenuItem, automaticallyOpenOutputDirectoryToolStripMenuItem, jPEGCompressionToolStripMenuItem, outputTypeToolStripMenuItem, installShellExtensionsToolStripMenuItem });
            settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            settingsToolStripMenuItem.Size = new Size(61, 20);
            settingsToolStripMenuItem.Text = "&Settings";
            // 
            // scaleUpToolStripMenuItem
            // 
            scaleUpToolStripMenuItem.Name = "scaleUpToolStripMenuItem";
            scaleUpToolStripMenuItem.Size = new Size(271, 22);
            scaleUpToolStripMenuItem.Text = "&Scale up small pictures to desired size";
            scaleUpToolStripMenuItem.Click += ScaleUpToolStripMenuItemClick;
            // 
            // automaticallyOpenOutputDirectoryToolStripMenuItem
            // 
            automaticallyOpenOutputDirectoryToolStripMenuItem.Checked = true;
            automaticallyOpenOutputDirectoryToolStripMenuItem.CheckState = CheckState.Checked;
            automaticallyOpenOutputDirectoryToolStripMenuItem.Name = "automaticallyOpenOutputDirectoryToolStripMenuItem";
            automaticallyOpenOutputDirectoryToolStripMenuItem.Size = new Size(271, 22);
            automaticallyOpenOutputDirectoryToolStripMenuItem.Text = "Automatically open output directory";
            automaticallyOpenOutputDirectoryToolStripMenuItem.Click += automaticallyOpenOutputDirectoryToolStripMenuItem_Click;
            // 
            // jPEGCompressionToolStripMenuItem
            // 
            jPEGCompressionToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5, toolStripMenuItem6, toolStripMenuItem7, toolStripMenuItem8, toolStripMenuItem9, toolStripMenuItem10, toolStripMenuItem11 });
            jPEGCompressionToolStripMenuItem.Name = "jPEGCompressionToolStripMenuItem";
            jPEGCompressionToolStripMenuItem.Size = new Size(271, 22);
            jPEGCompressionToolStripMenuItem.Text = "&JPEG Compression";
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(267, 22);
            toolStripMenuItem2.Text = "&1 (Worst quality / Smallest file size)";
            toolStripMenuItem2.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(267, 22);
            toolStripMenuItem3.Text = "&2";
            toolStripMenuItem3.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new Size(267, 22);
            toolStripMenuItem4.Text = "&3";
            toolStripMenuItem4.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new Size(267, 22);
            toolStripMenuItem5.Text = "&4";
            toolStripMenuItem5.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new Size(267, 22);
            toolStripMenuItem6.Text = "&5";
            toolStripMenuItem6.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem7
            // 
            toolStripMenuItem7.Name = "toolStripMenuItem7";
            toolStripMenuItem7.Size = new Size(267, 22);
            toolStripMenuItem7.Text = "&6";
            toolStripMenuItem7.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem8
            // 
            toolStripMenuItem8.Name = "toolStripMenuItem8";
            toolStripMenuItem8.Size = new Size(267, 22);
            toolStripMenuItem8.Text = "&7";
            toolStripMenuItem8.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem9
            // 
            toolStripMenuItem9.Name = "toolStripMenuItem9";
            toolStripMenuItem9.Size = new Size(267, 22);
            toolStripMenuItem9.Text = "&8";
            toolStripMenuItem9.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem10
            // 
            toolStripMenuItem10.Name = "toolStripMenuItem10";
            toolStripMenuItem10.Size = new Size(267, 22);
            toolStripMenuItem10.Text = "&9";
            toolStripMenuItem10.Click += JpegCompressionSet;
            // 
            // toolStripMenuItem11
            // 
            toolStripMenuItem11.Name = "toolStripMenuItem11";
            toolStripMenuItem11.Size = new Size(267, 22);
            toolStripMenuItem11.Text = "1&0 (Highest quality / Largest file size)";
            toolStripMenuItem11.Click += JpegCompressionSet;
            // 
            // outputTypeToolStripMenuItem
            // 
            outputTypeToolStripMenuItem.Name = "outputTypeToolStripMenuItem";
            outputTypeToolStripMenuItem.Size = new Size(271, 22);
            outputTypeToolStripMenuItem.Text = "&Output Type";
            // 
            // installShellExtensionsToolStripMenuItem
            // 
            installShellExtensionsToolStripMenuItem.Name = "installShellExtensionsToolStripMenuItem";
            installShellExtensionsToolStripMenuItem.Size = new Size(271, 22);
            installShellExtensionsToolStripMenuItem.Text = "&Install explorer context menu...";
            installShellExtensionsToolStripMenuItem.Click += InstallShellExtensionsToolStripMenuItemClick;
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutToolStripMenuItem, checkForUpdatesToolStripMenuItem });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size(44, 20);
            helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new Size(179, 22);
            aboutToolStripMenuItem.Text = "About...";
            aboutToolStripMenuItem.Click += AboutToolStripMenuItemClick;
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            checkForUpdatesToolStripMenuItem.Size = new Size(179, 22);
            checkForUpdatesToolStripMenuItem.Text = "Check for updates...";
            checkForUpdatesToolStripMenuItem.Click += CheckForUpdatesToolStripMenuItemClick;
            // 
            // openFileDialog
            // 
            openFileDialog.Multiselect = true;
            openFileDialog.Title = "Select file(s) to resize";
            // 
            // MainForm
            // 
            AllowDrop = true;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(253, 251);
            Controls.Add(status);
            Controls.Add(progressBar);
            Controls.Add(SizeBox);
            Controls.Add(maximumLabel);
            Controls.Add(Menu);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MainMenuStrip = Menu;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainForm";
            Text = "Sam's Free PhotoResizer";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            Menu.ResumeLayout(false);
            Menu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
