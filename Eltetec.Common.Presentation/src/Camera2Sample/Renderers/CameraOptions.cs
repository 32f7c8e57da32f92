/*
 * Names the two cameras; Rear, declared first, is the default.
 */
namespace Camera2Sample.Renderers
{
    public enum CameraOptions
    {
        Rear,
        Front
    }
}
