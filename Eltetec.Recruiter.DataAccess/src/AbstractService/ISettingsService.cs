/*
 * Declares reading and updating settings; neither call takes a session token.
 */
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface ISettingsService : IBusinessService
    {
        Task<SettingsEntity> GetSettings();

        Task<bool> UpdateSettings(SettingsEntity settings);
    }
}
