/*
 * Reports whether persons, facts, spouse relationships and packaged files are read-only. A null
 * record counts as read-only. Otherwise the result comes from Privacy.IsReadOnly on the record
 * and, for facts and relationships, on the people they involve. Every check uses short-circuiting
 * ||, so later casts run only when all earlier tests were false.
 */
using Telvozo.MyFamilyTree;

namespace PrivacyControl;
internal abstract class PrivacyRules
{
	internal static bool IsPersonReadOnly(object person) =>
		person is null ||
			PrivacyRules.IsPrivacyReadOnly(PrivacyRules.GetPersonPrivacy(person));

	/// <summary>
	/// The fact is locked when it is missing, when its person passes IsPersonReadOnly, or when the
	/// fact's own privacy is read-only; the checks stop at the first true.
	/// </summary>
	internal static bool IsFactReadOnly(object person, object fact) =>
		fact is null ||
			PrivacyRules.IsPersonLocked(person) ||
			PrivacyRules.IsPrivacyReadOnly(PrivacyRules.GetFactPrivacy(fact));

	/// <summary>
	/// The checks run in this order: fact null, person, spouse, relationship, then the fact's own
	/// privacy. A null person or spouse counts as read-only through IsPersonReadOnly.
	/// </summary>
	internal static bool IsSpouseFactReadOnly(object rel, object fact) =>
		fact is null ||
			PrivacyRules.IsPersonReadOnly(PrivacyRules.GetSpouseLinkPerson(rel)) ||
			PrivacyRules.IsPersonReadOnly(PrivacyRules.GetSpouseLinkSpouse(rel)) ||
			PrivacyRules.IsRelationshipReadOnly(rel) ||
			PrivacyRules.IsPrivacyReadOnly(((Fact)fact).Privacy);

	/// <summary>
	/// The two people are judged by their own IsReadOnly property here, not by their Privacy,
	/// unlike in IsSpouseFactReadOnly.
	/// </summary>
	internal static bool IsRelationshipReadOnly(object relationship) =>
		relationship is null ||
			PrivacyRules.IsPrivacyReadOnly(((SpouseLink)relationship).Privacy) ||
			((SpouseLink)relationship).Person.IsReadOnly ||
			((Person)PrivacyRules.GetSpouseLinkSpouse(relationship)).IsReadOnly;

	internal static bool IsPackagedFileReadOnly(
		object profilePortrait, bool resetIsChecked = false) =>
		profilePortrait is null ||
			PrivacyRules.IsPrivacyReadOnly(
				PrivacyRules.GetPackagedFilePrivacy(profilePortrait));

	internal static object GetPersonPrivacy(object person) =>
		((Person)person).Privacy;

	internal static bool IsPrivacyReadOnly(object privacy) =>
		((Privacy)privacy).IsReadOnly;

	/// <summary>
	/// Delegates to IsPersonReadOnly, so a null person is locked.
	/// </summary>
	internal static bool IsPersonLocked(object person) =>
		PrivacyRules.IsPersonReadOnly(person);

	internal static object GetFactPrivacy(object fact) =>
		((Fact)fact).Privacy;

	internal static object GetSpouseLinkPerson(object relationship) =>
		((SpouseLink)relationship).Person;

	internal static object GetSpouseLinkSpouse(object relationship) =>
		((SpouseLink)relationship).Spouse;

	internal static object GetPackagedFilePrivacy(object packagedFile) =>
		((PackagedFile)packagedFile).Privacy;
}
