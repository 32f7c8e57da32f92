/*
 * Declares a high-density screen query and a separate check method with no result.
 */
namespace Eltetec.Common.Helpers
{
    public interface IDensityHelper
    {
        bool IsHighDensityScreen();
        void CheckHighDensityScreen();
    }
}
