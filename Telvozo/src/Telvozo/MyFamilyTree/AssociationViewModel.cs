/*
 * Wraps one association item, which may be a person, a fact or a spouse link, together with its
 * owning parent, the associated person and the association record. Typed accessors cast the item,
 * IsReadOnly combines fact privacy rules with the item's own privacy, and ToString builds a
 * localized "part of" description.
 */
using Enums;
using PrivacyControl;
using Strings = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    public class AssociationViewModel : IdBase
    {
        #region Fields
        IPrivacy _Parent;
        IAssociation _Item;
        Person _Associate;
        Association _Association; 
        #endregion

        #region Properties
        public Person Person
        {
            get { return Item as Person; }
        }

        public Fact Fact
        {
            get { return Item as Fact; }
        }

        public SpouseLink SpouseLink
        {
            get { return Item as SpouseLink; }
        }

        public IPrivacy Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
            }
        }

        public IAssociation Item
        {
            get { return _Item; }
            set
            {
                _Item = value;
            }
        }

        public Person Associate
        {
            get { return _Associate; }
            internal set
            {
                _Associate = value;
            }
        }

        public Association Association
        {
            get { return _Association; }
            set
            {
                _Association = value;
            }
        }

        public bool IsReadOnly
        {
            // A fact is locked when the privacy rules lock it for its parent person or spouse
            // link; a person or spouse-link item is locked when its own privacy is read-only;
            // anything else is editable.
            get
            {
                if (Fact != null)
                {
                    if (Parent is Person parentPerson && PrivacyRules.IsFactReadOnly(parentPerson, Fact))
                        return true;

                    if (Parent is SpouseLink spouseLink && PrivacyRules.IsSpouseFactReadOnly(spouseLink, Fact))
                        return true;
                }

                // The direct cast requires the privacy object to be a Privacy; any other type
                // throws InvalidCastException.
                if (Person != null && ((Privacy)Person.Privacy).IsReadOnly)
                    return true;

                if (SpouseLink != null && ((Privacy)SpouseLink.Privacy).IsReadOnly)
                    return true;

                return false;
            }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // The name falls back from the associate's full name to the record's stored person
            // name, and the role from its localized value to the custom role; with no associate
            // and no association, both arguments are null.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.AssociationIsPartOf, Associate?.PrimaryName?.FullNamesFullSurname ?? (object)Association?.PersonName, Association?.Role.LocalizedValue() ?? Association?.CustomRole);
        }
        #endregion
    }
}
