namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// One 39-byte link of a child to a marriage: the sealing date and the source, relation and
        /// remark read with it.
        /// </summary>
        private class EventRecord
        {
            private DateValue parent;
            public DateValue GetParent()
            {
                return parent;
            }
            public void SetParent(DateValue a)
            {
                parent = a;
            }
            private int sortIndex;
            public int GetSortIndex()
            {
                return sortIndex;
            }
            public void SetSortIndex(int a)
            {
                sortIndex = a;
            }
            private int relationCode;
            public int GetRelationCode()
            {
                return relationCode;
            }
            public void SetRelationCode(int a)
            {
                relationCode = a;
            }
            private bool isPrimary;
            public bool GetIsPrimary()
            {
                return isPrimary;
            }
            public void SetIsPrimary(bool a)
            {
                isPrimary = a;
            }
            private string remark;
            public string GetRemark()
            {
                return remark;
            }
            public void SetRemark(string a)
            {
                remark = a;
            }
            private int child;
            public int Child
            {
                get
                {
                    return child;
                }
                set
                {
                    child = value;
                }
            }
            private int marriage;
            public int Marriage
            {
                get
                {
                    return marriage;
                }
                set
                {
                    marriage = value;
                }
            }
        }
    }
}
