/*
 * Implements the application service for the stub provider by building entities in memory on each
 * call, with no storage or network access. The fetch methods fill entities through their Builder
 * objects and then return them from a continuation on Task.Delay, so every result arrives after a
 * pause of two or three seconds. UpdateFolder and CanEvaluate finish at once with true. Nothing is
 * kept between calls, so a folder change sent through UpdateFolder has no effect on any later
 * fetch, and every call returns the same values apart from those read from the clock.
 */
namespace Eltetec.Recruiter.DataAccess.DataServiceImplementation.Stub
{
    using Eltetec.Common.DataAccess;
    using Eltetec.Common.DataAccess.Providers.Stub;
    using Eltetec.Recruiter.DataAccess.AbstractService;
    using Eltetec.Recruiter.Entities;
    using AnswerContent = Eltetec.Recruiter.Entities.AnswerContent;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// The attribute links this class to IApplicationService for StubDataProvider, and the
    /// constructor takes that same provider type, so the two must change together.
    /// </summary>
    [DataAccessService(typeof(IApplicationService), typeof(StubDataProvider))]
    public class ApplicationStubService : DataService<StubDataProvider>, IApplicationService
    {
        /// <summary>
        /// The provider is passed to the DataService base only. No method in this class reads it,
        /// so every result comes from the literal values below.
        /// </summary>
        public ApplicationStubService(StubDataProvider provider) : base(provider)
        {
        }

        /// <summary>
        /// Of the arguments, only offset affects the result. An offset of zero returns 23 entries
        /// with Ids 1 to 23. Any other offset returns 20 entries whose Ids start at offset + 4. In
        /// both cases the first tuple item is the fixed value 12, whatever the list length.
        /// </summary>
        public async Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId, int quantity, int offset, ApplicationEntity.Filter filter, string search = null)
        {
            // This branch serves the first page. A negative offset falls into the else branch and
            // moves the Ids down: for example, offset -4 gives Ids 0 to 19.
            if (offset == 0)
            {
                // The three distinct entries come first, with Ids 1 to 3, and each holds a
                // candidate with the same Id as its application.
                var applicationsList = new List<ApplicationEntity>
                {
                    new ApplicationEntity.Builder
                    {
                        // The application Id and the nested candidate Id are set to the same
                        // number in every entry on this page.
                        Id = 1,
                        LastName = "Simpson",
                        FirstName = "Bart",
                        Email = "candidate1@mail.example",
                        UrlPreviewImage = "http://ekladata.com/EUeymyIq4wDICEHVF-6LEvAeIWk.png",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Barman chez Moe"
                        }.Build(),
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 1,
                            FinishedDate = new DateTime(2017, 4, 12, 15, 25, 36),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build(),
                    new ApplicationEntity.Builder
                    {
                        Id = 2,
                        LastName = "Simpson",
                        FirstName = "Homer",
                        Email = "candidate2@mail.example",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Barman chez Moe"
                        }.Build(),
                        UrlPreviewImage = "http://icon-icons.com/icons2/21/PNG/256/toons_homer_simpson_homersimpson_2387.png",
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 2,
                            FinishedDate = DateTime.Now.AddDays(-2),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build(),
                    new ApplicationEntity.Builder
                    {
                        Id = 3,
                        LastName = "Simpson",
                        FirstName = "Maggie",
                        Email = "candidate3@mail.example",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Super Héroïne à temps partiel"
                        }.Build(),
                        UrlPreviewImage = "http://fr.seaicons.com/wp-content/uploads/2015/07/Maggie-Simpson-icon.png",
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 3,
                            FinishedDate = new DateTime(2017, 5, 1, 5, 5, 46),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build()
                };

                // Appends 20 copies of one template, where i from 0 to 19 gives Ids 4 to 23 for
                // both the application and its candidate. That brings the first page to 3 + 20 =
                // 23 items, and only the Ids differ between the copies.
                for (var i = 0; i < 20; i++)
                {
                    applicationsList.Add(new ApplicationEntity.Builder
                    {
                        Id = 4 + i,
                        LastName = "Simpson",
                        FirstName = "Maggie",
                        Email = "candidate3@mail.example",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Super Héroïne à temps partiel"
                        }.Build(),
                        UrlPreviewImage = "http://fr.seaicons.com/wp-content/uploads/2015/07/Maggie-Simpson-icon.png",
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 4 + i,
                            FinishedDate = new DateTime(2017, 5, 1, 5, 5, 46),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build());
                }

                // The list is complete before the delay starts, and the continuation captures it.
                // Awaiting Task.Delay(3 s).ContinueWith therefore makes the caller wait about
                // three seconds and then hands back that same list.
                return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(arg =>
                {
                    // The 12 is a literal. It does not come from applicationsList.Count, which is
                    // 23 in this branch.
                    return new Tuple<int, List<ApplicationEntity>>(12, applicationsList);
                });
            }
            else
            {
                // The list for a later page is built fresh on every call and shares no objects
                // with the first page.
                var applicationsList = new List<ApplicationEntity>();
                // Ids run from offset + 4 to offset + 23. For example, offset 20 gives Ids 24 to
                // 43 and offset 40 gives Ids 44 to 63, so pages requested 20 apart do not repeat
                // an Id.
                for (var i = 0; i < 20; i++)
                {
                    applicationsList.Add(new ApplicationEntity.Builder
                    {
                        Id = 4 + i + offset,
                        LastName = "Simpson",
                        FirstName = "Lisa",
                        Email = "candidate4@mail.example",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Présidente des USA"
                        }.Build(),
                        UrlPreviewImage = "http://icons.iconarchive.com/icons/jonathan-rey/simpsons/256/Lisa-Simpson-icon.png",
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 4 + i + offset,
                            FinishedDate = new DateTime(2017, 1, 17, 12, 24, 42),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build());
                }

                // Same three-second continuation as in the first branch, with the same literal 12
                // as the first tuple item.
                return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(arg =>
                {
                    return new Tuple<int, List<ApplicationEntity>>(12, applicationsList);
                });
            }
        }

