/*
 * xUnit tests that drive MainForm end to end through its registry settings and real temp folders
 * of generated pictures, checking output sizes by loading the written files. Each test first
 * writes the settings key that MainForm reads at start. Given a folder argument, the form resizes
 * that folder and disposes itself. With no argument it stays open for drops and menu clicks. The
 * helpers pump the message loop until a condition holds. Parallel runs are turned off, since every
 * test rewrites the same registry key and uses the one UI thread.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvaRo.PhotoResizer.Tests
{
    public class PhotoResizerTests
    {
        [Fact]
        public void CommandLineResizesFolderAndCloses()
        {
            // Maximum side is 500 in the original format. big.jpg at 2000x1000 scales by 500/2000
            // to 500x250. small.jpg at 300x200 already fits and must be copied byte for byte.
            WriteSettings("500", 9, false, Configuration.OriginalOutput);
            string folder = NewFolder();
            Picture(folder, "big.jpg", 2000, 1000, ImageFormat.Jpeg);
            Picture(folder, "small.jpg", 300, 200, ImageFormat.Jpeg);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a picture");

            RunCommandLine(folder);

            string resized = Path.Combine(folder, "resized");
            AssertSize(Path.Combine(resized, "big.jpg"), 500, 250);
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "small.jpg")), File.ReadAllBytes(Path.Combine(resized, "small.jpg")));
            // Only the two pictures land in resized, because notes.txt is not written out.
            Assert.Equal(2, Directory.GetFiles(resized).Length);
        }

        [Fact]
        public void DroppedFolderIsResizedAndInvalidFilesReported()
        {
            WriteSettings("400", 9, false, Configuration.OriginalOutput);
            string folder = NewFolder();
            Picture(folder, "big.jpg", 800, 600, ImageFormat.Jpeg);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a picture");
            File.WriteAllText(Path.Combine(folder, "broken.jpg"), "not a picture either");

            // An empty argument array means no folder to run, so the form stays open and waits for
            // drops.
            var form = new MainForm(new string[0]);
            form.Show();
            Control status = form.Controls["status"];
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folder }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // OnDragDrop is protected on Control, so reflection raises a drop on the status
            // control as if the user had dropped the folder there.
            MethodInfo onDragDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);

            // no number in the size box: nothing starts, and a later drop still does
            form.SizeBox.Text = "";
            onDragDrop.Invoke(status, new object[] { drop });
            Assert.StartsWith("Please enter a number", status.Text);
            form.SizeBox.Text = "400";
            onDragDrop.Invoke(status, new object[] { drop });
            // The resize finishes asynchronously, so messages are pumped until the status reports
            // completion.
            PumpUntil(() => status.Text.StartsWith("Resizing done"));

            // Both notes.txt and the unreadable broken.jpg count as invalid. The 800x600 picture
            // at maximum 400 becomes 400x300.
            Assert.Contains("There were 2 invalid files", status.Text);
            AssertSize(Path.Combine(folder, "resized", "big.jpg"), 400, 300);
            form.Close();
        }

        [Fact]
        public void ResizeRules()
        {
            string folder = NewFolder();
            string resized = Path.Combine(folder, "resized");
            // With a maximum of 100, the 200x400 portrait is limited by its height: 100/400 gives
            // 50x100. tiny.bmp at 50x20 fits unchanged.
            Picture(folder, "portrait.png", 200, 400, ImageFormat.Png);
            Picture(folder, "tiny.bmp", 50, 20, ImageFormat.Bmp);
            Picture(folder, "photo.jpg", 400, 300, ImageFormat.Jpeg);

            // a PNG carries gamma and chromaticity properties: still resized, aspect kept; a small picture is copied
            WriteSettings("100", 10, false, Configuration.OriginalOutput);
            RunCommandLine(folder);
            AssertSize(Path.Combine(resized, "portrait.png"), 50, 100);
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "tiny.bmp")), File.ReadAllBytes(Path.Combine(resized, "tiny.bmp")));
            // The compression-10 JPEG length is kept as the baseline for the next run.
            long highestQualityLength = new FileInfo(Path.Combine(resized, "photo.jpg")).Length;

            // compression 1 gives a smaller JPEG than 10
            WriteSettings("100", 1, false, Configuration.OriginalOutput);
            RunCommandLine(folder);
            Assert.True(new FileInfo(Path.Combine(resized, "photo.jpg")).Length < highestQualityLength);

            // output type PNG converts a small picture too, at its own size
            Directory.Delete(resized, true);
            WriteSettings("100", 9, false, "PNG");
            RunCommandLine(folder);
            AssertSize(Path.Combine(resized, "tiny.png"), 50, 20);

            // scale up enlarges a small picture; output type PNG converts every picture
            WriteSettings("100", 9, true, "PNG");
            RunCommandLine(folder);
            // Scale up grows tiny 50x20 by a factor of 2 to 100x40. photo 400x300 shrinks by a
            // factor of 0.25 to 100x75.
            AssertSize(Path.Combine(resized, "tiny.png"), 100, 40);
            AssertSize(Path.Combine(resized, "photo.png"), 100, 75);

            // an empty folder still ends with the window closed, with the output directory to open
            WriteSettings("100", 9, false, Configuration.OriginalOutput, true);
            RunCommandLine(NewFolder());
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndRestoredAtStart()
        {
            WriteSettings("1024", 9, false, Configuration.OriginalOutput);
            var form = new MainForm(new string[0]);
            form.Show();
            form.SizeBox.Text = "640";
            // Each setting is changed through the form. Close must save them to the registry for
            // the new instance to read back.
            form.Compression = 4;
            form.ScaleUp = true;
            form.AutomaticallyOpenOutputDirectory = true;
            form.SelectedCodec = BatchResizer.GetEncoderInfo(".png");
            form.Close();

            var restarted = new MainForm(new string[0]);
            restarted.Show();
            Assert.Equal("640", restarted.SizeBox.Text);
            Assert.Equal(4, restarted.Compression);
            Assert.True(restarted.ScaleUp);
            Assert.True(restarted.AutomaticallyOpenOutputDirectory);
            Assert.Equal("PNG", restarted.SelectedCodec.FormatDescription);
            restarted.Dispose();
        }

        [Fact]
        public void AboutShowsAgainAfterItWasClosed()
        {
            WriteSettings("1024", 9, false, Configuration.OriginalOutput);
            var form = new MainForm(new string[0]);
            form.Show();
            // Items[2] is the third top-level menu. Its first entry opens About and its second
            // checks for updates.
            ToolStripItem about = ((ToolStripMenuItem)form.MainMenuStrip.Items[2]).DropDownItems[0];

            about.PerformClick();
            About window = Application.OpenForms.OfType<About>().Single(f => f.Visible);
            window.Close();
            // Close() called from code reports UserClosing, so the About handler cancels it and
            // only hides the window. The same instance can then become visible again.
            Assert.False(window.Visible);
            about.PerformClick();
            Assert.True(window.Visible);
            window.Close();
            form.Close();
        }

        [Fact]
        public void UpdateCheckWithoutAnswerWarns()
        {
            WriteSettings("1024", 9, false, Configuration.OriginalOutput);
            var form = new MainForm(new string[0]);
            form.Show();
            ToolStripItem checkForUpdates = ((ToolStripMenuItem)form.MainMenuStrip.Items[2]).DropDownItems[1];
            string homepage = Constants.Homepage;
            Constants.Homepage = "http://127.0.0.1:1/photoresizer.aspx"; // nothing answers here
            string shown = null;
            // Timer ticks run on the UI thread inside the message box's own modal loop. This lets
            // the handler read the caption and close the dialog that would otherwise block
            // PerformClick forever.
            var closeMessage = new System.Windows.Forms.Timer { Interval = 100 };
            closeMessage.Tick += delegate
            {
                // Any visible form other than the main window is taken to be the message box.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (message != null)
                {
                    shown = message.Text;
                    message.Close();
                }
            };
            closeMessage.Start();

            // the warning then opens the homepage, which Mono can't do
            Exception error = Record.Exception(() => checkForUpdates.PerformClick());
            closeMessage.Stop();
            // The static homepage is restored before the asserts so that a failure cannot leak the
            // dead address into later tests.
            Constants.Homepage = homepage;

            // A WebException escaping the click would mean the failed request was not handled by
            // the form.
            Assert.False(error is WebException, error?.ToString());
            Assert.Equal("Check for updates", shown);
            form.Close();
        }

        private static void RunCommandLine(string folder)
        {
            var form = new MainForm(new[] { folder });
            form.Show();
            // A command-line run closes the form when done, so IsDisposed marks the end of
            // resizing.
            PumpUntil(() => form.IsDisposed);
        }

        private static void PumpUntil(Func<bool> done)
        {
            // DoEvents processes queued messages, including completion callbacks. After 30 seconds
            // the loop gives up and the final assert reports a timeout.
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }

        private static void WriteSettings(string maximumSize, int compression, bool scaleUp, string outputType, bool automaticallyOpenOutputDirectory = false)
        {
            // CreateSubKey also opens an existing key. SetValue stores the int as a DWORD and the
            // bools as their "True"/"False" strings.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\DorvaRo\PhotoResizer"))
            {
                key.SetValue("MaximumSize", maximumSize);
                key.SetValue("Compression", compression);
                key.SetValue("ScaleUp", scaleUp);
                key.SetValue("AutomaticallyOpenOutputDirectory", automaticallyOpenOutputDirectory);
                key.SetValue("OutputType", outputType);
            }
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void Picture(string folder, string name, int width, int height, ImageFormat format)
        {
            // The diagonal gradient gives every picture varied pixels, so encoder settings affect
            // output size.
            using (var bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.Orange, Color.Navy, 45f))
            {
                graphics.FillRectangle(brush, 0, 0, width, height);
                bitmap.Save(Path.Combine(folder, name), format);
            }
        }

        private static void AssertSize(string path, int width, int height)
        {
            // Image.FromFile keeps the file locked until disposed. Releasing it lets later runs
            // overwrite or delete the output.
            using (Image image = Image.FromFile(path))
            {
                Assert.Equal(new Size(width, height), image.Size);
            }
        }
    }
}
