/*
 * Filters SourceViewModel items, hiding the source whose Id equals the Id property and otherwise
 * showing sources whose title or display title matches the filter text.
 */
namespace Telvozo.MyFamilyTree
{
    public class SourceItemFilter : Filter
    {
        string _Id;
        public string Id { get { return _Id; } set { _Id = value; } }

        public override bool FilterCallback(object item)
        {
            SourceViewModel vm = item as SourceViewModel;
            Source source = null;

            if (vm != null)
            {
                source = vm.Source;
            }

            // Items that are not SourceViewModel, or whose Source is null, are always hidden.
            if (source == null)
            {
                return false;
            }

            // This check runs before the empty-text check, so the source with the set Id stays
            // hidden even when there is no filter text.
            if (source.Id == Id)
            {
                return false;
            }

            if (IsEmpty)
            {
                return true;
            }

            if (Matches(vm.Title))
            {
                return true;
            }

            if (Matches(vm.DisplayTitle))
            {
                return true;
            }

            return false;
        }
    }
}
