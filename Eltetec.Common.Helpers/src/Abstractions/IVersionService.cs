/*
 * Exposes current and public versions, both as VersionNumber values and as strings.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IVersionService
    {
        VersionNumber GetCurrent();
        VersionNumber GetCurrentPublic();

        string Version { get; }
        string VersionPublic { get; }
    }
}
