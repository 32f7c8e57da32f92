/*
 * Builds the evaluation panel for one application: a row for each other recruiter who rated the
 * candidate, a separate row for the signed-in recruiter, and the currently selected row. Update
 * must run before the candidate raises evaluation events, because EvaluationsChanged forwards them
 * to the signed-in recruiter's row that Update creates. Star taps come back through
 * UpdateEvaluation, which adds or removes an evaluation on the candidate. Detach removes the
 * subscription made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class EvaluationPanelViewModel : ViewModel
	{
		public delegate void RecruiterEvaluatingChanged();

		public ApplicationModel Application { get; set; }

        public List<RecruiterEvaluatingViewModel> RecruitersEvaluating { get; private set; }
		/// <summary>
		/// Each change runs RecruiterEvaluatingSelectionChanged, which keeps every row's IsSelected
		/// in step with this value.
		/// </summary>
		public static readonly BindableProperty SelectedRecruiterEvaluatingProperty =
			BindableProperty.Create("SelectedRecruiterEvaluating", typeof(RecruiterEvaluatingViewModel), typeof(EvaluationPanelViewModel), default(RecruiterEvaluatingViewModel), BindingMode.OneWay, null, RecruiterEvaluatingSelectionChanged);
		public RecruiterEvaluatingViewModel SelectedRecruiterEvaluating
		{
			get
			{
				return GetValue(SelectedRecruiterEvaluatingProperty) as RecruiterEvaluatingViewModel;
			}
			set
			{
				SetValue(SelectedRecruiterEvaluatingProperty, value);
			}
		}

		public event RecruiterEvaluatingChanged RecruiterEvaluatingChangeHandler;

		/// <summary>
		/// Starts at -1 so the first Update builds the list even with no evaluations, since an
		/// empty set sums to 0.
		/// </summary>
		int _lastEvaluationsHash = -1; 

		public EvaluationPanelViewModel(INavigation navigation, ApplicationModel application) : base(navigation)
		{
			Application = application;
			application.Candidate.EvaluationsChangeHandler += EvaluationsChanged;
			CurrentRecruiterEvaluatingSelectionCommand = new Command(CurrentRecruiterEvaluatingSelected);
		}

		public RecruiterEvaluatingViewModel CurrentRecruiterEvaluating { get; set; }

		public void Update()
		{
			var recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
			// A change check rather than a true hash. For criteria 2 and 5 rated 4 and 1 it gives
			// 2*4 + 5*1 = 13, and the list is rebuilt only when this number moves.
			int hash = Application.Candidate.Evaluations.Sum(eval => eval.Criterion.Id * eval.Evaluation);

			if (_lastEvaluationsHash != hash)
			{    
				_lastEvaluationsHash = hash;

				// The signed-in recruiter's evaluations are left out because that recruiter has
				// its own row in CurrentRecruiterEvaluating; the rest give one row per distinct
				// recruiter.
				RecruitersEvaluating = Application.Candidate.Evaluations.Where(arg => arg.Recruiter != recruiter.Entity)
													 .GroupBy(arg => arg.Recruiter)
													 .Select(group => new RecruiterEvaluatingViewModel(group.Key, this)).ToList();
				OnPropertyChanged("RecruitersEvaluating");
			}

			if (CurrentRecruiterEvaluating == null)
			{
				CurrentRecruiterEvaluating = new RecruiterEvaluatingViewModel(recruiter.Entity, this);
			}

			// A default is chosen only when nothing is selected: the recruiter's own row if the
			// application is evaluable, otherwise the first other recruiter, otherwise the
			// selection stays null.
			if (SelectedRecruiterEvaluating == null)
			{
				if (Application.Evaluable)
				{
					SelectedRecruiterEvaluating = CurrentRecruiterEvaluating;
				}
				else
				{
					if (RecruitersEvaluating.Count > 0)
					{
						SelectedRecruiterEvaluating = RecruitersEvaluating.First();
					}
				}
			}

			OnPropertyChanged("Application");
		}

		internal void UpdateEvaluation(EvaluationEntity evaluation, int value)
		{
			AnalyticsService.LogEvent("UpdateEvaluation", new Dictionary<string, string>{
				{"Value", value.ToString()},
				{"ApplicationId", Application.Id.ToString()},
				{"CandidateId", Application.Candidate.Id.ToString()},
                {"Criterion", evaluation.Criterion.Name.ToString()},
			});
			// Tapping the star that equals the stored value removes the evaluation. A stored 3
			// tapped again is cleared, while tapping 4 adds a new evaluation with value 4.
			if (evaluation.Evaluation == value)
			{
                Application.Candidate.DeleteEvaluation(evaluation).LogExceptions();
			}
			else
			{
				var recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

				Application.Candidate.AddEvaluation(new EvaluationEntity(evaluation.Criterion, value, DateTime.Now, recruiter.Entity)).LogExceptions();
			}
		}

		void EvaluationsChanged(EvaluationEntity evaluation)
		{
			CurrentRecruiterEvaluating.RefreshEvaluation(evaluation);
		}

		public ICommand CurrentRecruiterEvaluatingSelectionCommand { get; private set; }

		void CurrentRecruiterEvaluatingSelected(object obj)
		{
			SelectedRecruiterEvaluating = CurrentRecruiterEvaluating;
		}

        static void RecruiterEvaluatingSelectionChanged(BindableObject bindable, object oldValue, object newValue)
		{
            // Uses reference comparison. Setting the same row again leaves the flags alone but
            // still notifies subscribers below.
            if(oldValue != null && (oldValue != newValue))
				(oldValue as RecruiterEvaluatingViewModel).IsSelected = false;
			if(newValue != null && (oldValue != newValue))
				(newValue as RecruiterEvaluatingViewModel).IsSelected = true;

			if ((bindable as EvaluationPanelViewModel).RecruiterEvaluatingChangeHandler != null)
				(bindable as EvaluationPanelViewModel).RecruiterEvaluatingChangeHandler();
		}

		/// <summary>
		/// Removes the handler added in the constructor, so the candidate stops calling into this
		/// view model.
		/// </summary>
		public void Detach()
		{
			this.Application.Candidate.EvaluationsChangeHandler -= EvaluationsChanged;
            
		}
	}
}
