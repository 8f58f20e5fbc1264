namespace Telvozo.Mocks {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    
    internal partial class FtwTextReader {
        
        /// <summary>
        /// Kept out of inlining. Marks at most one fact primary: the first in enumeration order
        /// whose match succeeds; other facts, including ones already primary, are left unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void MoveAdapter(System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact> last, object caller) {
            FtwTextReader.ListenerPublisherStub processor = new FtwTextReader.ListenerPublisherStub();
            // Throws InvalidCastException if caller is a non-string; a null caller passes through
            // as a null tag.
            processor.tag = ((string)(caller));
            global::Telvozo.MyFamilyTree.Fact second = System.Linq.Enumerable.FirstOrDefault(last, new System.Func<global::Telvozo.MyFamilyTree.Fact, bool>(processor.InsertConfig));
            // Empty input or no match leaves everything untouched.
            if ((second != null)) {
                second.IsPrimary = true;
            }
        }
    }
}
