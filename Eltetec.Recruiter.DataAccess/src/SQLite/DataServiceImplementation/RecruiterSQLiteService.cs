/*
 * Serves recruiter data from the SQLite provider. The constructor starts creating the recruiter
 * table. GetSiblings and LoginWithToken read every stored recruiter row and map it to an entity,
 * while Login builds an entity from its arguments without reading storage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
    [DataAccessService(typeof(IRecruiterService), typeof(SQLiteDataProvider))]
    public class RecruiterSQLiteService : SQLiteService, IRecruiterService
    {
        public RecruiterSQLiteService(SQLiteDataProvider provider) : base(provider)
        {
            // Table creation is not awaited, so the constructor can return before the table
            // exists. A failure is only written to the debug log and never reaches the caller.
            Provider.CreateTableForType<Recruiter.DataAccess.SQLite.DTO.Recruiter>().ContinueWith(arg => {
                if(arg.IsFaulted)
                    Logger.Debug(arg.Exception.ToString());
            });
        }

        public async Task<List<RecruiterEntity>> GetSiblings(string token)
        {
            // Every stored recruiter row is returned, each converted with ToEntity, in the order
            // the provider yields them.
            return (await Provider.GetAll<DTO.Recruiter>()).Select(dto =>{
                return dto.ToEntity();
            }).ToList();
        }
        
        public async Task<bool> LogConnection(string token)
        {
            return true;
            
        }

        public async Task<RecruiterEntity> Login(string email, string password, int? clientId = null)
        {
            // A null clientId becomes client id 0, so Login(email, password) yields a client with
            // id 0 and empty strings for its other three fields.
            return new RecruiterEntity.Builder()
            {
                Email = email,
                Client = new ClientEntity(clientId.HasValue ? clientId.Value : 0, "", "",""),
            }.Build();
        }

        public async Task<RecruiterEntity> LoginWithToken(string token, int clientId)
        {
            // First throws InvalidOperationException when no recruiter row has the given client
            // id. When several match, the first one the provider returns is used.
            return (await Provider.GetAll<Recruiter.DataAccess.SQLite.DTO.Recruiter>()).First(dto => dto.ClientId == clientId).ToEntity();
            
        }

        public async Task Logout(string token, int recruiterId)
        {
         
        }
    }
}
