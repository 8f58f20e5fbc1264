using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The GEDCOM event and attribute tags; Custom for a user's own kind.
	/// </summary>
	[Serializable]
	public enum EventType
	{
		BIRT,
		CHR,
		BAPM,
		DEAT,
		BURI,
		CREM,
		PROB,
		WILL,
		ADOP,
		CHRA,
		BARM,
		BASM,
		BLES,
		CONF,
		FCOM,
		ORDN,
		NATU,
		EMIG,
		IMMI,
		CENS,
		GRAD,
		RETI,
		RESI,
		EVEN,
		CAST,
		DSCR,
		EDUC,
		IDNO,
		NATI,
		NCHI,
		NMR,
		OCCU,
		PROP,
		RELI,
		SSN,
		TITL,
		FACT,
		ENGA,
		MARR,
		MARB,
		MARC,
		MARL,
		MARS,
		DIV,
		DIVF,
		ANUL,
		Event,
		Knowledge,
		Custom
	}
}
