using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The kind of event a citation records, by its GEDCOM tag. EVEN, a general event, is the
	/// value any unknown tag falls back to.
	/// </summary>
	[Serializable]
	public enum SourceEventDescriptor
	{
		EVEN,
		ADOP,
		BIRT,
		BAPM,
		BARM,
		BASM,
		BLES,
		BURI,
		CENS,
		CHR,
		CHRA,
		CONF,
		CREM,
		DEAT,
		EMIG,
		FCOM,
		GRAD,
		IMMI,
		NATU,
		ORDN,
		RETI,
		PROB,
		WILL,
		ANUL,
		DIV,
		DIVF,
		ENGA,
		MARB,
		MARC,
		MARR,
		MARL,
		MARS,
		RESI
	}
}
