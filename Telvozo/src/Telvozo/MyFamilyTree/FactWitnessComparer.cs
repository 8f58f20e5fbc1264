namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Records match on the base id, Type, Id and PersonId.
	/// </summary>
	class FactWitnessComparer : ObjectBaseComparer<FactWitness>
	{
		public override bool Equals(FactWitness a, FactWitness b)
		{
			return
				a != null
				&& b != null
				&& IsIdEqual(a, b)
				&& a.Type == b.Type
				&& a.Id == b.Id
				&& a.PersonId == b.PersonId;
		}
		
		public override int GetHashCode(FactWitness a)
		{
			unchecked
			{
				var r = FNVHash.Offset;
				GetIdHashCode(a, ref r);
				// Equal records must give equal hashes.
				FNVHash.Combine(ref r, a.PersonId.GetHashCode());
				FNVHash.Combine(ref r, a.Type.GetHashCode());
				return r;
			}
		}
	}
}
