/*
 * Wraps one evaluation for display as a row of stars and passes star taps to the parent panel,
 * which decides whether to add or remove the evaluation.
 */
using System;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class EvaluationViewModel : ViewModel
	{
		private EvaluationPanelViewModel _parent;

        public EvaluationEntity Evaluation { get; private set; }

		public int Value
		{
			get
			{
				return Evaluation.Evaluation;
			}
		}

		public string CriterionName
		{
			get
			{
				return Evaluation.Criterion.Name.ToUpper();
			}
		}
		public DateTime CreationDate
		{
			get
			{
                return Evaluation.CreationDate;
			}
		}

		public string RecruiterName
		{
			get
			{
                return Evaluation.Recruiter.Name;
			}
		}

		public bool IsUpdatable 
		{
			get
			{
                // Only the signed-in recruiter's own evaluations on an evaluable application can
                // change. All others show read-only stars.
                return _parent.Application.Evaluable && Evaluation.Recruiter.Id == CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Id;
			}
		}

		public ImageSource ActiveStar
		{
			get
			{
                if (!IsUpdatable)
				{
                    return ResourceHandler.GetImageSourceFromResource("recruiter-star.png");
				}

                return ResourceHandler.GetImageSourceFromResource("active-star.png");
			}
		}

        public ICommand UpdateEvaluationCommand { get; set; }

		public EvaluationViewModel(EvaluationEntity model, EvaluationPanelViewModel parent) : base(parent.Navigation)
		{
			_parent = parent;

			UpdateEvaluationCommand = new Command(UpdateEvaluation);

			Evaluation = model;
		}

		/// <summary>
		/// Replaces the wrapped entity when the parent reports a change and refreshes the bound
		/// value and date.
		/// </summary>
		public void SetEvaluation(EvaluationEntity eval)
		{
			Evaluation = eval;
			OnPropertyChanged("Evaluation");
			OnPropertyChanged("CreationDate");
			OnPropertyChanged("Value");
		}

		void UpdateEvaluation(object starIndex)
		{
			if (this.IsUpdatable)
			{
				// The command parameter is a zero-based star index and must be a boxed int.
				// Tapping the third star (index 2) submits a rating of 3.
				var val = ((int)starIndex) + 1;
                _parent.UpdateEvaluation(this.Evaluation, val);
			}
		}
	}
}
