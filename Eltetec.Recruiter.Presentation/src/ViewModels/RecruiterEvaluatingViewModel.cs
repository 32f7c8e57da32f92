using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	/// <summary>
	/// One recruiter's marks in the evaluation panel: a row per campaign criterion, with that
	/// recruiter's stars (0 where the criterion is not marked yet).
	/// </summary>
	public class RecruiterEvaluatingViewModel : ViewModel
	{
		public static readonly BindableProperty IsSelectedProperty =
			BindableProperty.Create("IsSelected", typeof(bool), typeof(RecruiterEvaluatingViewModel), false);

		private EvaluationPanelViewModel _parent;

		public RecruiterEntity Recruiter { get; private set; }

		public string RecruiterName
		{
			get { return Recruiter.Name; }
		}

		/// <summary>
		/// First letter of each word of the name, e.g. "Jane van Dam" gives "JVD".
		/// </summary>
		public string Initials
		{
			get
			{
				return string.Concat((Recruiter.Name ?? "").Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries).Select(word => char.ToUpper(word[0])));
			}
		}

		public List<EvaluationViewModel> Evaluations { get; private set; }

		public bool IsSelected
		{
			get { return (bool)GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
		}

		public ICommand RecruiterEvaluatingSelectionCommand { get; private set; }

		public RecruiterEvaluatingViewModel(RecruiterEntity recruiter, EvaluationPanelViewModel parent) : base(parent.Navigation)
		{
			_parent = parent;
			Recruiter = recruiter;
			RecruiterEvaluatingSelectionCommand = new Command(() => parent.SelectedRecruiterEvaluating = this);

			var criteria = parent.Application.Campaign.Criterions ?? new List<CriterionEntity>();
			Evaluations = criteria.OrderBy(criterion => criterion.Order)
								  .Select(criterion => new EvaluationViewModel(FindEvaluation(criterion), parent))
								  .ToList();
		}

		/// <summary>
		/// Shows the recruiter's current mark for the criterion of the added or removed evaluation.
		/// </summary>
		public void RefreshEvaluation(EvaluationEntity evaluation)
		{
			var viewModel = Evaluations.FirstOrDefault(arg => arg.Evaluation.Criterion.Id == evaluation.Criterion.Id);
			if (viewModel != null)
			{
				viewModel.SetEvaluation(FindEvaluation(evaluation.Criterion));
			}
		}

		/// <summary>
		/// The recruiter's evaluation of the criterion, or an unmarked one (0 stars).
		/// </summary>
		private EvaluationEntity FindEvaluation(CriterionEntity criterion)
		{
			return _parent.Application.Candidate.Evaluations.FirstOrDefault(arg => arg.Criterion.Id == criterion.Id && arg.Recruiter.Id == Recruiter.Id)
				?? new EvaluationEntity(criterion, 0, DateTime.Now, Recruiter);
		}
	}
}
