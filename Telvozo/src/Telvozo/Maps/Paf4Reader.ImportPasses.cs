/*
 * Builds the program's family-tree model from records already read into static fields, adding each
 * new repository, source, file, author and fact to the shared DataCollection. Several passes fill
 * dictionaries keyed by a 1-based record position, so that later passes can link records to
 * objects made earlier. PrintParameter fills _MockService with repository values, which
 * AddParameter looks up to attach repository citations, so PrintParameter has to run first.
 * ConnectParameter runs four preparatory calls and then passes one fact list through
 * MoveParameter, PrepareParameter and DefineParameter in that order. ResolveParameter unpacks a
 * six-byte field into its parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.Services;

using MyFamilyTree.Workers;

namespace Telvozo.Maps {
  internal partial class Paf4Reader {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string CalcParameter(object data, int offset, int length, int recordSize, int recordIndex) {
      // The field's absolute start is offset plus recordIndex times recordSize; for example,
      // offset 4, recordSize 20 and recordIndex 3 give byte 64. The string is the first element of
      // the array that the call returns.
      return (string)((object[])RunSupportedWatcher(FillSupportedWatcher(_ManagerService, data, offset + recordIndex * recordSize, length), new char[1]))[0];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static ContainerInitializerAuth ResolveParameter(object data, int offset, int length) {
      ContainerInitializerAuth result = new ContainerInitializerAuth();
      // Bit 0 of the first byte sets a flag, and the flag decides whether the string starting at
      // offset + 2 is read below.
      PrintSupportedWatcher(result, (((byte[])data)[offset] & 1) == 1);
      if (SelectSupportedWatcher(result)) {
        LogoutSupportedWatcher(result, PostParameter(data, offset + 2, 0, 0));
      }
      // Adds three parts: bit 0 of byte 0 moved up to 512, byte 1 times 32, and the top five bits
      // of byte 0 moved down. For example, byte 0 = 9 and byte 1 = 2 give 512 + 64 + 1 = 577. The
      // parts are added rather than OR-ed, so overlapping bits carry.
      SetSupportedWatcher(result, ((((byte[])data)[offset] & 1) << 9) + (((byte[])data)[offset + 1] << 5) + ((((byte[])data)[offset] & 248) >> 3));
      StartSupportedWatcher(result, (((byte[])data)[offset + 2] & 248) >> 3);
      ResolveSupportedWatcher(result, (((byte[])data)[offset + 3] & 248) >> 3);
      NewSupportedWatcher(result, ((byte[])data)[offset + 4] & 7);
      ReadSupportedWatcher(result, (((byte[])data)[offset + 4] & 248) >> 3);
      MapSupportedWatcher(result, ((byte[])data)[offset + 5]);
      return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ConnectParameter() {
      ManageSupportedWatcher();
      RemoveSupportedWatcher();
      VerifySupportedWatcher();
      LoginSupportedWatcher();
      // MoveParameter adds to this copied list, and the two passes after it receive the same list.
      List<Fact> facts = new List<Fact>(WriteSupportedWatcher(_CallbackService));
      MoveParameter(facts);
      PrepareParameter(facts);
      DefineParameter(facts);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void RestartParameter() {
      Author author = new Author();
      CheckSupportedWatcher(author, true);
      // The author's name is built from two values of m_ParserService passed through a formatting
      // call.
      InvokeSupportedWatcher(author,
        CalculateSupportedWatcher(ForgotSupportedWatcher(UpdateSupportedTokenizer(35294), new string[] { (string)RateSupportedWatcher(m_ParserService), (string)InstantiateSupportedWatcher(m_ParserService) })));
      // The next six calls copy parser values into the same object taken from the author, which is
      // then added to the author collection.
      RevertSupportedWatcher(CountSupportedWatcher(author), RegisterSupportedWatcher(m_ParserService));
      PrepareSupportedVal(CountSupportedWatcher(author), AssetSupportedVal(m_ParserService));
      DefineSupportedVal(CountSupportedWatcher(author), ChangeSupportedVal(m_ParserService));
      PatchSupportedVal(CountSupportedWatcher(author), DeleteSupportedVal(m_ParserService));
      ConcatSupportedVal(CountSupportedWatcher(author), StopSupportedVal(m_ParserService));
      CompareSupportedVal(CountSupportedWatcher(author), PostSupportedVal(m_ParserService));
      ((Collection<Author>)CallSupportedVal(m_ProductService)).Add(author);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void AddParameter() {
      // The index is incremented before the skip check, so the keys match each record's 1-based
      // position even when earlier records are skipped.
      int index = 0;
      advisorService = new Dictionary<int, string>(CreateSupportedVal(_PageService) * 4);
      foreach (EventProcessException item in _PageService) {
        Source source = new Source();
        index++;
        // A skipped record gets no dictionary entry and no Source, so later lookups of its
        // position find nothing.
        if (InterruptSupportedVal(item)) {
          continue;
        }
        advisorService.Add(index, (string)PublishSupportedVal(source));
        InsertSupportedVal(source, AddSupportedVal(item));
        OrderSupportedVal(source, CalcSupportedVal(item));
        CloneSupportedVal(source, CancelSupportedVal(item));
        // A repository citation is attached only when the record's repository position was stored
        // by PrintParameter. Repositories that were skipped or missing give a source with no
        // repository.
        if (_MockService.ContainsKey(EnableSupportedVal(item))) {
          SourceRepositoryCitation repositoryCitation = new SourceRepositoryCitation();
          RestartSupportedVal(repositoryCitation, _MockService[EnableSupportedVal(item)]);
          // The call number is added only when the check on the value returns false.
          if (!MoveSupportedVal(AwakeSupportedVal(item))) {
            CallNumber callNumber = new CallNumber();
            ListSupportedVal(callNumber, AwakeSupportedVal(item));
            repositoryCitation.CallNumbers.Add(callNumber);
          }
          source.Repositories.Add(repositoryCitation);
        }
        ((DataCollection)m_ProductService).SourceCollection.Add(source);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void PrintParameter() {
      int index = 0;
      // The capacity is four times the record count. Keys are 1-based positions, and AddParameter
      // looks them up.
      _MockService = new Dictionary<int, string>(DestroySupportedVal(attrService) * 4);
      foreach (ValAlgo item in attrService) {
        Repository repository = new Repository();
        index++;
        if (PopSupportedVal(item)) {
          continue;
        }
        _MockService.Add(index, (string)PublishSupportedVal(repository));
        CustomizeSupportedVal(repository, ExcludeSupportedVal(item));
        RevertSupportedWatcher(ViewSupportedVal(repository), InitSupportedVal(item));
        PrepareSupportedVal(ViewSupportedVal(repository), FindSupportedVal(item));
        DefineSupportedVal(ViewSupportedVal(repository), UpdateSupportedVal(item));
        ReflectSupportedVal(ViewSupportedVal(repository), ValidateSupportedVal(item));
        ConcatSupportedVal(ViewSupportedVal(repository), ResetSupportedVal(item));
        ((DataCollection)m_ProductService).RepositoryCollection.Add(repository);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void NewParameter() {
      int index = 0;
      baseService = new Dictionary<int, string>(IncludeSupportedVal(_ServerService) * 4);
      foreach (TaskStubService item in _ServerService) {
        index++;
        string path;
        // Only records whose path resolves to an existing file through facadeService are imported,
        // and the resolved path is used from here on.
        if (ConnectSupportedVal(QuerySupportedVal(item)) &&
          PackagedFileHelpers.PackagedFileUtil.FilePathExists(QuerySupportedVal(item), out path, new[] { facadeService }, false)) {
          bool isPhoto = TestSupportedVal(path);
          bool isAudioVideo = DisableSupportedVal(path);
          bool isAttachment = ConnectSupportedVal(path);
          PackagedFile packagedFile = null;
          // The checks run in order: photo, then audio/video, then attachment.
          try {
            /* Create the file object */
            if (isPhoto) {
              packagedFile = new Photo(path, (DataCollection)m_ProductService);
            } else if (isAudioVideo) {
              packagedFile = new AudioVideo(path, (DataCollection)m_ProductService);
            } else if (isAttachment) {
              packagedFile = new Attachment(path, (DataCollection)m_ProductService);
            }
            ((DataCollection)m_ProductService).PackagedFileCollection.Add(packagedFile);
          } catch {
            // If creating or adding the file throws, the record is skipped and no position entry
            // is stored for it.
            continue;
          }
          if (packagedFile != null) {
            SortSupportedVal(CollectSupportedVal(packagedFile), FlushSupportedVal(item));
            GetSupportedVal(CollectSupportedVal(packagedFile), VisitSupportedVal(item));
            baseService.Add(index, (string)PublishSupportedVal(packagedFile));
          }
        }
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void MoveParameter(ICollection<Fact> task) {
      _RefService = new Dictionary<string, string>(_CallbackService.Count * 4);
      foreach (GlobalAlgo fact in _CallbackService) {
        // LoginWorker() is a 1-based index into _InterpreterService, so a value of 0 would index
        // -1 and throw.
        Fact newFact = new Fact { Tag = _InterpreterService[fact.LoginWorker() - 1].ResolveMapping(), IsPrimary = true };
        // A fact with this tag becomes an LDS baptism fact instead. The newFact built above is
        // then dropped.
        if (newFact.Tag == CustomerCustomer.DeleteGenericInitializer(59172)) {
          LDSBaptismFact ldsBaptism = new LDSBaptismFact((string)CustomerCustomer.DeleteGenericInitializer(59172));
          ldsBaptism.FactType = FactType.LDS;
          ldsBaptism.IsPrimary = true;
          ldsBaptism.TempleCode = global::MyFamilyTree.Identifiers.Paf2Reader.CheckSupportedIdentifier(fact.Place);
          // The place description is kept only when the place resolves to no known temple code.
          if (ldsBaptism.TempleCode == LDSTempleCode.BLANK) {
            ldsBaptism.PlaceDetails.Description = fact.Place;
          }
          // Baptisms always take the date together with its end date, whatever mode the tag's
          // entry gives.
          ldsBaptism.FactDate = GetParameter(fact.Date, fact.EndDate);
          ldsBaptism.Privacy.IsPrivate = fact.RateWorker() == CustomerCustomer.DeleteGenericInitializer(51194);
          CollectionHelpers.AddItems(ldsBaptism.Citations.Citations, VerifyParameter(fact.Citation));
          ldsBaptism.Details = fact.Description;
          // Unlike other facts, the description is passed as empty, so it plays no part in whether
          // the baptism is kept.
          if (RemoveParameter(fact.Date, fact.Place, fact.Citation, String.Empty)) {
            // Maps the new fact's id to the record's type joined to its id. Dictionary.Add throws
            // if the same new id appears twice.
            _RefService.Add(ldsBaptism.Id, String.Concat(fact.Type, fact.Id));
            task.Add(ldsBaptism);
          }
        } else {
          string factType = fact.Type;
          if (factType == CustomerCustomer.DeleteGenericInitializer(44202)) {
            // The fact is a Member fact when its tag is in _SerializerService or its description
            // is blank, and a Custom fact otherwise.
            newFact.FactType = (Enumerable.Contains((IEnumerable<string>)_SerializerService, newFact.Tag) || String.IsNullOrWhiteSpace(fact.Description) ? FactType.Member : FactType.Custom);
          } else if (factType == CustomerCustomer.DeleteGenericInitializer(25446)) {
            newFact.FactType = FactType.Family;
          }
          // When the tag is blank, the entry's title is kept as the custom tag and the tag is
          // replaced by a fixed value.
          if (String.IsNullOrWhiteSpace(newFact.Tag)) {
            newFact.CustomFactTag = _InterpreterService[fact.LoginWorker() - 1].Title;
            newFact.Tag = (string)CustomerCustomer.DeleteGenericInitializer(29286);
          }
          // Mode 1 reads a single date, and mode 2 reads a date with an end date. Any other mode
          // leaves FactDate unset.
          switch (_InterpreterService[fact.LoginWorker() - 1].AddMapping()) {
            case 1: {
              newFact.FactDate = CustomizeParameter(fact.Date);
              break;
            }
            case 2: {
              newFact.FactDate = GetParameter(fact.Date, fact.EndDate);
              break;
            }
          }
          newFact.PlaceDetails.Description = fact.Place;
          newFact.Privacy.IsPrivate = fact.RateWorker() == CustomerCustomer.DeleteGenericInitializer(51194);
          CollectionHelpers.AddItems(newFact.Citations.Citations, VerifyParameter(fact.Citation));
          newFact.Details = fact.Description;
          // Only facts that RemoveParameter accepts are indexed and added, so a rejected fact has
          // no entry in _RefService.
          if (RemoveParameter(fact.Date, fact.Place, fact.Citation, fact.Description)) {
            _RefService.Add(newFact.Id, String.Concat(fact.Type, fact.Id));
            task.Add(newFact);
          }
        }
      }
    }
  }
}
