namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A witness row in the witness list; rows compare by their Id alone
	/// (WitnessViewModelEqualityComparer).
	/// </summary>
	public class WitnessViewModel : ObjectBase
	{
	}
}
