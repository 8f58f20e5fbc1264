using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        /// <summary>The temple code of an old LDS fact as a number; a fact of no temple gives 0 (BLANK).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetTempleCodeNumber(object fact)
        {
            return (int)((fact as LDSFact)?.TempleCode ?? LDSTempleCode.BLANK);
        }

        /// <summary>The place of a converted ordinance names its temple by code, as GEDCOM's TEMP does.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetTemplePlace(object place, LDSTempleCode temple)
        {
            ((Place)place).Description = temple.ToString();
        }

        /// <summary>Copies the place of the old fact onto the new one.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopyPlace(object source, object target)
        {
            ((Place)target).Description = ((Place)source).Description;
            ((Place)target).Latitude = ((Place)source).Latitude;
            ((Place)target).Longitude = ((Place)source).Longitude;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetNoteCollection(object item)
        {
            return ((ObjectBaseWithNote)item).Notes;
        }

        /// <summary>Adds the notes of the old fact to those of the new one.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddNotes(object target, object source)
        {
            CollectionUtilities.CollectionExtensions.AddRange(((NoteCollection)target).Notes, ((NoteCollection)source).Notes);
        }
    }
}
