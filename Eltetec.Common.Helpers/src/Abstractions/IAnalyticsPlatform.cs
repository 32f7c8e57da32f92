/*
 * Declares a contract with one parameterless Init method and no result.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IAnalyticsPlatform
    {
        void Init();
    }
}
