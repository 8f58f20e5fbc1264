using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using FileExtensions;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        // The old media lists of a version-5 file: an entry with a path is converted, and a
        // person's entry with a path is linked to the new file.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsConvertiblePhoto(Photo photo) => !string.IsNullOrWhiteSpace(photo.RelativePath);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsConvertibleAttachment(Attachment attachment) => !string.IsNullOrWhiteSpace(attachment.RelativePath);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsConvertibleAudioVideo(AudioVideo audioVideo) => !string.IsNullOrWhiteSpace(audioVideo.RelativePath);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLinkedPhoto(Photo photo) => !string.IsNullOrWhiteSpace(photo.RelativePath);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLinkedAttachment(Attachment attachment) => !string.IsNullOrWhiteSpace(attachment.RelativePath);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLinkedAudioVideo(AudioVideo audioVideo) => !string.IsNullOrWhiteSpace(audioVideo.RelativePath);

        /// <summary>The type of a converted file follows its extension, as in the exporter's twin.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAudioVideoFile(object path) => FileExtensionFilter.IsSecondaryExtension(path);
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAttachmentFile(object path) => FileExtensionFilter.IsNotExcludedExtension(path);

        /// <summary>A file with no old property record reads its properties from the file itself.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignDefaultProperties(object file)
        {
            PackagedFileHelpers.PackagedFileUtil.LoadFileProperties(file);
        }

        /// <summary>Every converted file starts with no tags; the linking below fills them.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void NormalizeTags(object tags)
        {
            ((ObservableCollection<string>)tags).Clear();
        }
    }
}
