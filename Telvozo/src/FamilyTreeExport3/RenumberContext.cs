using System.Collections.Generic;

namespace FamilyTreeExport3 {
    /// <summary>
    /// The state of one pass that gives old records stable ids: each old id mapped to the new id
    /// it was given, so every reference to the same old id gets the same new one. Passed by ref
    /// through the renumbering helpers.
    /// </summary>
    internal struct RenumberContext {
        public Dictionary<string, string> IdMap;
    }
}
