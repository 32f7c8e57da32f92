// Stand-in for FFImageLoading.Work.ITransformation (Xamarin.FFImageLoading, not served here): marks the data a renderer applies to an image.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
