// Stand-in for the recruiting web server (and for the remote configuration and translation hosts): start, routes and JSON (routes listed in Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace RecruitingApi
{
    /// <summary>
    /// A running server: BaseUrl ends with "/" (the API base); ConfigUrl and TranslationUrl are the other two hosts.
    /// </summary>
    public sealed class RecruitingHost : IDisposable
    {
        bool stopped;

        internal RecruitingHost(WebApplication app, State state, string baseUrl)
        {
            App = app;
            State = state;
            BaseUrl = baseUrl;
        }

        public WebApplication App { get; private set; }

        public State State { get; }

        public string BaseUrl { get; }

        public string ConfigUrl => BaseUrl + "config.json";

        public string TranslationUrl => BaseUrl + "translation";

        public void Stop()
        {
            if (!stopped)
            {
                stopped = true;
                App.StopAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Starts a stopped server again on the same address with the same state (the server back after an outage).
        /// </summary>
        public void Start()
        {
            if (stopped)
            {
                ((IDisposable)App).Dispose();
                App = RecruitingServer.Listen(new[] { "--urls", BaseUrl.TrimEnd('/') }, State);
                stopped = false;
            }
        }

        public void Dispose()
        {
            Stop();
            ((IDisposable)App).Dispose();
        }
    }

    public static class RecruitingServer
    {
        /// <summary>
        /// Starts on a free port of 127.0.0.1, with the given seed (default: seed.json beside the program).
        /// </summary>
        public static RecruitingHost Start(string seedPath = null) => Start(new[] { "--urls", "http://127.0.0.1:0" }, seedPath);

        /// <summary>
        /// Starts with command-line arguments (--urls URL, --seed PATH) and returns once listening.
        /// </summary>
        public static RecruitingHost Start(string[] args, string seedPath = null)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            State state = State.Load(seedPath ?? builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            WebApplication app = Listen(args, state);
            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new RecruitingHost(app, state, address.TrimEnd('/') + "/");
        }

        /// <summary>
        /// Serves the routes over the given state and returns once listening.
        /// </summary>
        internal static WebApplication Listen(string[] args, State state)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            app.UsePathBase("/v1");
            app.UseRouting();
            new Routes(state).Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }
    }

    /// <summary>A failed request: status code and error name, sent as {"error": name}.</summary>
    sealed class Fail : Exception
    {
        public Fail(int code, string error) : base(error) => Code = code;

        public int Code { get; }
    }

    /// <summary>One request: the caller's account and token, and its parameters (route, form, then query).</summary>
    sealed class Call
    {
        public HttpRequest Request;
        public IFormCollection Form;
        public Account Me;
        public string Token;

        public string this[string key] => Request.RouteValues.TryGetValue(key, out object route) ? route?.ToString() ?? ""
            : Form != null && Form.TryGetValue(key, out var value) ? value.ToString() : Request.Query[key].ToString();

        public int? Int(string key) => this[key] == "" ? null : int.TryParse(this[key], out int i) ? i : throw new Fail(400, "bad_" + key);

        public int Need(string key) => Int(key) ?? throw new Fail(400, "missing_" + key);

        public string Base => $"{Request.Scheme}://{Request.Host}{Request.PathBase}/";
    }

    sealed class Routes
    {
        static readonly JsonSerializerOptions Out = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly string[] Folders = { "ongoing", "shortlisted", "archived" };
        readonly State S;

        public Routes(State state) => S = state;

        static IResult Json(object body, int code = 200) => Results.Json(body, Out, statusCode: code);

        static string D(DateTimeOffset date) => date.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);

        public void Map(WebApplication app)
        {
            Api(app, "GET", "/", c => Json(new { service = "recruiting stand-in", clients = S.Clients.Count, applications = S.Applications.Count }), false);

            // Accounts
            Api(app, "POST", "recruiter/login", Login, false);
            Api(app, "POST", "recruiter/login_with_token", c => Session(c, c.Me.User.Accounts.FirstOrDefault(a => a.ClientId == c.Need("client_id")) ?? throw new Fail(403, "no_account_for_client")));
            Api(app, "POST", "recruiter/logout", c =>
            {
                if (c.Int("recruiter_id") is int id && id != c.Me.Id) throw new Fail(403, "other_recruiter");
                S.Tokens.Remove(c.Token);
                return Json(new { });
            });
            Api(app, "GET", "recruiter/siblings", c => Json(new { recruiters = c.Me.User.Accounts.Select(a => Recruiter(a, a == c.Me ? c.Token : null)) }));
            Api(app, "POST", "recruiter/log_connection", c =>
            {
                c.Me.Connections++;
                c.Me.LastConnection = State.Now;
                return Json(new { });
            });

            // Applications
            Api(app, "GET", "application/list.json", List);
            Api(app, "GET", "application/{application_id:int}", c => Json(new { application = Details(c, Mine(c, FindApp(c.Need("application_id")))) }));
            Api(app, "GET", "application/last_update", c =>
            {
                var items = c.Request.Query["id[]"].Select(text => int.TryParse(text, out int id) ? FindApp(id) is Application a && S.ClientOf(a) == c.Me.ClientId
                    ? new { id, updated_at = D(a.UpdatedAt) } : new { id, updated_at = (string)null } : throw new Fail(400, "bad_id")).ToList();
                return Json(new { total = items.Count, applications = items });
            });
            Api(app, "POST", "application/change_folder", c =>
            {
                Application a = Mine(c, FindApp(c.Need("application_id")));
                string folder = Folders.Contains(c["folder"]) ? c["folder"] : throw new Fail(400, "bad_folder");
                if (a.Folder != folder)
                {
                    a.Folder = folder;
                    S.Touch(a);
                }

                return Json(new { });
            });
            Api(app, "GET", "candidate/can_evaluate", c => Json(new { can_evaluate = Mine(c, ByCandidate(c.Need("id"))) != null && c.Me.Acl != "viewer" }));
            Api(app, "POST", "candidate/opened", c =>
            {
                Application a = Mine(c, ByCandidate(c.Need("candidate_id")));
                bool changed = !a.Read;
                if (c.Int("question_id") is int questionId && questionId != -1)
                {
                    if (!S.FindCampaign(a.CampaignId).Questions.Any(q => q.Id == questionId)) throw new Fail(404, "unknown_question");
                    if (a.Answers.FirstOrDefault(x => x.QuestionId == questionId) is Answer answer && !answer.Opened) changed = answer.Opened = true;
                }

                a.Read = true;
                if (changed) S.Touch(a);
                return Json(new { });
            });

            // Comments, opinions, evaluations
            Api(app, "GET", "comment/list", c => Json(new { comments = S.Comments.Where(x => x.ApplicationId == Mine(c, FindApp(c.Need("application_id"))).Id).OrderBy(x => x.Date).Select(CommentJson) }));
            Api(app, "POST", "comment/add", c =>
            {
                Application a = Writable(c, FindApp(c.Need("application_id")));
                string content = c["content"].Trim() is { Length: > 0 } text ? text : throw new Fail(400, "missing_content");
                var comment = new Comment { Id = S.NewCommentId(), ApplicationId = a.Id, RecruiterId = c.Me.Id, Content = content, Date = State.Now };
                S.Comments.Add(comment);
                S.Touch(a);
                return Json(new { commentary = CommentJson(comment) });
            });
            Api(app, "POST", "comment/update", c =>
            {
                Comment comment = OwnComment(c);
                comment.Content = c["content"].Trim() is { Length: > 0 } text ? text : throw new Fail(400, "missing_content");
                S.Touch(FindApp(comment.ApplicationId));
                return Json(new { });
            });
            Api(app, "POST", "comment/delete", c =>
            {
                Comment comment = OwnComment(c);
                S.Comments.Remove(comment);
                S.Touch(FindApp(comment.ApplicationId));
                return Json(new { });
            });
            Api(app, "POST", "opinion/add", c =>
            {
                Application a = Writable(c, FindApp(c.Need("application_id")));
                string value = c["value"] switch { "up" or "1" or "+1" => "up", "down" or "-1" => "down", _ => throw new Fail(400, "bad_value") };
                S.Opinions.RemoveAll(o => o.ApplicationId == a.Id && o.RecruiterId == c.Me.Id);
                S.Opinions.Add(new Opinion { ApplicationId = a.Id, RecruiterId = c.Me.Id, Value = value });
                S.Touch(a);
                return Json(new { });
            });
            Api(app, "POST", "opinion/delete", c =>
            {
                Application a = Writable(c, FindApp(c.Need("application_id")));
                if (S.Opinions.RemoveAll(o => o.ApplicationId == a.Id && o.RecruiterId == c.Me.Id) > 0) S.Touch(a);
                return Json(new { });
            });
            Api(app, "POST", "evaluation/add", c =>
            {
                Application a = Writable(c, ByCandidate(c.Need("candidate_id")));
                int criterion = c.Need("criterion_id"), value = c.Need("value");
                if (!S.FindCampaign(a.CampaignId).Criteria.Any(x => x.Id == criterion)) throw new Fail(400, "unknown_criterion");
                if (value < 1 || value > 5) throw new Fail(400, "bad_value");
                S.Evaluations.RemoveAll(e => e.CandidateId == a.CandidateId && e.RecruiterId == c.Me.Id && e.CriterionId == criterion);
                S.Evaluations.Add(new Evaluation { CandidateId = a.CandidateId, RecruiterId = c.Me.Id, CriterionId = criterion, Value = value, Date = State.Now });
                S.Touch(a);
                return Json(new { });
            });
            Api(app, "POST", "evaluation/delete", c =>
            {
                Application a = Writable(c, ByCandidate(c.Need("candidate_id")));
                int criterion = c.Need("criterion_id");
                if (S.Evaluations.RemoveAll(e => e.CandidateId == a.CandidateId && e.RecruiterId == c.Me.Id && e.CriterionId == criterion) > 0) S.Touch(a);
                return Json(new { });
            });

            // Bulletin, campaigns
            Api(app, "GET", "bulletin/last", c => Json(new
            {
                bulletin_content = S.Bulletin is Bulletin b ? new
                {
                    title = b.Title,
                    page = (string)null,
                    locale = b.Locale,
                    bulletin = new { id = b.Id, activatedAt = D(b.ActivatedAt), hasMore = false },
                    bulletin_content_pages = b.Pages.OrderBy(p => p.Order).Select(p => new { order = p.Order, content = p.Content })
                } : null
            }));
            Api(app, "GET", "campaign/last", c => Json(new
            {
                campaigns = S.Campaigns.Where(k => k.ClientId == c.Me.ClientId && (c["status"] == "" || k.Status == c["status"])).OrderByDescending(k => k.LaunchDate).Take(c.Int("limit") ?? 5)
                    .Select(k => new { id = k.Id, name = k.Name, status = k.Status, launchDate = D(k.LaunchDate), answerPeriod = k.AnswerPeriod, locale = k.Locale, externalData = (string)null })
            }));

            // Remote configuration, translations, files
            Api(app, "GET", "config.json", c => Json(new
            {
                maintenance = S.Config.Maintenance,
                min_version = S.Config.MinVersion,
                need_update = Version.TryParse(c["version"], out Version current) && Version.TryParse(S.Config.MinVersion, out Version min) && current < min,
                store_url = S.Config.StoreUrl,
                password_recovery_url = S.Config.PasswordRecoveryUrl
            }), false);
            Api(app, "GET", "translation", Translation, false);
            Api(app, "GET", "files/{name}", c =>
            {
                if (!S.Files.TryGetValue(c["name"], out byte[] bytes)) throw new Fail(404, "no_file");
                return Results.Bytes(bytes, new FileExtensionContentTypeProvider().TryGetContentType(c["name"], out string type) ? type : "application/octet-stream", enableRangeProcessing: true);
            }, false);
        }

        /// <summary>Maps a route: reads the form, then under the state lock checks the apikey (401) and answers; a Fail becomes its status.</summary>
        void Api(WebApplication app, string method, string pattern, Func<Call, IResult> handler, bool auth = true)
        {
            app.MapMethods(pattern, new[] { method }, async (HttpContext context) =>
            {
                var call = new Call { Request = context.Request, Token = context.Request.Headers["apikey"].ToString() };
                try
                {
                    call.Form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
                    lock (S)
                    {
                        if (auth)
                        {
                            call.Me = S.Tokens.TryGetValue(call.Token, out var entry) && entry.Expires > DateTimeOffset.Now && !entry.Account.User.Blocked
                                ? entry.Account : throw new Fail(401, "unauthorized");
                        }

                        return handler(call);
                    }
                }
                catch (Fail fail)
                {
                    return Json(new { error = fail.Message }, fail.Code);
                }
                catch (Exception e)
                {
                    return Json(new { error = e.Message }, 500);
                }
            });
        }

        IResult Login(Call c)
        {
            if (c["email"] == "" || c["password"] == "") throw new Fail(400, "missing_credentials");
            User user = S.Users.FirstOrDefault(u => string.Equals(u.Email, c["email"].Trim(), StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != c["password"]) throw new Fail(401, "bad_login");
            if (user.Blocked) throw new Fail(403, "blocked");
            int? clientId = c.Int("client_id");
            return Session(c, user.Accounts.FirstOrDefault(a => clientId == null || a.ClientId == clientId) ?? throw new Fail(404, "no_account_for_client"));
        }

        IResult Session(Call c, Account account)
        {
            string token = S.Issue(account);
            return Json(new { token, ttl = D(S.Tokens[token].Expires), recruiter = Recruiter(account, token) });
        }

        object Recruiter(Account a, string token)
        {
            Client client = S.FindClient(a.ClientId);
            var json = new Dictionary<string, object>
            {
                ["id"] = client.Id,
                ["name"] = client.Name,
                ["mixpanelDirectIdentification"] = client.MixpanelDirectIdentification,
                ["security"] = new { offline = client.Offline, mobile = client.Mobile }
            };
            if (client.Group != null) json["group"] = new { name = client.Group };
            if (client.Csm != null) json["license"] = new { manager = new { name = client.Csm } };
            return new { id = a.Id, name = a.Name, token, acl = a.Acl, user = new { email = a.User.Email, locale = a.User.Locale }, client = json };
        }

        object Author(int recruiterId) => new { id = recruiterId, name = S.FindAccount(recruiterId)?.Name ?? "" };

        object CommentJson(Comment x) => new { id = x.Id, content = x.Content, date = D(x.Date), recruiter = Author(x.RecruiterId) };

        Application FindApp(int id) => S.Applications.FirstOrDefault(a => a.Id == id);

        Application ByCandidate(int id) => S.Applications.FirstOrDefault(a => a.CandidateId == id);

        /// <summary>The application if the caller's client owns it: 404 when unknown, 403 when another client's.</summary>
        Application Mine(Call c, Application a) => a == null ? throw new Fail(404, "not_found") : S.ClientOf(a) != c.Me.ClientId ? throw new Fail(403, "forbidden") : a;

        Application Writable(Call c, Application a) => c.Me.Acl == "viewer" ? throw new Fail(403, "read_only") : Mine(c, a);

        Comment OwnComment(Call c)
        {
            Comment comment = S.Comments.FirstOrDefault(x => x.Id == c.Need("comment_id")) ?? throw new Fail(404, "no_comment");
            Mine(c, FindApp(comment.ApplicationId));
            return comment.RecruiterId == c.Me.Id ? comment : throw new Fail(403, "not_author");
        }

        string FileUrl(Call c, string name) => string.IsNullOrEmpty(name) ? null : name.Contains("://") ? name : c.Base + "files/" + Uri.EscapeDataString(name);

        IResult List(Call c)
        {
            IEnumerable<Application> mine = S.Applications.Where(a => S.ClientOf(a) == c.Me.ClientId);
            if (c["offset_date"] != "")
            {
                // Sent as local time with a +hhmm offset; a '+' decoded as a space is put back.
                string text = Regex.Replace(c["offset_date"].Trim().Replace(' ', '+'), @"([+-]\d\d)(\d\d)$", "$1:$2");
                if (!DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset since)) throw new Fail(400, "bad_offset_date");
                mine = mine.Where(a => a.ValidatedAt > since);
            }
            else
            {
                mine = c["filter"] switch { "" or "all" => mine, "new" => mine.Where(a => !a.Read), _ => throw new Fail(400, "bad_filter") };
                if (c["folder"] != "") mine = Folders.Contains(c["folder"]) ? mine.Where(a => a.Folder == c["folder"]) : throw new Fail(400, "bad_folder");
                foreach (string term in c["search"].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    mine = mine.Where(a => $"{a.FirstName} {a.LastName} {a.Email} {S.FindCampaign(a.CampaignId)?.Name}".Contains(term, StringComparison.OrdinalIgnoreCase));
                }
            }

            List<Application> all = mine.OrderByDescending(a => a.ValidatedAt).ThenByDescending(a => a.Id).ToList();
            int offset = c.Int("offset") ?? 0, limit = c.Int("limit") ?? (c["offset_date"] != "" ? all.Count : 20);
            if (offset < 0 || limit < 0) throw new Fail(400, "bad_paging");
            return Json(new { total = all.Count, applications = all.Skip(offset).Take(limit).Select(a => ListItem(c, a)) });
        }

        object ListItem(Call c, Application a) => new
        {
            id = a.Id,
            read = a.Read,
            folder = a.Folder,
            avatar = FileUrl(c, a.Avatar),
            updated_at = D(a.UpdatedAt),
            user = new { first_name = a.FirstName, last_name = a.LastName, email = a.Email, phone = a.Phone },
            candidate = new { id = a.CandidateId, validated_at = D(a.ValidatedAt) },
            campaign = new { name = S.FindCampaign(a.CampaignId).Name }
        };

        object Details(Call c, Application a)
        {
            Campaign campaign = S.FindCampaign(a.CampaignId);
            var questions = campaign.Questions.Select(q =>
            {
                Answer answer = a.Answers.FirstOrDefault(x => x.QuestionId == q.Id);
                bool video = q.Type == "video";
                return new
                {
                    id = q.Id,
                    name = q.Name,
                    answer_type = q.Type,
                    max_choices = q.MaxChoices,
                    choices = q.Choices.Select(x => new { id = x.Id, name = x.Name, score = x.Score }),
                    answer = answer == null ? null : new
                    {
                        id = answer.Id,
                        answer = video ? FileUrl(c, answer.Value) : answer.Value,
                        size = video && answer.Value != null && S.Files.TryGetValue(answer.Value, out byte[] bytes) ? bytes.Length : 0,
                        choices = answer.Choices.Select(id => new { id }),
                        opened = answer.Opened
                    }
                };
            }).ToList();
            // A percentage: the selected choices' scores over the best a candidate could reach (the app shows "score%").
            int score = campaign.Questions.SelectMany(q => q.Choices.Where(x => a.Answers.Any(y => y.QuestionId == q.Id && y.Choices.Contains(x.Id)))).Sum(x => x.Score);
            int best = campaign.Questions.Sum(q => q.Choices.Select(x => x.Score).Where(x => x > 0).OrderByDescending(x => x).Take(Math.Max(q.MaxChoices, 1)).Sum());
            score = best > 0 ? Math.Max(score, 0) * 100 / best : 0;
            return new
            {
                id = a.Id,
                read = a.Read,
                folder = a.Folder,
                avatar = FileUrl(c, a.Avatar),
                updated_at = D(a.UpdatedAt),
                user = new { first_name = a.FirstName, last_name = a.LastName, email = a.Email, phone = a.Phone },
                campaign = new { name = campaign.Name, matching = campaign.Matching, criterions = campaign.Criteria.OrderBy(x => x.Order).Select(x => new { id = x.Id, label = x.Label, order = x.Order }) },
                candidate = new
                {
                    id = a.CandidateId,
                    score,
                    available = a.Available,
                    validated_at = D(a.ValidatedAt),
                    // The criterion travels as its order, as text.
                    evaluations = S.Evaluations.Where(e => e.CandidateId == a.CandidateId && campaign.Criteria.Any(x => x.Id == e.CriterionId)).OrderBy(e => e.Date)
                        .Select(e => new { date = D(e.Date), criteria = campaign.Criteria.First(x => x.Id == e.CriterionId).Order.ToString(CultureInfo.InvariantCulture), value = (float)e.Value, recruiter = Author(e.RecruiterId) }),
                    questions
                },
                comments = S.Comments.Where(x => x.ApplicationId == a.Id).OrderBy(x => x.Date).Select(CommentJson),
                opinions = S.Opinions.Where(o => o.ApplicationId == a.Id).Select(o => new { value = o.Value, recruiter = Author(o.RecruiterId) }),
                requisites = a.Requisites.Select(r => new
                {
                    file = new { id = r.FileId, url = r.Uploaded ? FileUrl(c, r.File) ?? "" : "", uploaded = r.Uploaded },
                    requisite = new { id = r.Id, name = r.Name, initials = r.Initials }
                })
            };
        }

        /// <summary>Texts of the locale (exact, else the first of the same language), under the recruiter's own texts.</summary>
        IResult Translation(Call c)
        {
            string locale = c["locale"].Replace('_', '-');
            if (locale == "") throw new Fail(400, "missing_locale");
            string key = S.Translations.Keys.FirstOrDefault(k => string.Equals(k, locale, StringComparison.OrdinalIgnoreCase))
                ?? S.Translations.Keys.FirstOrDefault(k => string.Equals(k.Split('-')[0], locale.Split('-')[0], StringComparison.OrdinalIgnoreCase))
                ?? throw new Fail(404, "unknown_locale");
            var texts = new Dictionary<string, string>(S.Translations[key]);
            if (c.Int("recruiter_id") is int id && S.RecruiterTranslations.TryGetValue(id, out var byLocale) && byLocale.TryGetValue(key, out var own))
            {
                foreach (var pair in own) texts[pair.Key] = pair.Value;
            }

            return Json(texts);
        }
    }
}
