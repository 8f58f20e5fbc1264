namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// One 256-byte name record of the file: its order, the number of the person it belongs to
        /// and the name text.
        /// </summary>
        private class NamePart
        {
            private int nameOrder;
            public int GetNameOrder()
            {
                return nameOrder;
            }
            public void SetNameOrder(int a)
            {
                nameOrder = a;
            }
            private int personId;
            public int PersonId
            {
                get
                {
                    return personId;
                }
                set
                {
                    personId = value;
                }
            }
            private string fullName;
            public string GetFullName()
            {
                return fullName;
            }
            public void SetFullName(string a)
            {
                fullName = a;
            }
            private int lastPart;
            public void SetLastPart(int a)
            {
                lastPart = a;
            }
        }
    }
}
