/*
 * Opens a named file from the app's assets, decodes it to a bitmap and returns its width and
 * height as a Size.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Droid.Helpers
{
	public class ImageHelper :
		IImageHelper
	{
		#region Public Methods and Operators

		public Size SizeForImage(string name)
		{
			try
			{
				var assets = Application.Context.Assets;
				using (System.IO.Stream stream = assets.Open(name))
				{
					Bitmap bitmap = BitmapFactory.DecodeStream(stream);
					var size = new Size(bitmap.Width, bitmap.Height);
					bitmap.Dispose();
					return size;
				}
			}
			catch (System.Exception)
			{
				// Any exception, such as a missing asset or a null bitmap from an undecodable
				// stream, yields an empty Size.
				return Size.CreateEmpty();
			}
		}
		#endregion
	}
}
