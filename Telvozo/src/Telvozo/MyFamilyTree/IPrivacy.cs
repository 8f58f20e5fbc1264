namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A record that carries its own privacy settings.
	/// </summary>
	public interface IPrivacy
	{
		Privacy Privacy { get; set; }
	}
}
