/*
 * Recruiter account entity whose equality rests on Id alone, with ==, != and GetHashCode following
 * Equals. It also holds a Builder and the login failure types. The Builder defaults both usage
 * rights to true, and LoginErrorException carries a LoginError whose ErrorType names the failure.
 */
using System;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// One recruiter account (a user within one client). Two instances are equal when their Id is,
    /// since the same recruiter comes back from separate mappings (login, comments, evaluations).
    /// </summary>
    public class RecruiterEntity : Entity
    {
        public int Id { get; set; }
        public string Token { get; set; }
        public DateTime TokenExpirationDate { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Acl { get; set; }
        public string Local { get; set; }
        public ClientEntity Client { get; set; }
        public bool CanUseOffline { get; set; }
        public bool CanUseMobile { get; set; }
        public bool AnonymizeAnalytics { get; set; }

        public RecruiterEntity() { }

        public override bool Equals(object obj)
        {
            // Token, Name and the rest are ignored: two objects with Id 7 are equal even if one
            // holds a different token. A null obj, or one of another type, gives false.
            return obj is RecruiterEntity other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            // Hashes the same Id that Equals compares, so equal objects share a hash code in
            // dictionaries and sets.
            return Id.GetHashCode();
        }

        public static bool operator ==(RecruiterEntity left, RecruiterEntity right)
        {
            // ReferenceEquals avoids calling == recursively. null == null is true and null == x is
            // false; otherwise Equals decides.
            if (ReferenceEquals(left, null))
            {
                return ReferenceEquals(right, null);
            }

            return left.Equals(right);
        }

        public static bool operator !=(RecruiterEntity left, RecruiterEntity right)
        {
            return !(left == right);
        }

        /// <summary>
        /// CanUseOffline and CanUseMobile default to true: they are only set when the server sends
        /// the client's security flags.
        /// </summary>
        public class Builder
        {
            public int Id { get; set; }
            public string Token { get; set; }
            public DateTime TokenExpirationDate { get; set; }
            public string Name { get; set; }
            public string Email { get; set; }
            public string Acl { get; set; }
            public string Local { get; set; }
            public ClientEntity Client { get; set; }
            /// <summary>
            /// A built entity has both rights true unless the caller sets them false; an entity
            /// made with new RecruiterEntity() starts with both false.
            /// </summary>
            public bool CanUseOffline { get; set; } = true;
            public bool CanUseMobile { get; set; } = true;
            public bool AnonymizeAnalytics { get; set; }

            public RecruiterEntity Build()
            {
                return new RecruiterEntity
                {
                    Id = Id,
                    Token = Token,
                    TokenExpirationDate = TokenExpirationDate,
                    Name = Name,
                    Email = Email,
                    Acl = Acl,
                    Local = Local,
                    Client = Client,
                    CanUseOffline = CanUseOffline,
                    CanUseMobile = CanUseMobile,
                    AnonymizeAnalytics = AnonymizeAnalytics
                };
            }
        }

        public class LoginError
        {
            public enum ErrorType
            {
                /// <summary>
                /// UNKNOWN is 0 and so the default ErrorType.
                /// </summary>
                UNKNOWN,
                BLOCKED,
                NETWORK_ERROR,
                BAD_LOGIN,
                SECURITY_ERROR
            }

            public ErrorType Type { get; private set; }

            public LoginError(ErrorType type)
            {
                Type = type;
            }
        }

        public class LoginErrorException : Exception
        {
            public LoginError Error { get; private set; }

            /// <summary>
            /// The message names the type, e.g. "Login error: BAD_LOGIN"; with a null error it ends
            /// after the colon, and Error is null.
            /// </summary>
            public LoginErrorException(LoginError error) : base("Login error: " + error?.Type)
            {
                Error = error;
            }
        }
    }
}
