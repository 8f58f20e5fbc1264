/*
 * Acts on the selected multimedia item and on the tree's shared multimedia collection: it opens
 * the current file or its folder, unlinks and deletes media, purges unused files, resolves remote
 * files and imports a missing file. The removal methods follow the same order. They clear the
 * selection, strip the file id from its owners (also clearing a person's primary image and crest
 * ids), call PrepareForRemoval, then remove the file from the collection and delete it from disk.
 * Next they sweep derived or generated files that no remaining file lists. Last, they drop
 * matching rows from itemSource, refresh it and select the first item that passes MatchesFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Windows;
using FamilyTree.Persistence;
using FileExtensions;
using FileIo;
using PackagedFileHelpers;

namespace Telvozo.MyFamilyTree
{
   public sealed partial class MultimediaViewModel : IdBase, IDisposable
   {
      /// <summary>
      /// Does nothing without a current file. A file that RequiresExtraction is extracted and
      /// launched without the existence check. Any other file is passed to LaunchPath only if it
      /// exists, has a non-blank path and matches none of the five looked-up types or extensions.
      /// </summary>
      internal void ReleaseCurrentFile()
      {
         MultimediaItemViewModel item = currentItem;
         PackagedFile file = item?.PackagedFile;
         if (file == null)
            return;

         if (RequiresExtraction(file))
         {
            LaunchFile(ExtractFile(file));
            return;
         }

         if (!FileExists(file))
            return;
         if (string.IsNullOrWhiteSpace(file.FullyQualifiedPath))
            return;
         // A match on any one of these five lookups ends the method without launching anything.
         if (IsFileOfType(file.FullyQualifiedPath, LookupString(66696)))
            return;
         if (FileExtensionFilter.MatchesExtension(file.FullyQualifiedPath, LookupString(66676)))
            return;
         if (IsFileOfType(file.FullyQualifiedPath, LookupString(66714)))
            return;
         if (IsFileOfType(file.FullyQualifiedPath, LookupString(66736)))
            return;
         if (FileExtensionFilter.MatchesExtension(file.FullyQualifiedPath, LookupString(51780)))
            return;

         LaunchPath(file.FullyQualifiedPath);
      }

      /// <summary>
      /// Passes the current file's folder to LaunchPath only when the file exists and GetFolderPath
      /// returns a non-blank value.
      /// </summary>
      internal void PruneEmptyPaths()
      {
         MultimediaItemViewModel item = currentItem;
         PackagedFile file = item?.PackagedFile;
         if (file == null)
            return;

         if (!FileExists(file))
            return;
         if (IsBlank(GetFolderPath(file)))
            return;

         LaunchPath(GetFolderPath(file));
      }

      /// <summary>
      /// Removes the current item and its file id from the people and facts that hold it, then
      /// deletes the file if nothing still uses it.
      /// </summary>
      internal void UnlinkMultimediaFromPeople()
      {
         MultimediaItemComparer comparer = new MultimediaItemComparer();
         // The target is captured before the selection is cleared, because every later step reads
         // comparer.TargetItem. The selection stays cleared even if one of the next two checks
         // returns early.
         comparer.TargetItem = CurrentItem;
         CurrentItem = null;

         if (comparer.TargetItem?.PackagedFile == null)
            return;
         // A file at a shared location is left untouched, and its row stays in itemSource.
         if (IsSharedLocation(GetStorageLocation(comparer.TargetItem.PackagedFile)))
            return;

         itemSource.Remove(comparer.TargetItem);
         string id = comparer.TargetItem.PackagedFile.Id;

         List<IMultimedia> owners = new List<IMultimedia>();
         // With editFlags at 10, only the current person is searched, along with the person's
         // facts, the citations of those facts and names, and the person's own citations. Any
         // other value searches every item from FlaggedMediaItems.
         if (editFlags == 10)
         {
            owners.Add(currentPerson);
            owners.AddRange(currentPerson.Facts ?? Enumerable.Empty<Fact>());
            owners.AddRange(currentPerson.Facts?.SelectMany<Fact, Citation>(CachedDelegates.ItemPredicates.FactCitations) ?? Enumerable.Empty<Citation>());
            owners.AddRange(currentPerson.Names?.Names?.SelectMany<Name, Citation>(CachedDelegates.ItemPredicates.NameCitations) ?? Enumerable.Empty<Citation>());
            owners.AddRange(currentPerson.Citations?.Citations ?? Enumerable.Empty<Citation>());
         }
         else
         {
            owners = FamilyTreeContext.Instance.GetFamilyView().FlaggedMediaItems().ToList();
         }

         foreach (IMultimedia owner in owners)
         {
            // Remove returns false for owners that never held the id, so those are skipped. Owners
            // that are not a Person lose only the link.
            if (!owner.Multimedia.Remove(id))
               continue;

            Person person = owner as Person;
            if (person == null)
               continue;

            if (person.PrimaryImageId == id)
            {
               person.PrimaryImageId = string.Empty;
               SetHasPhoto(person, false);
               SetPhoto(person, null);
            }

            if (person.FamilyCrestId == id)
               person.FamilyCrestId = string.Empty;
         }

         PrepareForRemoval();

         // The file leaves the collection and the disk only when no flagged item still holds it
         // according to ContainsTargetFile.
         if (!FamilyTreeContext.Instance.GetFamilyView().FlaggedMediaItems().Any(comparer.ContainsTargetFile))
         {
            FamilyTreeContext.Instance.Multimedia.Remove(comparer.TargetItem.PackagedFile);
            DeleteFile(comparer.TargetItem.PackagedFile.FullyQualifiedPath);
         }

         // Both lists are taken after the removal above. A derived file whose Id no remaining file
         // lists is removed and deleted. For example, if the removed file was the only one naming
         // derived id X, then X is swept.
         List<PackagedFile> derivedFiles = FamilyTreeContext.Instance.Multimedia.Where<PackagedFile>(CachedDelegates.ItemPredicates.IsDerivedFile).ToList();
         List<string> usedIds = FamilyTreeContext.Instance.Multimedia.Where<PackagedFile>(CachedDelegates.ItemPredicates.HasDerivedFiles).SelectMany<PackagedFile, string>(CachedDelegates.ItemPredicates.DerivedFileIds).ToList();
         foreach (PackagedFile derived in derivedFiles)
         {
            if (usedIds.Contains(derived.Id))
               continue;

            FamilyTreeContext.Instance.Multimedia.Remove(derived);
            DeleteFile(derived.FullyQualifiedPath);
         }

         // Every row that SameFileAs matches is dropped, not only the target row.
         IEnumerable<MultimediaItemViewModel> sameFileItems = itemSource.Items.Where<MultimediaItemViewModel>(comparer.SameFileAs);
         CollectionUtilities.CollectionExtensions.RemoveRange<MultimediaItemViewModel>(itemSource.Items, sameFileItems.ToList());
         itemSource.Refresh(true);
         CurrentItem = itemSource.FindFirst(null, MatchesFilter);
         RaiseItemsChanged();
      }

      internal void ResolveMissingFiles()
      {
         // Counted before the dialog so the later comparison can tell whether the dialog changed
         // anything. The dialog appears only when at least one remote file exists.
         int missingCount = FamilyTreeContext.Instance.Multimedia.Count<PackagedFile>(PackagedFileUtil.IsRemoteFile);
         if (missingCount > 0)
         {
            ResolveFilesDialog dialog = new ResolveFilesDialog(null);
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();
            CleanUpDialog(dialog);
         }

         // The tree's files tell of a change, so the multimedia page lists them again, only if the
         // dialog changed the number of remote files. If the count is unchanged, the selection is
         // kept.
         if (missingCount == FamilyTreeContext.Instance.Multimedia.Count<PackagedFile>(PackagedFileUtil.IsRemoteFile))
            return;

         ForgetItem(itemSource, CurrentItem);
         CurrentItem = null;
         FamilyTreeContext.Instance.Multimedia.Refresh();
      }

      /// <summary>
      /// Lets go of a dialog once it is closed.
      /// </summary>
      private static void CleanUpDialog(DPIWindow dialog)
      {
         dialog.Dispose();
      }

      /// <summary>
      /// Each unused file not at a shared location is unlinked, removed and deleted in turn. The
      /// generated-file sweep runs again after each file.
      /// </summary>
      internal void PurgeUnusedMedia()
      {
         List<PackagedFile> unusedFiles = FamilyTreeContext.Instance.Multimedia.Where<PackagedFile>(CachedDelegates.ItemPredicates.IsUnusedFile).ToList();
         if (unusedFiles.Count <= 0)
            return;

         MultimediaItemViewModel current = CurrentItem;
         CurrentItem = null;
         // The selection is cleared first so that the forgotten item is no longer current.
         ForgetItem(itemSource, current);

         // Owners are listed once and reused for every unused file.
         List<IMultimedia> owners = FamilyTreeContext.Instance.GetFamilyView().FlaggedMediaItems().ToList();
         foreach (PackagedFile unusedFile in unusedFiles)
         {
            ItemContext context = new ItemContext();
            context.File = unusedFile;
            if (IsSharedLocation(GetStorageLocation(context.File)))
               continue;

            string id = context.File.Id;
            foreach (IMultimedia owner in owners)
            {
               Person person = owner as Person;
               // Here, owners that are not a Person are skipped before Remove, so their links to
               // the file are kept.
               if (person == null)
                  continue;
               if (!owner.Multimedia.Remove(id))
                  continue;

               if (person.PrimaryImageId == id)
               {
                  person.PrimaryImageId = string.Empty;
                  SetHasPhoto(person, false);
                  SetPhoto(person, null);
               }

               if (person.FamilyCrestId == id)
                  person.FamilyCrestId = string.Empty;
            }

            PrepareForRemoval();
            FamilyTreeContext.Instance.Multimedia.Remove(context.File);
            FileHelpers.DeleteFileIfNotBlank(context.File.FullyQualifiedPath);

            // Because this runs inside the loop, generated files freed by earlier deletions are
            // caught on the next pass too.
            List<PackagedFile> generatedFiles = FamilyTreeContext.Instance.Multimedia.Where<PackagedFile>(CachedDelegates.ItemPredicates.IsGeneratedFile).ToList();
            List<string> usedIds = FamilyTreeContext.Instance.Multimedia.Where<PackagedFile>(CachedDelegates.ItemPredicates.HasGeneratedFiles).SelectMany<PackagedFile, string>(CachedDelegates.ItemPredicates.GeneratedFileIds).ToList();
            foreach (PackagedFile generated in generatedFiles)
            {
               if (usedIds.Contains(generated.Id))
                  continue;

               FamilyTreeContext.Instance.Multimedia.Remove(generated);
               DeleteFile(generated.FullyQualifiedPath);
            }

            IEnumerable<MultimediaItemViewModel> fileItems = itemSource.Items.Where<MultimediaItemViewModel>(context.MatchesItemFile);
            CollectionUtilities.CollectionExtensions.RemoveRange<MultimediaItemViewModel>(itemSource.Items, fileItems.ToList());
         }

         itemSource.Refresh(true);
         CurrentItem = itemSource.FindFirst(null, MatchesFilter);
         RaiseItemsChanged();
      }

      /// <summary>
      /// Acts only when the current file does not exist on disk. It tries to import the file, and
      /// on success selects the row with that path and refreshes the multimedia.
      /// </summary>
      internal void ShowSelectedFile()
      {
         if (currentItem?.PackagedFile == null)
            return;
         if (FileExists(currentItem.PackagedFile))
            return;
         if (!PackagedFileUtil.TryImportFile(currentItem.PackagedFile, FamilyTreeContext.Instance.Family, false))
            return;

         SelectByPath(itemSource, currentItem.PackagedFile.FullyQualifiedPath);
         RefreshMultimedia();
      }
   }
}