        /// <summary>
        /// Returns one application with full details, whose Id is the applicationId passed in.
        /// Task.Run builds the entity on the thread pool and the method awaits it. A three-second
        /// delay follows, so the total wait is the build time plus about three seconds. Every other
        /// field is identical on each call, except the candidate's FinishedDate and the date
        /// answer, which are read from the clock.
        /// </summary>
        public async Task<ApplicationEntity> FetchApplication(string token, int applicationId)
        {
            // This one recruiter instance is referenced by the comment, the opinion and all three
            // evaluations. They therefore point to the same object, not to equal copies.
            var currentRecruiter = new RecruiterEntity.Builder
            {
                Id = 12,
                Name = "Recruiter"
            }.Build();

            // The lambda captures currentRecruiter, so the recruiter is created before Task.Run
            // and shared with the thread-pool work.
            var application = await Task.Run(() =>
            {
                // The campaign's criteria have Ids 1 to 3, matching the criteria of the
                // candidate's three evaluations further down. Those evaluations create their own
                // CriterionEntity objects with the same values rather than reusing these.
                return new ApplicationEntity.Builder
                {
                    Id = applicationId,
                    UrlPreviewImage = "http://ekladata.com/EUeymyIq4wDICEHVF-6LEvAeIWk.png",
                    Campaign = new CampaignEntity.Builder
                    {
                        Id = 1,
                        Criterions = new List<CriterionEntity>
                        {
                            new CriterionEntity(1, "Criterion1", 1),
                            new CriterionEntity(2, "Criterion2", 2),
                            new CriterionEntity(3, "Criterion3", 3)
                        }
                    }.Build(),
                    Comments = new List<CommentEntity>
                    {
                        new CommentEntity.Builder
                        {
                            // The only comment is written by currentRecruiter, the same instance
                            // as the opinion's recruiter.
                            Id = 1,
                            Content = "commentContent",
                            CreationDate = new DateTime(2017, 11, 1, 12, 21, 52),
                            Recruiter = currentRecruiter
                        }.Build()
                    },
                    Email = "email@mail.example",
                    PhoneNumber = "0600000000",
                    Evaluable = true,
                    FirstName = "FirstName",
                    LastName = "LastName",
                    Requisites = new List<RequisiteEntity>
                    {
                        new RequisiteEntity(1, "Requisite1", "https://www.commitstrip.com/wp-content/uploads/2017/11/Strip-Les-robots-et-les-chines-650-final.jpg", true)
                    },
                    Opinions = new List<OpinionEntity>
                    {
                        new OpinionEntity(currentRecruiter, 1)
                    },
                    DetailsFetch = true,
                    Opened = false,
                    Folder = ApplicationEntity.ApplicationFolder.OnGoing,
                    Candidate = new CandidateEntity.Builder
                    {
                        Id = 2,
                        FinishedDate = DateTime.Now,
                        Status = CandidateEntity.CandidateStatus.NotInterested,
                        Answers = new List<AnswerEntity>
                        {
                            new AnswerEntity.Builder
                            {
                                // The seven answers, Ids 100 to 106, cover every answer type built
                                // here: Text, Video three times, MultipleChoice, SimpleChoice and
                                // Date. All of them use question Id 123456789, so the question Id
                                // cannot tell them apart. The Date answer holds
                                // DateTime.Today.ToString("d"), a short date in the current
                                // culture's format, so its text depends on the day and the
                                // culture.
                                Id = 100,
                                Type = AnswerEntity.AnswerType.Text,
                                Content = new AnswerContent.TextAnswerContentEntity("ma réponse"),
                                Question = new QuestionEntity(123456789, "Question texte")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 101,
                                Type = AnswerEntity.AnswerType.Video,
                                Content = new AnswerContent.VideoAnswerContentEntity("https://static.videohost.example/videos/answer-101.mp4", 1120000),
                                Question = new QuestionEntity(123456789, "Question vidéo")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 102,
                                Type = AnswerEntity.AnswerType.MultipleChoice,
                                Content = new AnswerContent.MultipleChoiceAnswerContentEntity(new List<AnswerContent.ChoiceEntity>
                                {
                                    new AnswerContent.ChoiceEntity("Réponse 1", true, -1),
                                    new AnswerContent.ChoiceEntity("Réponse 2", false, -2),
                                    new AnswerContent.ChoiceEntity("Réponse 3", true, 2)
                                }, true),
                                Question = new QuestionEntity(123456789, "Question à choix multiple")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 103,
                                Type = AnswerEntity.AnswerType.Video,
                                Content = new AnswerContent.VideoAnswerContentEntity("https://static.videohost.example/videos/answer-103.mp4", 815000),
                                Question = new QuestionEntity(123456789, "Question vidéo")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 104,
                                Type = AnswerEntity.AnswerType.SimpleChoice,
                                Content = new AnswerContent.SimpleChoiceAnswerContentEntity(new List<AnswerContent.ChoiceEntity>
                                {
                                    new AnswerContent.ChoiceEntity("Choix 1", false, -1),
                                    new AnswerContent.ChoiceEntity("Choix 2", false, -2),
                                    new AnswerContent.ChoiceEntity("Choix 3", true, 2)
                                }, true),
                                Question = new QuestionEntity(123456789, "Question à choix simple")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 105,
                                Type = AnswerEntity.AnswerType.Video,
                                Content = new AnswerContent.VideoAnswerContentEntity("https://static.videohost.example/videos/answer-105.mp4", 739000),
                                Question = new QuestionEntity(123456789, "Question vidéo")
                            }.Build(),
                            new AnswerEntity.Builder
                            {
                                Id = 106,
                                Type = AnswerEntity.AnswerType.Date,
                                Content = new AnswerContent.DateAnswerContentEntity(DateTime.Today.ToString("d")),
                                Question = new QuestionEntity(123456789, "Question date")
                            }.Build()
                        },
                        Evaluations = new List<EvaluationEntity>
                        {
                            new EvaluationEntity(new CriterionEntity(1, "Criterion1", 1), 2, new DateTime(2017, 11, 12, 9, 10, 22), currentRecruiter),
                            new EvaluationEntity(new CriterionEntity(2, "Criterion2", 2), 1, new DateTime(2016, 11, 12, 9, 8, 42), currentRecruiter),
                            new EvaluationEntity(new CriterionEntity(3, "Criterion3", 3), 1, new DateTime(2017, 12, 2, 8, 11, 12), currentRecruiter)
                        },
                        Score = 12,
                        ScoreEnabled = true
                    }.Build()
                }.Build();
            });

            // The application already exists when the delay starts. The continuation only returns
            // it after about three seconds.
            return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(arg =>
            {
                return application;
            });
        }

