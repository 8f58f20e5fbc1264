namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A record that other people can be associated with (as witness, godparent, friend...).
	/// </summary>
	public interface IAssociation
	{
		ObservableCollectionBase<Association> Associations { get; set; }
	}
}
