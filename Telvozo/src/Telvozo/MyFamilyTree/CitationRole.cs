/*
 * Serializable enum of the roles a citation can take, with Custom and Blank choices.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum CitationRole
    {
        /// <summary>
        /// Values follow declaration order, so this is 0 and Blank is 7.
        /// </summary>
        CitationRoleCHIL,
        CitationRoleHUSB,
        CitationRoleWIFE,
        CitationRoleMOTH,
        CitationRoleFATH,
        CitationRoleSPOU,
        Custom,
        Blank
    }
}