        /// <summary>
        /// The result does not depend on date. Every call returns the same two entries, application
        /// Ids 600 and 601, with the literal 12 as the first tuple item after a three-second wait.
        /// </summary>
        public async Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date)
        {
            var applicationsList = new List<ApplicationEntity>
            {
                    new ApplicationEntity.Builder
                    {
                        // The candidate Ids 1 and 2 here are the same as those of applications 1
                        // and 2 on the first page of FetchApplications, while the application Ids
                        // are different.
                        Id = 600,
                        LastName = "Simpson",
                        FirstName = "Lisa",
                        Email = "candidate1@mail.example",
                        UrlPreviewImage = "https://vignette.wikia.nocookie.net/simpsons/images/e/ed/Lisa-Simpson-icon-1.png/revision/latest?cb=20170628205647",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Barman chez Moe"
                        }.Build(),
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 1,
                            FinishedDate = new DateTime(2017, 12, 12, 15, 25, 36),
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build(),
                    new ApplicationEntity.Builder
                    {
                        Id = 601,
                        LastName = "Simpson",
                        FirstName = "Marge",
                        Email = "candidate2@mail.example",
                        UrlPreviewImage = "https://i.pinimg.com/originals/0d/9c/62/0d9c621e91ce0e9f7ee9e28b9c27c359.gif",
                        Campaign = new CampaignEntity.Builder
                        {
                            Name = "Barman chez Moe"
                        }.Build(),
                        Candidate = new CandidateEntity.Builder
                        {
                            Id = 2,
                            FinishedDate = DateTime.Now,
                            Status = CandidateEntity.CandidateStatus.NotInterested
                        }.Build()
                    }.Build()
                };

            // The list is built before the delay and the continuation returns it, as in
            // FetchApplications.
            return await Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(arg =>
            {
                return new Tuple<int, List<ApplicationEntity>>(12, applicationsList);
            });
        }

        /// <summary>
        /// Returns true for any applicationId and folder. The method contains no await, so the task
        /// it returns has already completed.
        /// </summary>
        public async Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder)
        {
            return true;
        }

        /// <summary>
        /// Returns true for every token and candidateId, with no delay.
        /// </summary>
        public async Task<bool> CanEvaluate(string token, int candidateId)
        {
            return true;
        }

        /// <summary>
        /// Returns a new, empty list after about two seconds. The applicationIds list is never
        /// read, so null, empty and filled lists all give the same result.
        /// </summary>
        public async Task<System.Collections.Generic.List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, System.Collections.Generic.List<int> applicationIds)
        {
            return await Task.Delay(TimeSpan.FromSeconds(2)).ContinueWith(arg =>
            {
                return new System.Collections.Generic.List<ApplicationUpdateAtEntity>();
            });
        }
    }
}
