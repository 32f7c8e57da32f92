/*
 * Wraps a platform surface object together with its size, and raises SizeChangeHandler with itself
 * each time Size is assigned, even when the value is unchanged.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	public class VideoSurfaceHolder
	{
		public object Surface { get; private set; }

		Size _size;
		public Size Size
		{
			get { return _size; }
			set
			{
				this._size = value;
				SizeChangeHandler?.Invoke(this);
			}
		}

		public delegate void SizeChanged(VideoSurfaceHolder surface);
		public event SizeChanged SizeChangeHandler;

		public VideoSurfaceHolder(object surface)
		{
			Surface = surface;
		}
	}
}
