// Stand-in for the recruiting web server (and for the remote configuration and translation hosts): its in-memory state, loaded from the seed file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RecruitingApi
{
    public class Client
    {
        public int Id;
        public string Name, Group, Csm;
        public bool Offline = true, Mobile = true, MixpanelDirectIdentification;
    }

    /// <summary>
    /// A recruiter account: one per client of a user. Acl "viewer" may read but not evaluate.
    /// </summary>
    public class Account
    {
        public int Id, ClientId, Connections;
        public string Name, Acl = "recruiter";
        public DateTimeOffset? LastConnection;
        [JsonIgnore] public User User;
    }

    public class User
    {
        public string Email, Password, Locale = "en_GB";
        public bool Blocked;
        public List<Account> Accounts = new();
    }

    public class Criterion { public int Id, Order; public string Label; }

    public class Choice { public int Id, Score; public string Name; }

    /// <summary>
    /// Type is video, text, date or choice; a choice with MaxChoices 1 is a single choice.
    /// </summary>
    public class Question { public int Id, MaxChoices; public string Name, Type; public List<Choice> Choices = new(); }

    public class Campaign
    {
        public int Id, ClientId, AnswerPeriod;
        public string Name, Locale, Status = "active";
        public bool Matching;
        public DateTimeOffset LaunchDate;
        public List<Criterion> Criteria = new();
        public List<Question> Questions = new();
    }

    /// <summary>
    /// Value is the text, the date as shown, or the video file name (or URL); Choices are the selected choice ids.
    /// </summary>
    public class Answer { public int Id, QuestionId; public string Value; public List<int> Choices = new(); public bool Opened; }

    /// <summary>
    /// File names a file of the server (or a URL); Id is the requisite, FileId the uploaded file.
    /// </summary>
    public class Requisite { public int Id, FileId; public string Name, Initials, File; public bool Uploaded; }

    public class Application
    {
        public int Id, CampaignId, CandidateId;
        public string FirstName, LastName, Email, Phone, Avatar, Folder = "ongoing";
        public bool Read, Available = true;
        public DateTimeOffset ValidatedAt, UpdatedAt;
        public List<Answer> Answers = new();
        public List<Requisite> Requisites = new();
    }

    public class Comment { public int Id, ApplicationId, RecruiterId; public string Content; public DateTimeOffset Date; }

    /// <summary>
    /// Value is "up" or "down"; one per application and recruiter.
    /// </summary>
    public class Opinion { public int ApplicationId, RecruiterId; public string Value; }

    /// <summary>
    /// Keyed by candidate, recruiter and criterion id; Value is 1 to 5 stars.
    /// </summary>
    public class Evaluation { public int CandidateId, RecruiterId, CriterionId, Value; public DateTimeOffset Date; }

    public class Page { public int Order; public string Content; }

    public class Bulletin { public int Id; public string Title, Locale; public DateTimeOffset ActivatedAt; public List<Page> Pages = new(); }

    public class RemoteConfig { public bool Maintenance; public string MinVersion, StoreUrl, PasswordRecoveryUrl; }

    /// <summary>
    /// Everything the server knows. Lock on it while reading or changing it from outside a request.
    /// </summary>
    public class State
    {
        public int TokenTtlDays = 30;
        public List<Client> Clients = new();
        public List<User> Users = new();
        public List<Campaign> Campaigns = new();
        public List<Application> Applications = new();
        public List<Comment> Comments = new();
        public List<Opinion> Opinions = new();
        public List<Evaluation> Evaluations = new();
        public Bulletin Bulletin;
        public RemoteConfig Config = new();
        /// <summary>locale (en-GB) → key → text.</summary>
        public Dictionary<string, Dictionary<string, string>> Translations = new();
        /// <summary>recruiter id → locale → key → text, laid over Translations.</summary>
        public Dictionary<int, Dictionary<string, Dictionary<string, string>>> RecruiterTranslations = new();
        /// <summary>file name → content (base64 in the seed), served at files/{name}.</summary>
        public Dictionary<string, byte[]> Files = new();
        /// <summary>Issued tokens: token → account and expiry.</summary>
        [JsonIgnore] public Dictionary<string, (Account Account, DateTimeOffset Expires)> Tokens = new();
        int lastCommentId;

        static readonly JsonSerializerOptions SeedOptions = new()
        {
            IncludeFields = true,
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        public static State Load(string path)
        {
            State state = JsonSerializer.Deserialize<State>(File.ReadAllText(path), SeedOptions);
            foreach (User user in state.Users)
            {
                user.Accounts.ForEach(a => a.User = user);
            }

            foreach (Application application in state.Applications.Where(a => a.UpdatedAt == default))
            {
                application.UpdatedAt = application.ValidatedAt;
            }

            return state;
        }

        /// <summary>Now, to the second (dates travel without fractions).</summary>
        public static DateTimeOffset Now
        {
            get
            {
                DateTimeOffset now = DateTimeOffset.Now;
                return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            }
        }

        public IEnumerable<Account> Accounts => Users.SelectMany(u => u.Accounts);

        public Account FindAccount(int id) => Accounts.FirstOrDefault(a => a.Id == id);

        public Client FindClient(int id) => Clients.FirstOrDefault(c => c.Id == id);

        public Campaign FindCampaign(int id) => Campaigns.FirstOrDefault(c => c.Id == id);

        public int ClientOf(Application application) => FindCampaign(application.CampaignId)?.ClientId ?? -1;

        /// <summary>A comment id never given before, even to a deleted comment.</summary>
        public int NewCommentId() => lastCommentId = Math.Max(lastCommentId, Comments.Select(c => c.Id).DefaultIfEmpty(0).Max()) + 1;

        public string Issue(Account account)
        {
            string token = $"tok-{account.Id}-{Guid.NewGuid():N}";
            Tokens[token] = (account, Now.AddDays(TokenTtlDays));
            return token;
        }

        /// <summary>Records a change: updated_at moves forward, at least by a second.</summary>
        public void Touch(Application application)
        {
            DateTimeOffset now = Now;
            application.UpdatedAt = now > application.UpdatedAt ? now : application.UpdatedAt.AddSeconds(1);
        }
    }
}
