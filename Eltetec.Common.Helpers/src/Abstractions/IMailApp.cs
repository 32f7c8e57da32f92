/*
 * Declares starting a new mail addressed to one recipient string.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IMailApp
    {
        void StartNewMail(string recipient);
    }
}
