// Stand-in for the recruiting web server (and for the remote configuration and translation hosts).
//
// Start: dotnet run --project stubs/RecruitingApi -- --urls http://127.0.0.1:5080 [--seed PATH]
// (default seed: seed.json beside the program). In-process: RecruitingServer.Start(seedPath) → RecruitingHost
// {BaseUrl, ConfigUrl, TranslationUrl, State, Stop(), Start() (again, same address and state), Dispose()} on a free port of 127.0.0.1.
// The app points RECRUITER_API_URL at BaseUrl (http://127.0.0.1:5080/, "/v1/" is also accepted),
// RECRUITER_CONFIG_URL at BaseUrl + "config.json" and RECRUITER_TRANSLATION_URL at BaseUrl + "translation".
//
// Routes (relative to BaseUrl). POST bodies are application/x-www-form-urlencoded. "auth" = header
// `apikey: <token from login>`; missing, unknown or expired → 401. Every answer is JSON; errors are
// {"error": name} with 400 (bad or missing field), 401, 403 (another client's application, not the author,
// acl "viewer" writing), 404 (unknown id). Dates are ISO-8601 with offset ("2024-05-01T15:25:36+02:00"),
// never null except in last_update. RecruiterDescription (R) =
//   {"id","name","token","acl","user":{"email","locale"},
//    "client":{"id","name","mixpanelDirectIdentification","security":{"offline","mobile"},"group":{"name"}?,"license":{"manager":{"name"}}?}}
//
// POST recruiter/login            email, password[, client_id]  → {"token","ttl","recruiter":R}
//                                 401 bad_login (also unknown email), 403 blocked, 404 no account for client_id, 400 missing field
// POST recruiter/login_with_token auth; client_id               → {"token","ttl","recruiter":R} for the same user's account
//                                                                 of that client (a new token); 403 when the user has none
// POST recruiter/logout           auth; recruiter_id            → {} (the token stops working); 403 if recruiter_id is not the caller
// GET  recruiter/siblings         auth                          → {"recruiters":[R…]} every account of the user, the caller's included
//                                                                 (token only on the caller's own entry)
// POST recruiter/log_connection   auth                          → {}
// GET  application/list.json      auth; limit (default 20; 0 = count only), offset (0), filter=all|new (new = unread),
//                                 [search] (every word in first/last name, email or campaign name), [folder=ongoing|shortlisted|archived]
//                                 → {"total": count matching, "applications":[{"id","read","folder","avatar","updated_at",
//                                    "user":{"first_name","last_name","email","phone"},"candidate":{"id","validated_at"},"campaign":{"name"}}]}
//                                 newest validated_at first, the caller's client only
// GET  application/list.json      auth; offset_date=2020-01-05T10:30:00+0200 → same shape, applications validated after
//                                 that instant, total = the number returned
// GET  application/{id}           auth → {"application":{list-item keys, "campaign":{"name","matching","criterions":[{"id","label","order"}]},
//                                 "candidate":{"id","score" (percent),"available","validated_at",
//                                   "evaluations":[{"date","criteria": criterion ORDER as text,"value","recruiter":{"id","name"}}],
//                                   "questions":[{"id","name","answer_type": video|text|date|choice,"max_choices","choices":[{"id","name","score"}],
//                                     "answer": null | {"id","answer": url|text|date,"size": video bytes,"choices":[{"id"}],"opened"}}]},
//                                 "comments":[{"id","content","date","recruiter":{"id","name"}}],"opinions":[{"value": up|down,"recruiter"}],
//                                 "requisites":[{"file":{"id","url" ("" unless uploaded),"uploaded"},"requisite":{"id","name","initials"}}]}}
//                                 403 another client's, 404 unknown
// GET  application/last_update    auth; id[]=2&id[]=1           → {"total","applications":[{"id","updated_at" (null: unknown or not the caller's)}]}
// POST application/change_folder  auth; application_id, folder=archived|shortlisted|ongoing → {}
// GET  candidate/can_evaluate     auth; id (candidate id)       → {"can_evaluate": true unless acl "viewer"}
// POST candidate/opened           auth; candidate_id[, question_id (≠ -1)] → {} marks the application read (and the answer opened)
// GET  comment/list               auth; application_id          → {"comments":[comment…]}
// POST comment/add                auth; application_id, content → {"commentary":{"id","content","date","recruiter":{"id","name"}}}
// POST comment/update             auth; comment_id, content     → {} (author only, else 403)
// POST comment/delete             auth; comment_id              → {} (author only, else 403)
// POST opinion/add                auth; application_id, value=up|down → {} (replaces the caller's opinion)
// POST opinion/delete             auth; application_id          → {} (the caller's opinion)
// POST evaluation/add             auth; candidate_id, criterion_id (criterion ID), value 1-5 → {} (replaces the caller's)
// POST evaluation/delete          auth; candidate_id, criterion_id → {}
// GET  bulletin/last              auth → {"bulletin_content": null | {"title","page","locale","bulletin":{"id","activatedAt","hasMore"},
//                                 "bulletin_content_pages":[{"order","content"}]}}
// GET  campaign/last              auth; [status] (app sends active), [limit] (5) → {"campaigns":[{"id","name","status","launchDate",
//                                 "answerPeriod","locale","externalData"}]} the caller's client, newest launch first
// GET  config.json                [version] → {"maintenance","min_version","need_update" (version < min_version),"store_url","password_recovery_url"}
// GET  translation                locale=en-GB[&recruiter_id=N] → {key: text} (the recruiter's own texts laid over); unknown locale 404
// GET  files/{name}               → the file's bytes (avatars, videos, documents; the URLs in the JSON point here)
// GET  /                          → {"service",…} (reachability)
// Every change (folder, read, comment, opinion, evaluation) moves the application's updated_at forward.
using System;
using System.Linq;
using RecruitingApi;
using Microsoft.Extensions.Hosting;

string[] arguments = args.Any(a => a.StartsWith("--urls")) ? args : args.Concat(new[] { "--urls", "http://127.0.0.1:5080" }).ToArray();
using RecruitingHost host = RecruitingServer.Start(arguments);
Console.WriteLine($"Recruiting stand-in server listening on {host.BaseUrl}");
host.App.WaitForShutdown();
