/*
 * Describes the JSON body of an application-details reply and turns it into an ApplicationEntity.
 * Newtonsoft fills the nested description classes, matching names case-insensitively except where
 * JsonProperty gives a snake_case key. ToEntity builds the campaign first because its criterion
 * list is needed again to resolve evaluations. It maps each question through GetAnswerType and
 * GetAnswerContent, which both branch on the answer_type string and on max_choices. The conversion
 * reads Campaign, Candidate, User and their lists, plus Opinions, Comments and Requisites, without
 * null checks, so all of them must be present in the JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.Helpers.Extensions;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using Newtonsoft.Json;


namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class ApplicationDetailsResponse : WebServiceResponse
    {
        public class ApplicationDetails
        {
            public class CandidateApplication
            {


                /// <summary>
                /// validated_at is parsed as an ISO 8601 date and becomes the candidate's finished
                /// date.
                /// </summary>
                [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter)), JsonProperty("validated_at")]
                public DateTime ValidatedAt { get; set; }

                public List<EvaluationDescription> Evaluations { get; set; }

                /// <summary>
                /// A candidate's recorded answer. Answer is read as a string for video, text and
                /// date questions, and any non-string JSON value yields null there.
                /// </summary>
                public class AnswerDescription
                {
                    public int Id { get; set; }

                    public object Answer { get; set; }

                    /// <summary>
                    /// Only the video branch of GetAnswerContent reads this value.
                    /// </summary>
                    public int Size { get; set; }

                    /// <summary>
                    /// Matched by Id against the question's offered options to mark which ones were
                    /// selected.
                    /// </summary>
                    public List<ChoiceDescription> Choices { get; set; }
                }

                public class QuestionDescription
                {
                    [JsonProperty("id")]
                    public int Id { get; set; }
                    public string Name { get; set; }
                    [JsonProperty("answer_type")]
                    public string AnswerType { get; set; }
                    /// <summary>
                    /// Null when the candidate gave no answer; the answer entity then gets Id -1
                    /// and null content.
                    /// </summary>
                    public AnswerDescription Answer { get; set; }

                    /// <summary>
                    /// The full set of offered options, read from the JSON "choices" key; each
                    /// becomes one ChoiceEntity in the answer content.
                    /// </summary>
                    [JsonProperty("choices")]
                    public List<ChoiceDescription> PossibleAnswers { get; set; }


                    /// <summary>
                    /// Decides single versus multiple choice: exactly 1 means single, and any other
                    /// value means multiple, including 0 when the key is absent.
                    /// </summary>
                    [JsonProperty("max_choices")]
                    public int MaxChoices { get; set; }
                }

                public List<QuestionDescription> Questions { get; set; }

                /// <summary>
                /// Id links a selected answer to its offered option, and Score is carried into the
                /// ChoiceEntity.
                /// </summary>
                public struct ChoiceDescription
                {
                    public int Id { get; set; }

                    public string Name { get; set; }

                    public int Score { get; set; }
                }

                public class EvaluationDescription
                {
                    [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
                    public DateTime Date { get; set; }

                    public RecruiterDescription Recruiter { get; set; }

                    /// <summary>
                    /// Holds a criterion's Order as text, not its Id; ToEntity drops entries that
                    /// do not parse as an integer or match no criterion Order.
                    /// </summary>
                    public string Criteria { get; set; }

                    /// <summary>
                    /// Truncated to int during conversion, so 3.7 becomes 3.
                    /// </summary>
                    public float Value { get; set; }
                }

                public int Id { get; set; }

                public int Score { get; set; }

                public bool Available { get; set; }
            }

            public class OpinionDescription
            {
                public RecruiterDescription Recruiter { get; set; }

                /// <summary>
                /// Compared with "up": that gives +1, and any other string, including null, gives
                /// -1.
                /// </summary>
                public string Value { get; set; }
            }

            public class CriterionDescription
            {
                public int Id { get; set; }

                public string Label { get; set; }

                /// <summary>
                /// Evaluations refer to a criterion by this value rather than by Id.
                /// </summary>
                public int Order { get; set; }
            }

            public class CampaignApplication
            {
                public string Name { get; set; }

                /// <summary>
                /// Read from the JSON key "matching"; it is passed to choice answer contents and to
                /// the candidate as the score flag.
                /// </summary>
                [JsonProperty("matching")]
                public bool ScoreEnabled { get; set; }
                public List<CriterionDescription> Criterions { get; set; }
            }

            public class ApplicationRequisiteDescription
            {
                public class FileDescription
                {
                    public int Id { get; set; }
                    public string Url { get; set; }
                    public bool Uploaded { get; set; }
                }
                public class RequisiteDescription
                {
                    public int Id { get; set; }
                    public string Name { get; set; }

                    public string Initials { get; set; }
                }

                /// <summary>
                /// Only Url and Uploaded are copied into the RequisiteEntity.
                /// </summary>
                public FileDescription File { get; set; }
            
                public RequisiteDescription Requisite { get; set; }
            }

            public List<ApplicationRequisiteDescription> Requisites { get; set; }

            public List<CommentDescription> Comments { get; set; }

            public List<OpinionDescription> Opinions { get; set; }

            /// <summary>
            /// "shortlisted" maps to Shortlist and "archived" to Archive; anything else, including
            /// null, maps to OnGoing.
            /// </summary>
            public string Folder { get; set; }

            /// <summary>
            /// Becomes the entity's Opened flag.
            /// </summary>
            public bool Read { get; set; }

            public int Id { get; set; }

            /// <summary>
            /// Becomes the entity's preview image URL.
            /// </summary>
            public string Avatar { get; set; }

            public UserApplication User { get; set; }

            public CampaignApplication Campaign { get; set; }

            public CandidateApplication Candidate { get; set; }

            /// <summary>
            /// Read from the JSON key updated_at and parsed as an ISO 8601 date.
            /// </summary>
            [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter)), JsonProperty("updated_at")]
            public DateTime UpdateAt { get; set; }


            /// <summary>
            /// A choice question with max_choices of exactly 1 is single choice and any other value
            /// is multiple; an unknown type falls back to Text.
            /// </summary>
            public AnswerEntity.AnswerType GetAnswerType(CandidateApplication.QuestionDescription question)
            {
                // Example: "choice" with max_choices 3 gives MultipleChoice, and "audio" gives
                // Text.
                switch (question.AnswerType)
                {
                    case "video":
                        return AnswerEntity.AnswerType.Video;
                    case "choice":
                        if (question.MaxChoices == 1)
                        {
                            return AnswerEntity.AnswerType.SimpleChoice;
                        }

                        return AnswerEntity.AnswerType.MultipleChoice;
                    case "text":
                        return AnswerEntity.AnswerType.Text;
                    case "date":
                        return AnswerEntity.AnswerType.Date;
                    default:
                        return AnswerEntity.AnswerType.Text;
                }
            }
            
            /// <summary>
            /// Builds the typed content for a question's answer. It returns null when there is no
            /// answer, when the type is not one of the four known strings, or when building throws.
            /// </summary>
            public AnswerContentEntity GetAnswerContent(CandidateApplication.QuestionDescription question)
            {
                try
                {
                    if (question.Answer != null)
                    {

                        switch (question.AnswerType)
                        {
                            case "video":
                                // The as-cast yields null when the JSON answer is not a string, so
                                // the video URL can be null.
                                return new VideoAnswerContentEntity(question.Answer.Answer as string,
                                    question.Answer.Size);

                            case "choice":
                                if (question.MaxChoices == 1)
                                {
                                    // Each offered option becomes a ChoiceEntity marked selected
                                    // when its Id appears among the answer's Choices; e.g. options
                                    // 4, 5 and 6 with Choices [5] mark only the second. A null
                                    // Campaign throws here, and the exception is caught below.
                                    return new SimpleChoiceAnswerContentEntity(
                                        question.PossibleAnswers.Select(arg => new ChoiceEntity(arg.Name,
                                            question.Answer.Choices.Any(selected => selected.Id == arg.Id), arg.Score)),
                                        Campaign.ScoreEnabled);
                                }

                                // Same option mapping as the single-choice branch; only the
                                // content type differs.
                                return new MultipleChoiceAnswerContentEntity(
                                    question.PossibleAnswers.Select(arg => new ChoiceEntity(arg.Name,
                                        question.Answer.Choices.Any(selected => selected.Id == arg.Id), arg.Score)),
                                    Campaign.ScoreEnabled);

                            case "text":
                                return new TextAnswerContentEntity(question.Answer.Answer as string);

                            case "date":
                                return new DateAnswerContentEntity(question.Answer.Answer as string);

                            default:
                                // Unknown types fall through to the null return, whereas
                                // GetAnswerType reports them as Text.
                                break;
                        }

                    }

                    return null;
                }
                catch
                {
                    // Any exception while building content is swallowed, leaving the answer with
                    // null content.
                    return null;
                }
            }

            /// <summary>
            /// Maps this reply into an ApplicationEntity marked as fully fetched and not taken from
            /// cache.
            /// </summary>
            public ApplicationEntity ToEntity()
            {
                int criteria = -1;
                // Built before the application so the evaluation filter below can look up criteria
                // in its converted criterion list.
                CampaignEntity campaign = new CampaignEntity.Builder()
                {
                      Criterions = this.Campaign.Criterions.Select(arg => new CriterionEntity(arg.Id, arg.Label, arg.Order)).ToList(),
                      Name = this.Campaign.Name
                }.Build();

                return new ApplicationEntity.Builder()
                {
                    DetailsFetch = true,
                    Folder = this.Folder == "shortlisted" ? ApplicationEntity.ApplicationFolder.Shortlist : this.Folder == "archived" ? ApplicationEntity.ApplicationFolder.Archive : ApplicationEntity.ApplicationFolder.OnGoing,
                    Opened = this.Read,
                    Campaign = campaign,
                    UrlPreviewImage = this.Avatar,
                    Candidate = new CandidateEntity.Builder()
                    {
                        Score = this.Candidate.Score,
                        FinishedDate = this.Candidate.ValidatedAt,
                        Id = this.Candidate.Id,
                        Status = CandidateEntity.CandidateStatus.FINISH,
                        Answers = this.Candidate.Questions.Select((question) =>
                        {
                            // An unanswered question still produces an AnswerEntity with Id -1 and
                            // null content; MaxChoices is copied as is.
                            return new AnswerEntity.Builder()
                            {
                                Id = question.Answer != null ? question.Answer.Id : -1,
                                Question = new QuestionEntity(question.Id, question.Name),
                                Type = this.GetAnswerType(question),
                                Content = GetAnswerContent(question),
                                MaxChoices = question.MaxChoices
                            }.Build();
                        }).ToList(),
                        ScoreEnabled = Campaign.ScoreEnabled,
                        Available = this.Candidate.Available,
                        Evaluations = this.Candidate.Evaluations.Where(arg =>
                        {
                            // Keeps an evaluation only when Criteria parses as an integer and some
                            // criterion has that Order. With Orders 1, 2 and 3, "2" is kept while
                            // "7" and "abc" are dropped.
                            return int.TryParse(arg.Criteria, out criteria) && campaign.Criterions.FirstOrDefault(c => c.Order == int.Parse(arg.Criteria)) != null;
                        }).Select((arg) =>
                        {
                            // First cannot fail here because the filter above already found a
                            // criterion with this Order.
                            return new EvaluationEntity(campaign.Criterions.First(c => c.Order == int.Parse(arg.Criteria)), (int)arg.Value, arg.Date, arg.Recruiter.ToEntity());
                        }).ToList()
                    }.Build(),
                    Email = this.User.Email,
                    FirstName = this.User.FirstName,
                    LastName = this.User.LastName,
                    PhoneNumber = this.User.Phone,
                    Id = this.Id,
                    FromCache = false,
                    Opinions = this.Opinions.Select((arg) =>
                    {
                        return new OpinionEntity(arg.Recruiter.ToEntity(), arg.Value == "up" ? 1 : -1);
                    }).ToList(),
                    Comments = this.Comments.Select((arg) =>
                    {
                        // Built inline with the same field mapping as CommentDescription.ToEntity.
                        return new CommentEntity.Builder()
                        {
                            Id = arg.Id,
                            Content = arg.Content,
                            CreationDate = arg.Date,
                            Recruiter = arg.Recruiter.ToEntity()
                        }.Build();
                    }).ToList(),
                    UpdatedDate = this.UpdateAt,
                    Requisites = this.Requisites.Select((r) =>
                    {
                        // Each requisite entry needs both Requisite and File in the JSON.
                        return new RequisiteEntity(r.Requisite.Id, r.Requisite.Name, r.File.Url, r.File.Uploaded);
                    }).ToList()
                }.Build();
            }
        }

        /// <summary>
        /// Root object of the reply; call ToEntity on it to get the domain entity.
        /// </summary>
        public ApplicationDetails Application { get; set; }
    }
}
