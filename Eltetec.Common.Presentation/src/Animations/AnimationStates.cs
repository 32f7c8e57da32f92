/*
 * Observable list of ViewState entries that StateAnimation attaches to an element; its
 * constructors only pass through to ObservableCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Eltetec.Common.Presentation.Animations
{
	public class AnimationStates : ObservableCollection<ViewState>
	{
		public AnimationStates () : base() { }
		public AnimationStates (IEnumerable<ViewState> collection) : base(collection) { }
		public AnimationStates (List<ViewState> list) : base(list) { }
	}
}
