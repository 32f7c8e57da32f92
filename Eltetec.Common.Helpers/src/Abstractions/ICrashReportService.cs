/*
 * Contract for an Initialize step plus string key/value tags; SentryService in this library
 * implements it.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface ICrashReportService
    {
        void Initialize();
        void AddTag(string key, string value);
    }
}
