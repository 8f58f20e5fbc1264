/*
 * Static one-line forwarders that take untyped object references, cast them to DataContext records
 * to read fields or to Tree objects to set fields, and return plain values, so callers can move
 * name, witness and association data across without static types. A few helpers wrap string
 * joining, replacement, rounding and decimal comparison. None of them keeps state, so they can be
 * called in any order. Passing an object of a different type makes the cast throw
 * InvalidCastException.
 */
using System;
using System.Text;

using App.Values;
using Records;

using Tree = Telvozo.MyFamilyTree;

namespace FamilyTreeImport3
{
    internal partial class FamilyTreeImporter
    {
        internal static long GetNameLinkId(object link)
        {
            return ((DataContext.MediaLink)link).MediaId;
        }

        internal static long GetNameLinkCount(object link)
        {
            // Returns the link's OwnerType field, not a count of items.
            return ((DataContext.MediaLink)link).OwnerType;
        }

        internal static void SetCallNumber(object citation, object callNumber)
        {
            ((Tree.SourceRepositoryCitation)citation).CallNumber = (string)callNumber;
        }

        internal static bool AreStringsEqual(object first, object second)
        {
            // Both arguments are cast to string first, so == compares contents ordinally instead
            // of references; two nulls compare equal, and a null against any string does not.
            return (string)first == (string)second;
        }

        internal static void SetAssociationRole(object association, Tree.Role value)
        {
            ((Tree.Association)association).Role = value;
        }

        internal static object GetRoleValue2(object role)
        {
            // Returns the record's RoleName as an untyped object.
            return ((DataContext.Role)role).RoleName;
        }

        internal static void SetCustomRole(object association, object customRole)
        {
            ((Tree.Association)association).CustomRole = (string)customRole;
        }

        internal static long GetPersonId2(object witness)
        {
            return ((DataContext.Witness2)witness).PersonId;
        }

        internal static object GetPersonSurnameValue(object witness)
        {
            // Reads the witness's Given field, not Surname.
            return ((DataContext.Witness2)witness).Given;
        }

        internal static object GetPersonSurname(object witness)
        {
            return ((DataContext.Witness2)witness).Surname;
        }

        internal static object GetPersonSuffix(object witness)
        {
            return ((DataContext.Witness2)witness).Suffix;
        }

        internal static object JoinStrings(object separator, object values)
        {
            // Throws ArgumentNullException when values is null, while a null separator or null
            // elements count as empty; for example, " " with {"Ann", "Lee"} gives "Ann Lee".
            return string.Join((string)separator, (string[])values);
        }

        internal static TextValue GetPersonNote2(object witness)
        {
            return ((DataContext.Witness2)witness).Note;
        }

        internal static object GetAssociationNotes(object association)
        {
            return ((Tree.Association)association).Notes;
        }

        internal static object GetNameValue2(object value)
        {
            // Forwards to LookupAbbreviation and returns its result unchanged.
            return LookupAbbreviation(value);
        }

        internal static object ReplaceInBuilder(object builder, object oldValue, object newValue)
        {
            // Returns the same builder after editing it in place; a null or empty oldValue throws,
            // and a null newValue deletes each match.
            return ((StringBuilder)builder).Replace((string)oldValue, (string)newValue);
        }

        internal static object GetNameRecordValue(object name)
        {
            return ((DataContext.Name)name).Given;
        }

        internal static void SetNameNames(object name, object names)
        {
            ((Tree.Name)name).Names = (string)names;
        }

        internal static object GetNameSurname(object name)
        {
            return ((DataContext.Name)name).Surname;
        }

        internal static void SetNameSurname(object name, object surname)
        {
            ((Tree.Name)name).Surname = (string)surname;
        }

        internal static object GetNameSuffix(object name)
        {
            return ((DataContext.Name)name).Suffix;
        }

        internal static object GetNickname(object name)
        {
            // Reads the source name's Nickname field.
            return ((DataContext.Name)name).Nickname;
        }

        internal static object GetNamePrivacy(object name)
        {
            return ((Tree.Name)name).Privacy;
        }

        internal static bool IsNamePrivate(object name)
        {
            // Reads privacy from the source DataContext.Name, whereas GetNamePrivacy reads the
            // target Tree.Name.
            return ((DataContext.Name)name).IsPrivate;
        }

        internal static bool IsNamePrimary(object name)
        {
            return ((DataContext.Name)name).IsPrimary;
        }

        internal static void SetNamePrimary(object name, bool value)
        {
            ((Tree.Name)name).IsPrimary = value;
        }

        internal static object GetNameNotes(object name)
        {
            return ((Tree.Name)name).Notes;
        }

        internal static TextValue GetNameNote(object name)
        {
            return ((DataContext.Name)name).Note;
        }

        internal static long GetNameType(object name)
        {
            return ((DataContext.Name)name).NameType;
        }

        internal static void SetNameType(object name, Tree.NameType value)
        {
            ((Tree.Name)name).NameType = value;
        }

        internal static void SetCustomNameType(object name, object customNameType)
        {
            ((Tree.Name)name).CustomNameType = (string)customNameType;
        }

        internal static double RoundDouble(double value, int digits)
        {
            // Midpoints round to even, so 0.5 becomes 0 and 1.5 becomes 2 with zero digits; digits
            // outside 0 to 15 throw ArgumentOutOfRangeException.
            return Math.Round(value, digits);
        }

        internal static bool IsDecimalLessOrEqual(decimal first, decimal second)
        {
            return first <= second;
        }

        internal static bool IsDecimalEqual(decimal first, decimal second)
        {
            // Decimal equality ignores trailing zeros, so 1.0m equals 1.00m.
            return first == second;
        }
    }
}
