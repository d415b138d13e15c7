// A small stand-in for the Windows library SusieCSharp (pictures decoded by Susie plug-ins),
// written for this program's callers. It is not the real library: it has no plug-ins and
// decodes what GDI+ reads.
using System;
using System.Drawing;

namespace SusieCSharp
{
	public class Susie
	{
		/// <summary>
		/// The formats GDI+ reads, as a file-dialog filter ("description|patterns|...").
		/// </summary>
		public string Filter
		{
			get
			{
				return "Bitmap (*.bmp;*.dib)|*.bmp;*.dib"
					+ "|JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif"
					+ "|GIF (*.gif)|*.gif|PNG (*.png)|*.png|TIFF (*.tif;*.tiff)|*.tif;*.tiff"
					+ "|Icon (*.ico)|*.ico|Metafile (*.emf;*.wmf)|*.emf;*.wmf";
			}
		}

		/// <summary>
		/// The picture of file as a new Bitmap (the file is not kept open), or null when it
		/// cannot be decoded.
		/// </summary>
		public Bitmap GetPicture(string file)
		{
			try
			{
				using (Image image = Image.FromFile(file))
					return new Bitmap(image);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
