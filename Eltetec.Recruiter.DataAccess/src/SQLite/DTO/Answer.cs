/*
 * Converts an answer between the recruiter AnswerEntity and a flat SQLite-net row, with each
 * application's answers linked by a foreign key. FromEntity turns an entity into a row and
 * ToEntity turns a row back into an entity. Both go through the paired type and content helpers
 * below. The type is stored as a lowercase word. The content is stored as one string: a URL, a
 * date, the text itself, or JSON for choice answers. Simple and multiple choice share the stored
 * word "choice", and MaxChoices tells them apart when a row is read back.
 */
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;
using Eltetec.Recruiter.Entities.AnswerContent;
using static Eltetec.Recruiter.Entities.AnswerEntity;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Answer : DataTransferObject<Entities.AnswerEntity>
    {
        /// <summary>
        /// The device key: unanswered questions all have Id -1, so Id can't key the rows of
        /// several applications.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int LocalId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Holds "video", "choice", "text" or "date", as written by the static GetAnswerType.
        /// </summary>
        public string Type { get; set; }
        public bool Opened { get; set; }
        /// <summary>
        /// Besides its own meaning, this value decides the choice kind when a row is read: 1 gives
        /// SimpleChoice, and any other value, including 0, gives MultipleChoice.
        /// </summary>
        public int MaxChoices { get; set; }
        public int QuestionId { get; set; }
        public string QuestionText { get; set; }
        /// <summary>
        /// Holds a video URL, the date string, the plain text, or a JSON choice object. An entity
        /// with no content is stored as an empty string.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// When FromEntity is called without an application Id, this defaults to 0.
        /// </summary>
        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        public Answer()
        { }

        /// <summary>
        /// The video duration is not stored, so rebuilt video content always has a duration of 0.
        /// An unreadable row gives an entity with null Content rather than an exception.
        /// </summary>
        public override Entities.AnswerEntity ToEntity()
        {
            return new Entities.AnswerEntity.Builder
            {
                Id = Id,
                Content = GetAnswerContent(this),
                Question = new Entities.QuestionEntity(QuestionId, QuestionText),
                Type = GetAnswerType(this),
                Opened = Opened,
                MaxChoices = MaxChoices
            }.Build();
        }

        /// <summary>
        /// entity.Question must not be null, because its Id and Text are read directly.
        /// </summary>
        internal static Answer FromEntity(Entities.AnswerEntity entity, int applicationId = 0)
        {
            return new Answer
            {
                Id = entity.Id,
                Content = GetContentString(entity),
                QuestionId = entity.Question.Id,
                QuestionText = entity.Question.Text,
                Type = GetAnswerType(entity.Type),
                Opened = entity.Opened,
                ApplicationId = applicationId,
                MaxChoices = entity.MaxChoices
            };
        }

        /// <summary>
        /// Content must be the class that matches Type. If it is not, the as-cast yields null and
        /// reading its property throws a NullReferenceException. Any type not listed here, Text
        /// included, is read as TextAnswerContentEntity.
        /// </summary>
        public static string GetContentString(Entities.AnswerEntity answer)
        {
            if (answer.Content == null)
            {
                return "";
            }

            switch (answer.Type)
            {
                case AnswerType.Video:
                    return (answer.Content as VideoAnswerContentEntity).VideoUrl;

                case AnswerType.MultipleChoice:
                    return JsonConvert.SerializeObject(answer.Content as MultipleChoiceAnswerContentEntity);

                case AnswerType.SimpleChoice:
                    return JsonConvert.SerializeObject(answer.Content as SimpleChoiceAnswerContentEntity);

                case AnswerType.Date:
                    return (answer.Content as DateAnswerContentEntity).Date;

                default:
                    return (answer.Content as TextAnswerContentEntity).Text;
            }
        }

        /// <summary>
        /// An unknown or null Type is read as Text. For the same row, GetAnswerContent returns
        /// null, so such a row becomes a Text answer with no content.
        /// </summary>
        public AnswerType GetAnswerType(Answer answer)
        {
            switch (answer.Type)
            {
                case "video":
                    return AnswerType.Video;

                case "choice":
                    if (answer.MaxChoices == 1)
                    {
                        return AnswerType.SimpleChoice;
                    }
                    else
                    {
                        return AnswerType.MultipleChoice;
                    }

                case "text":
                    return AnswerType.Text;

                case "date":
                    return AnswerType.Date;

                default:
                    return AnswerType.Text;
            }
        }

        /// <summary>
        /// MultipleChoice and SimpleChoice both map to "choice", so which one comes back depends
        /// only on MaxChoices. For example, a SimpleChoice entity saved with MaxChoices 3 reads
        /// back as MultipleChoice.
        /// </summary>
        public static string GetAnswerType(AnswerType type)
        {
            switch (type)
            {
                case AnswerType.Video:
                    return "video";

                case AnswerType.MultipleChoice:
                    return "choice";

                case AnswerType.SimpleChoice:
                    return "choice";

                case AnswerType.Date:
                    return "date";

                default:
                    return "text";
            }
        }

        /// <summary>
        /// Returns null for a missing row, null or empty content (null content is stored as an
        /// empty string), an unknown type, or any failure while parsing the JSON. Callers
        /// therefore get null content instead of an exception.
        /// </summary>
        public AnswerContentEntity GetAnswerContent(Answer answer)
        {
            try
            {
                if (answer != null && !string.IsNullOrEmpty(answer.Content))
                {
                    switch (answer.Type)
                    {
                        case "video":
                            // Only the URL is stored, so the duration is rebuilt as 0.
                            return new VideoAnswerContentEntity(answer.Content, 0);

                        case "choice":
                            if (answer.MaxChoices == 1)
                            {
                                return JsonConvert.DeserializeObject<SimpleChoiceAnswerContentEntity>(answer.Content);
                            }
                            else
                            {
                                return JsonConvert.DeserializeObject<MultipleChoiceAnswerContentEntity>(answer.Content);
                            }

                        case "text":
                            return new TextAnswerContentEntity(answer.Content);

                        case "date":
                            return new DateAnswerContentEntity(answer.Content);

                        default:
                            return null;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
