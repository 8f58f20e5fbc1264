/*
 * Upgrades a DataCollection, passed as object, by steps gated on the number b. Each step returns
 * at once when b reaches its threshold. One step strips parent-role associations and marks
 * packaged files resolved. The other moves photo dates and rebuilds tasks from obsolete fields.
 */
using System;
using CollectionUtilities;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        /// <summary>
        /// Runs only for b below 9.2. The matching associations are copied with ToList before
        /// RemoveRange, so removal does not change the list being filtered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DropParentAssociations(object a, double b) { if (b >= 9.2)
            return; foreach (var person in ((DataCollection)a).PeopleCollection)
            { var associationsImpacted = person.Associations.Where(association => association.Role is Role.Father or Role.Mother or Role.Parent).ToList(); person.Associations.RemoveRange(associationsImpacted); }
            // Every packaged file is marked resolved, even when no person lost an association.
            foreach (var packagedFile in ((DataCollection)a).PackagedFileCollection)
                packagedFile.IsResolved = true; }
        /// <summary>
        /// Gated at 9.1, so a b of 9.1 skips this step but still runs the one above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void MovePhotoDatesAndTasks(object a, double b) { if (b >= 9.1)
            return; foreach (var packagedFile in ((DataCollection)a).PackagedFileCollection)
            {
                SetPackagedFileDate(GetPackagedFileProperties(packagedFile), ToCustomDate(packagedFile.Properties.ObsoleteDateTaken));
                // Cleared after the converted date is stored, so the obsolete field no longer
                // carries it.
                packagedFile.Properties.ObsoleteDateTaken = null;
            }
            // Every task is replaced by a copy made from its old fields: the ToList copy is passed
            // so the replacement does not enumerate the collection it is changing.
            CollectionUtilities.CollectionExtensions.ReplaceAll(((DataCollection)a).TaskCollection, ((DataCollection)a).TaskCollection.Select(task => new Task { Title = task.ObsoleteTaskSummary, Description = task.ObsoleteTaskDescription, Status = task.ObsoleteTaskStatus, Priority = task.ObsoleteTaskPriority, OpenDate = ToCustomDate(task.ObsoleteStartDate), ClosedDate = ToCustomDate(task.ObsoleteCompletedDate) }).ToList()); }
    }
}
