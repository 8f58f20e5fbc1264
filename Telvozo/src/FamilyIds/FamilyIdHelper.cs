/*
 * Manages a hashed family ID on a DataCollection. A fixed table string is hashed to make the
 * default ID, ApplyFamilyId stores a hash of a password, and HasValidFamilyId checks that the
 * stored ID is set and is not the default.
 */
using App.Security.Passwords;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyIds
{
    internal abstract class FamilyIdHelper
    {
        internal static string Default() {
            return PasswordHasher.HashPasswordRaw(StringTable.cwao(169454));
        }

        internal static void AssignFamilyId(object collection, object password)
        {
            DataCollection data = (DataCollection)collection;
            // The ID is reset to the default hash only when the given password verifies against
            // the current ID.
            if (PasswordHasher.VerifyPassword((string)password, data.FamilyId))
            {
                data.FamilyId = PasswordHasher.HashPasswordRaw(StringTable.cwao(169454));
            }
        }

        internal static void ApplyFamilyId(object collection, object password)
        {
            ((DataCollection)collection).FamilyId = (string)PasswordHasher.HashPassword((string)password);
        }

        internal static bool HasValidFamilyId(object collection)
        {
            string familyId = ((DataCollection)collection).FamilyId;
            if (familyId == null)
            {
                return false;
            }
            // An ID counts as not valid if it is null, shorter than 88 characters, or verifies
            // against the default string.
            if (familyId.Length < 88)
            {
                return false;
            }
            return !PasswordHasher.VerifyPasswordRaw(StringTable.cwao(169454), familyId);
        }
    }
}
