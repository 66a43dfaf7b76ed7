/*
 * Resizes a batch of image files so that their longer side matches a target size, writing the
 * results into a "resized" subfolder beside each input. ResizePhotos walks the file list, posts
 * progress text to the form through BeginInvoke and hands each file to ResizeOrCopy. That method
 * skips unreadable files, copies files that are already small enough, or scales them and passes
 * the result to SaveImage. SaveImage picks the output codec and extension and applies JPEG
 * quality. A static map from upper-case extensions to encoders, built once, decides which files
 * count as supported.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DorvaRo.PhotoResizer
{
	public class BatchResizer
	{
		/// <summary>
		/// Reset at the start of each batch and raised by ResizeOrCopy for files with an unknown
		/// extension or that GDI+ cannot read.
		/// </summary>
		private int invalidFilesCount;
		/// <summary>
		/// Built by the Compression setter and passed to Save only for jpg output, so Compression
		/// must be set before any JPEG is saved.
		/// </summary>
		private EncoderParameters jpgEncodingQuality;
		/// <summary>
		/// a list of all the supported image codecs on this machine -- sorted by format
		/// </summary>
		private static readonly List<ImageCodecInfo> supportedCodecs;
		/// <summary>
		/// a map of filename extensions to ImageCodecInfo objects. 
		/// for example: ".JPG" -> [ImageCodecInfo object for JPEG]
		/// </summary>
		private static readonly IDictionary<string, ImageCodecInfo> extensionToCodecMap;
		private int compression;
		private const string ResizedSubDirectory = "resized";

		/// <summary>
		/// Keys are upper-cased with the leading '*' trimmed, so a codec listing "*.JPG;*.JPEG" is
		/// reachable under ".JPG" and ".JPEG".
		/// </summary>
		static BatchResizer()
		{
			supportedCodecs = new List<ImageCodecInfo>(ImageCodecInfo.GetImageEncoders());
			supportedCodecs.Sort(delegate(ImageCodecInfo a, ImageCodecInfo b)
				{
					return a.FormatDescription.CompareTo(b.FormatDescription);
				});

			extensionToCodecMap = new Dictionary<string, ImageCodecInfo>(supportedCodecs.Count);
			foreach(ImageCodecInfo codec in supportedCodecs)
				foreach(string extension in codec.FilenameExtension.Split(new char[]{';'}))
					extensionToCodecMap.Add(extension.TrimStart(new char[]{'*'}).ToUpper(), codec);
		}

		public int DesiredSize {get; set; }
		public int Compression
		{
			get {return this.compression;}
			// Accepts 1 to 100 and replaces the shared encoder parameters, disposing the old
			// parameter and its container first.
			set
			{
				this.compression = value;
				if(this.compression <= 0 || this.compression > 100)
					throw new ArgumentOutOfRangeException("value", "compression must be a number between 1 - 100");

				// dispose old jpgEncodingQuality
				if(jpgEncodingQuality != null)
				{
					jpgEncodingQuality.Param[0].Dispose();
					jpgEncodingQuality.Dispose();
				}

				EncoderParameter compressionParameter =
					new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)this.compression);
				jpgEncodingQuality = new EncoderParameters(1);
				jpgEncodingQuality.Param[0] = compressionParameter;
			}
		}
		/// <summary>
		/// If this is non-null, all photos will be saved with the specified output codec, regardless of their input codec.
		/// This LITERALLY converts files into different file formats.
		/// </summary>
		public ImageCodecInfo OutputCodec {get; set;}
		public bool ScaleUp {get; set; }
		public List<ImageCodecInfo> SupportedCodecs
		{
			// Returns the shared static list itself, sorted by format description.
			get {return supportedCodecs;}
		}

		public BatchResizer(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		public delegate void UpdateStatusHandler(string status, int counter);
		public event UpdateStatusHandler OnResizing;
		/// <summary>
		/// If not null, points to the "resized" directory that was just created to store resized images.
		/// </summary>
		public delegate void ResizingFinishedHandler(DirectoryInfo outputDirectory);
		public event ResizingFinishedHandler OnResizingFinished;
		private readonly MainForm mainForm;
		private UpdateStatusHandler updateStatusDelegate;
		/// <summary>
		/// Takes an object that must be an IList&lt;string&gt;; otherwise it only signals
		/// completion. All events are raised through the form's BeginInvoke, so handlers run later
		/// on the form's thread.
		/// </summary>
		public void ResizePhotos(object filesObject)
		{
			this.updateStatusDelegate = new UpdateStatusHandler(this.OnResizing);
			IList<string> files = filesObject as IList<string>;
			if(files == null)
			{
				if(this.OnResizingFinished != null)
					this.mainForm.BeginInvoke(this.OnResizingFinished);
				return;
			}
			int i = 0;
			this.invalidFilesCount = 0;
			string message;
			DateTime startTime = DateTime.Now;
			DirectoryInfo outputDirectory = null;

			foreach(string file in files)
			{
				double timeLeftInSeconds;
				double timeElapsedInMilliseconds = (int)(DateTime.Now - startTime).TotalMilliseconds;
				if(i == 0)
					timeLeftInSeconds = 0;
				else
				{
					// Example: 10 files with i = 4 after 8000 ms gives 2 s per file, 7 files left
					// and 14 seconds.
					int numFilesLeft = files.Count - i + 1;
					double averageTimePerFileInSeconds = timeElapsedInMilliseconds / i / 1000;
					timeLeftInSeconds = (int)(averageTimePerFileInSeconds * numFilesLeft);
				}

				string timeLeftText;
				// Example: 130 seconds reads "2 minutes and 10 seconds". Below 120 the plural "s"
				// is dropped.
				if(timeLeftInSeconds >= 60)
					timeLeftText = string.Format("{0} minute{1} and {2} seconds", (int)(timeLeftInSeconds / 60), timeLeftInSeconds >= 120 ? "s" : string.Empty, timeLeftInSeconds % 60);
				else
					timeLeftText = timeLeftInSeconds + " seconds";

				i++;
				message = string.Format(
					"Resizing {0}\n\n{1} of {2} files ({3}%)\n\n{4} left",
					Path.GetFileName(file), i, files.Count, (int)(100.0 * i / files.Count),
					timeLeftText);
				if(this.OnResizing != null)
					this.mainForm.BeginInvoke(new UpdateStatusHandler(this.OnResizing), message, i);
				ResizeOrCopy(file, DesiredSize, this.ScaleUp);
				
				// The reported folder comes from the first file's directory, even if later files
				// sit elsewhere.
				if(outputDirectory == null)
					outputDirectory = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(file), ResizedSubDirectory));
			}

			message = "Resizing done.\n\nLook for resized pictures\nin the \"resized\" subfolder.";
			if(invalidFilesCount > 0)
				message += "\n\nThere were " + invalidFilesCount + " invalid files that were not converted.";
			if(this.OnResizing != null)
				this.mainForm.BeginInvoke(this.updateStatusDelegate, message, files.Count);
			if(this.OnResizingFinished != null)
				this.mainForm.BeginInvoke(this.OnResizingFinished, outputDirectory);
		}

		/// <summary>
		/// outputFilePath has no extension. Either the copy branch or SaveImage appends one. A file
		/// that no longer exists is skipped without counting as invalid.
		/// </summary>
		private void ResizeOrCopy(string inputFilePath, int desiredSize, bool scaleUp)
		{
			FileInfo inputFileInfo = new FileInfo(inputFilePath);
			if(!File.Exists(inputFilePath)) return;

			ImageCodecInfo inputCodec = GetEncoderInfo(inputFilePath);
			if(inputCodec == null)
			{
				// if the codec wasn't found, it's an invalid/unsupported file, skip it!
				invalidFilesCount++;
				return;
			}

            if (!Directory.Exists(inputFileInfo.Directory.FullName + Path.DirectorySeparatorChar + ResizedSubDirectory))
                Directory.CreateDirectory(inputFileInfo.Directory.FullName + Path.DirectorySeparatorChar +ResizedSubDirectory);
			string outputFilePath = inputFileInfo.DirectoryName + Path.DirectorySeparatorChar + ResizedSubDirectory + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(inputFilePath);

			Image photo;
			try
			{
				photo = Image.FromFile(inputFilePath);
			}
			catch(OutOfMemoryException)
			{
				// GDI+ can't read it as a picture: it's an invalid file, skip it!
				invalidFilesCount++;
				return;
			}

			using(photo)
			{
				Image resizedPhoto = null;
				try
				{
					try
					{
                        //Do not resize if image smaller than desired size
                        if (!scaleUp && photo.Width <= desiredSize && photo.Height <= desiredSize)
                        {
                            // Without an output codec, a small image is copied byte for byte,
                            // keeping its original extension.
                            if (this.OutputCodec == null)
                            {
                                File.Copy(inputFilePath, outputFilePath + Path.GetExtension(inputFilePath));
                                return;
                            }
                            // an output codec converts it, at its own size
                            desiredSize = Math.Max(photo.Width, photo.Height);
                        }

						int newWidth;
						int newHeight;
						// The longer side becomes desiredSize and the other keeps the ratio. For
						// example, 4000x3000 at 800 becomes 800x600. Square images take the else
						// branch.
						if(photo.Width > photo.Height)
						{
							newHeight = (int)(desiredSize * 1.0 / photo.Width * photo.Height);
							newWidth = desiredSize;
						}
						else
						{
							newWidth = (int)(desiredSize * 1.0 / photo.Height * photo.Width);
							newHeight = desiredSize;
						}
						resizedPhoto = new Bitmap(photo, newWidth, newHeight);
					}
					catch(Exception)
					{
						// If scaling fails, the original image is saved at its own size instead.
						resizedPhoto = photo;
					}

					// Copies the source metadata items onto the new bitmap one by one, so an item
					// the runtime rejects does not stop the rest.
					foreach(PropertyItem item in photo.PropertyItems)
					{
						try
						{
							resizedPhoto.SetPropertyItem(item);
						}
						catch(NotSupportedException)
						{
							// a property the runtime refuses (Mono's GDI+ on a new Bitmap) is skipped
						}
					}

					SaveImage(outputFilePath, resizedPhoto, inputCodec);
				}
				finally
				{
					if(resizedPhoto != null)
						resizedPhoto.Dispose();
				}
			}
		}

		private void SaveImage(string path, Image img, ImageCodecInfo inputCodec)
		{
			ImageCodecInfo codec;
			if(this.OutputCodec != null)
				codec = this.OutputCodec;
			else
				codec = inputCodec;

			// The extension comes from the codec's format description, with TIFF and JPEG
			// shortened to tif and jpg. Other formats use their description as is.
			string extension = codec.FormatDescription.ToLower();
			if(extension == "tiff")
				extension = "tif";
			if(extension == "jpeg")
				extension = "jpg";

			// Quality parameters apply only to jpg output. Other formats are saved with no encoder
			// parameters.
			img.Save(path + "." + extension, codec, extension == "jpg" ? this.jpgEncodingQuality : null);
		}

		public static ImageCodecInfo GetEncoderInfo(string fileName)
		{
			// The lookup is case-insensitive because both the map keys and this extension are
			// upper-cased. An unmatched extension returns null, which callers treat as invalid.
			string extension = Path.GetExtension(fileName).ToUpper();
			if(extensionToCodecMap.ContainsKey(extension))
				return extensionToCodecMap[extension];
			else
				return null;
		}
	}
}
