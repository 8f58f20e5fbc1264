/*
 * Equality comparers for three kinds of DNA record, each built on ObjectBaseComparer. A record
 * matches only when both sides are non-null, the base id check IsIdEqual passes and every listed
 * field agrees. Each hash starts from FNVHash.Offset, folds in the base id through GetIdHashCode,
 * then folds in the same fields that Equals compares.
 */
namespace Telvozo.MyFamilyTree
{
	#region y-DNA SNP

	class YDNASNPComparer : ObjectBaseComparer<YDNASNP>
	{
		public override bool Equals(YDNASNP a, YDNASNP b)
		{
			// The checks short-circuit, so a null on either side returns false before IsIdEqual or
			// any field comparison runs.
			return
				a != null
				&& b != null
				&& IsIdEqual(a, b)
				&& a.RSID.AreEqual(b.RSID)
				&& a.Genotype.AreEqual(b.Genotype)
				&& a.Position.AreEqual(b.Position)
				;
		}
		
		public override int GetHashCode(YDNASNP a)
		{
			unchecked
			{
				// Null and empty strings both hash to 0.
				int ridHash = string.IsNullOrEmpty(a.RSID) ? 0 : a.RSID.GetHashCode();
				int genoHash = string.IsNullOrEmpty(a.Genotype) ? 0 : a.Genotype.GetHashCode();
				int posHash = string.IsNullOrEmpty(a.Position) ? 0 : a.Position.GetHashCode();
				var r = FNVHash.Offset;
				GetIdHashCode(a, ref r);
				FNVHash.Combine(ref r, ridHash);
				FNVHash.Combine(ref r, genoHash);
				FNVHash.Combine(ref r, posHash);
				return r;
			}
		}
	}

	#endregion

	#region autosomal DNA STR

	class AtDNASTRComparer : ObjectBaseComparer<AtDNASTR>
	{
		public override bool Equals(AtDNASTR a, AtDNASTR b)
		{
			// Marker and Repeats are strings, so they are compared with AreEqual, not as numbers.
			return
				a != null
				&& b != null
				&& IsIdEqual(a, b)
				&& a.Marker.AreEqual(b.Marker)
				&& a.Repeats.AreEqual(b.Repeats);
		}

		public override int GetHashCode(AtDNASTR a)
		{
			unchecked
			{
				int markerHash = string.IsNullOrEmpty(a.Marker) ? 0 : a.Marker.GetHashCode();
				int repeatsHash = string.IsNullOrEmpty(a.Repeats) ? 0 : a.Repeats.GetHashCode();
				var r = FNVHash.Offset;
				GetIdHashCode(a, ref r);
				FNVHash.Combine(ref r, markerHash);
				FNVHash.Combine(ref r, repeatsHash);
				return r;
			}
		}
	}

	#endregion

	#region y-DNA STR

	/// <summary>
	/// Same rule as AtDNASTRComparer: the base id, Marker and Repeats must all match.
	/// </summary>
	class YDNASTRComparer : ObjectBaseComparer<YDNASTR>
	{
		public override bool Equals(YDNASTR a, YDNASTR b)
		{
			return
				a != null
				&& b != null
				&& IsIdEqual(a, b)
				&& a.Marker.AreEqual(b.Marker)
				&& a.Repeats.AreEqual(b.Repeats)
				;
		}

		public override int GetHashCode(YDNASTR a)
		{
			unchecked
			{
				int markerHash = string.IsNullOrEmpty(a.Marker) ? 0 : a.Marker.GetHashCode();
				int repeatsHash = string.IsNullOrEmpty(a.Repeats) ? 0 : a.Repeats.GetHashCode();
				var r = FNVHash.Offset;
				GetIdHashCode(a, ref r);
				FNVHash.Combine(ref r, markerHash);
				FNVHash.Combine(ref r, repeatsHash);
				return r;
			}
		}
	}

	#endregion
}
