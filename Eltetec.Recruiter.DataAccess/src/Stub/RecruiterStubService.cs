/*
 * Serves fixed recruiter data without any remote calls, so callers of IRecruiterService get
 * predictable results. Login accepts any credentials where the email equals the password. Login,
 * token login and the sibling lookup answer after a three-second delay, and every other call
 * completes at once. Forgotten-password and logout do nothing beyond completing, and LogConnection
 * always reports true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.Stub;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.Stub
{
    /// <summary>
    /// The attribute pairs this class with IRecruiterService and StubDataProvider; the provider is
    /// only handed to the base class.
    /// </summary>
    [DataAccessService(typeof(IRecruiterService), typeof(StubDataProvider))]
    public class RecruiterStubService : DataService<StubDataProvider>, IRecruiterService
    {
        public RecruiterStubService(StubDataProvider provider) : base(provider)
        {

        }

        /// <summary>
        /// Echoes the given token back inside a fixed recruiter; no other field depends on the
        /// argument.
        /// </summary>
        public async Task<RecruiterEntity> FetchRecruiter(string token)
        {
            return await Task.Run(() =>
            {
                return new RecruiterEntity.Builder()
                {
                    Id = 12,
                    Token = token,
                    Email = "marge@mail.example",
                    Client = new ClientEntity(1, "ClientName", "Group", "CsmName")
                }.Build();
            });
        }

        public async Task SendEmailForgot(string email)
        {
            await Task.Run(() =>
            {
                return;
            });
        }

        public async Task<RecruiterEntity> Login(string email, string password, int? clientId = null)
        {
            // Credentials are accepted only when both strings are equal, e.g. email "a@b" with
            // password "a@b"; clientId is ignored.
            if (email == password)
            {
                return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith((arg) =>
                {
                    return new RecruiterEntity.Builder()
                    {
                        Id = 12,
                        Token = "superToken",
                        TokenExpirationDate = DateTime.Now,
                        Client = new ClientEntity(1, "ClientName", "Group", "CsmName")
                    }.Build();
                });
            }

            // Because the method is async, this exception is stored in the returned task and
            // surfaces when the caller awaits it, with no delay.
            throw new RecruiterEntity.LoginErrorException(new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.BAD_LOGIN));
        }

        /// <summary>
        /// Both arguments are ignored; the result is the same recruiter a successful Login returns.
        /// </summary>
        public async Task<RecruiterEntity> LoginWithToken(string token, int clientId)
        {
            return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith((arg) =>
            {
                return new RecruiterEntity.Builder()
                {
                    Id = 12,
                    Token = "superToken",
                    TokenExpirationDate = DateTime.Now,
                    Client = new ClientEntity(1, "ClientName", "Group", "CsmName")
                }.Build();
            });
        }

        public async Task Logout(string token, int recruiterId)
        {
            await Task.Run(() =>
            {
                return;
            });
        }

        public async Task<List<RecruiterEntity>> GetSiblings(string token)
        {
            return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith((arg) =>
            {
                return new List<RecruiterEntity>()
                {
                    new RecruiterEntity.Builder()
                    {
                        // This sibling has no Id set and belongs to client 2, unlike the other
                        // returned recruiters.
                        Token = "superToken",
                        TokenExpirationDate = DateTime.Now,
                        Client = new ClientEntity(2, "ClientName2", "Group", "CsmName")
                    }.Build()
                };
            });
        }

        public async Task<bool> LogConnection(string token)
        {
            await Task.Run(() =>
            {
                return;
            });

            return true;
        }
    }
}
