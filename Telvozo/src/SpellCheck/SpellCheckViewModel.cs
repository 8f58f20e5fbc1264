/*
 * Keeps one lazily created view model that tracks which spell-check view is shown and notifies
 * listeners when it changes; creating it first runs InitializeDictionaries and starts on the
 * corrections view.
 */
using Telvozo.MyFamilyTree;

namespace SpellCheck{
	internal class SpellCheckViewModel : PropertyChangedBase{
		private static SpellCheckViewModel
			instance;
		private SpellCheckViewModel.SpellCheckView
			currentView;
		private
			SpellCheckViewModel(){
				InitializeDictionaries();
				currentView=SpellCheckView.SpellCheckCorrections;
			}
			public static SpellCheckViewModel Instance{get{
					if(instance == null){
						instance=new SpellCheckViewModel();
					}
					return instance;
			}}
			public SpellCheckViewModel.SpellCheckView CurrentView{
				get{
					return currentView;
				}
				set{
					// Returns early on an unchanged value, so reassigning the current view raises
					// no notification.
					if(value == currentView)return;
					currentView=value;
					// The property name sent to listeners comes from the string table entry 49982.
					OnPropertyChanged((string)LookupMessage(49982));
				}
			}
			internal static void
				InitializeDictionaries(){
					Startup.Bootstrapper.cwdq();
}
			internal static object
				LookupMessage(int id){
					return Localization3.StringTable.cwao(id);
}
		public enum SpellCheckView : int{
			SpellCheckOptions=0,
			SpellCheckCorrections=1,
			SpellCheckEditDictionary=2,
			SpellCheckComplete=3}
	}
}
