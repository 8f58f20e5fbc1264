/*
 * Converts imported binary rows into the family-tree data model: repositories, sources, packaged
 * media files, an author and facts. The static helpers at the top decode values found at start +
 * index * stride in a byte buffer: integers, GUID strings, text and packed records. DeleteItem,
 * ListItem and FindItem each walk one imported collection, number its rows from 1 (skipped rows
 * included), and store that number against a string from the new object in m_ValueService,
 * poolService and _ListenerService. ListItem reads m_ValueService to attach repository citations,
 * so DeleteItem has to run before it. PushItem builds the fact list that CompareItem fills,
 * recording each kept fact's Id in m_CustomerService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Telvozo.Mocks;
using Telvozo.Services;

namespace MyFamilyTree.Properties
{
    #pragma warning disable 1591   // Ignore "Missing XML comment for publicly visible type or member" warnings

    internal partial class Paf5Reader
    {
        /// <summary>
        /// Reads a four-byte integer from the row at start + index * stride. On a little-endian
        /// host the byte at offset + 3 is the most significant; otherwise the byte at offset is.
        /// For example, bytes 01 00 00 00 give 1 on a little-endian host and 0x01000000 (16777216)
        /// on a big-endian one. The buffer must hold at least offset + 4 bytes, or the indexing
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Int32 CheckItem(object buffer, int start, int stride, int index)
        {
            var offset = start + index * stride;
            if (BitConverter.IsLittleEndian) return ((byte[])buffer)[offset + 3] << 24 | ((byte[])buffer)[offset + 2] << 16 | ((byte[])buffer)[offset + 1] << 8 | ((byte[])buffer)[offset];
            return ((byte[])buffer)[offset] << 24 | ((byte[])buffer)[offset + 1] << 16 | ((byte[])buffer)[offset + 2] << 8 | ((byte[])buffer)[offset + 3];
        }

        /// <summary>
        /// Builds a GUID string from the 16 bytes beginning at start. The list reverses the first
        /// four bytes and swaps each of the next two pairs, and the Guid(byte[]) constructor reads
        /// those three fields as little-endian. If the list reaches the constructor unchanged, the
        /// hex therefore follows the buffer's byte order: 00 11 22 … FF gives
        /// "00112233-4455-6677-8899-aabbccddeeff".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String IncludeItem(object buffer, int start, int stride, int index)
        {
            return new System.Guid((byte[])CloneSupportedModel(new System.Collections.Generic.List<byte> {((byte[])buffer)[start + 3], ((byte[])buffer)[start + 2], ((byte[])buffer)[start + 1], ((byte[])buffer)[start], ((byte[])buffer)[start + 5], ((byte[])buffer)[start + 4], ((byte[])buffer)[start + 7], ((byte[])buffer)[start + 6], ((byte[])buffer)[start + 8], ((byte[])buffer)[start + 9], ((byte[])buffer)[start + 10], ((byte[])buffer)[start + 11], ((byte[])buffer)[start + 12], ((byte[])buffer)[start + 13], ((byte[])buffer)[start + 14], ((byte[])buffer)[start + 15]})).ToString();

        }

        /// <summary>
        /// Reads a text field of length bytes from the row's offset. The result is taken from the
        /// first element of the object array returned by CancelSupportedModel. The char[1] argument
        /// holds a single '\0' character.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String UpdateItem(object buffer, int start, int length, int stride, int index)
        {
            return (string)((object[])CancelSupportedModel(RestartSupportedModel(EnableSupportedModel(), buffer, start + index * stride, length), new char[1]))[0];
        }

        /// <summary>
        /// Unpacks one twelve-byte row into a new ContextInitializerAuth record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Paf5Reader.ContextInitializerAuth CallItem(object buffer, int start, int stride, int index)
        {
            int offset = start + index * stride;
            Paf5Reader.ContextInitializerAuth record = new Paf5Reader.ContextInitializerAuth();

            AwakeSupportedModel(record, ((byte[])buffer)[offset]);
            MoveSupportedModel(record, ((byte[])buffer)[offset + 1]);
            // Byte 3 is used twice: here together with the value 3, and below by its top three
            // bits.
            DestroySupportedModel(record, ListSupportedModel(((byte[])buffer)[offset + 3], 3));
            PopSupportedModel(record, ((byte[])buffer)[offset + 2]);
            // Mask 224 (0xE0) followed by a shift of 5 keeps bits 5–7, giving a value from 0 to 7;
            // for example, 0xA4 becomes 5.
            ExcludeSupportedModel(record, (((byte[])buffer)[offset + 3] & 224) >> 5);
            // Bytes 4 to 6 form a 24-bit little-endian number: 0x10, 0x02, 0x00 give 0x000210 =
            // 528.
            CustomizeSupportedModel(record, (((byte[])buffer)[offset + 6] << 16) + (((byte[])buffer)[offset + 5] << 8) + ((byte[])buffer)[offset + 4]);
            ViewSupportedModel(record, ((byte[])buffer)[offset + 7]);
            InitSupportedModel(record, (((byte[])buffer)[offset + 8] & 224) >> 5);
            // Bytes 9 to 11 form a second 24-bit little-endian number, built the same way as bytes
            // 4 to 6.
            FindSupportedModel(record, (((byte[])buffer)[offset + 11] << 16) + (((byte[])buffer)[offset + 10] << 8) + ((byte[])buffer)[offset + 9]);
            // Only records for which UpdateSupportedModel returns 34 get this extra value. It is
            // read with start shifted by 2 and the same stride and index.
            if (UpdateSupportedModel(record) == 34)
            {
                ValidateSupportedModel(record, ValidateSupportedIterator(buffer, start + 2, stride, index));
            }
            return record;
        }


        /// <summary>
        /// Runs four setup steps with no arguments, then builds the fact list from _PolicyService
        /// and passes it through three steps in order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PushItem()
        {
            ReflectSupportedModel();
            ResetSupportedModel();
            IncludeSupportedModel();
            QuerySupportedModel();

            System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> list = new System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact>(ConnectSupportedModel(_PolicyService));

            // CompareItem appends facts to list and fills m_CustomerService, so LogoutItem and
            // DestroyItem see the list after those facts have been added.
            CompareItem(list);
            LogoutItem(list);
            DestroyItem(list);
        }

        /// <summary>
        /// Builds a single Author from m_IteratorService and adds it to the author collection
        /// obtained from m_RulesService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TestItem()
        {
            Telvozo.MyFamilyTree.Author author = new Telvozo.MyFamilyTree.Author();
            // Each following call sets a value on the object that FlushSupportedModel returns for
            // this author, using a different value read from m_IteratorService.
            TestSupportedModel(author, true);
            CollectSupportedModel(author, DisableSupportedModel(m_IteratorService));
            VisitSupportedModel(FlushSupportedModel(author), SortSupportedModel(m_IteratorService));
            SearchSupportedModel(FlushSupportedModel(author), GetSupportedModel(m_IteratorService));
            ComputeSupportedModel(FlushSupportedModel(author), SetupSupportedModel(m_IteratorService));
            RunSupportedModel(FlushSupportedModel(author), PushSupportedModel(m_IteratorService));
            PrintSupportedModel(FlushSupportedModel(author), FillSupportedModel(m_IteratorService));
            LogoutSupportedModel(FlushSupportedModel(author), SelectSupportedModel(m_IteratorService));
            StartSupportedModel(FlushSupportedModel(author), SetSupportedModel(m_IteratorService));
            ((Collection<Telvozo.MyFamilyTree.Author>)ResolveSupportedModel(m_RulesService)).Add(author);
        }

        /// <summary>
        /// Converts each entry of decoratorService into a Source and adds it to the
        /// SourceCollection of m_RulesService. Along the way it records in poolService each kept
        /// source's 1-based row number against a string from that source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ListItem()
        {
            int i = 0;
            // The capacity is four times the entry count. Because keys are row numbers, a
            // duplicate key cannot occur within one pass.
            poolService = new System.Collections.Generic.Dictionary<int, string>(NewSupportedModel(decoratorService) * 4);

            foreach (Paf5Reader.ExpressionFactory entry in decoratorService)
            {
                Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
                // The counter advances before the skip test, so skipped rows still use up a
                // number: with the second of three entries skipped, the keys are 1 and 3.
                i++;
                if (ReadSupportedModel(entry))
                {
                    continue;
                }
                poolService.Add(i, (string)MapSupportedModel(source));
                RemoveSupportedModel(source, ManageSupportedModel(entry));
                VerifySupportedModel(source, ValidateSupportedComposer(entry));
                WriteSupportedModel(source, LoginSupportedModel(entry));
                // A repository citation is attached only when the entry's key is among the row
                // numbers DeleteItem stored. The stored string becomes the citation's value, and a
                // call number is added only when the entry's value passes the ForgotSupportedModel
                // check as false.
                if (m_ValueService.ContainsKey(CheckSupportedModel(entry)))
                {
                    Telvozo.MyFamilyTree.SourceRepositoryCitation repositoryCitation = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
                    RateSupportedModel(repositoryCitation, m_ValueService[CheckSupportedModel(entry)]);
                    if (!ForgotSupportedModel(InstantiateSupportedModel(entry)))
                    {
                        Telvozo.MyFamilyTree.CallNumber callNumber = new Telvozo.MyFamilyTree.CallNumber();
                        CalculateSupportedModel(callNumber, InstantiateSupportedModel(entry));
                        repositoryCitation.CallNumbers.Add(callNumber);
                    }
                    source.Repositories.Add(repositoryCitation);
                }
                CountSupportedModel(InvokeSupportedModel(entry), source);
                PrepareSupportedTest(RegisterSupportedModel(source), AssetSupportedTest(RevertSupportedModel(entry)));
                DeleteSupportedTest(source, DefineSupportedTest(AssetSupportedTest(ChangeSupportedTest(entry))));
                ((Telvozo.MyFamilyTree.DataCollection)m_RulesService).SourceCollection.Add(source);
            }
        }

        /// <summary>
        /// Converts each entry of m_ProducerService into a Repository and adds it to the
        /// RepositoryCollection of m_RulesService. It rebuilds m_ValueService, keyed by 1-based row
        /// number including skipped rows, which ListItem later uses to link sources to
        /// repositories.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteItem()
        {
            int i = 0;
            m_ValueService = new System.Collections.Generic.Dictionary<int, string>(PatchSupportedTest(m_ProducerService) * 4);

            foreach (Paf5Reader.GetterSchemaDeSerializer schema in m_ProducerService)
            {
                Telvozo.MyFamilyTree.Repository repository = new Telvozo.MyFamilyTree.Repository();
                i++;
                if (StopSupportedTest(schema))
                {
                    continue;
                }
                m_ValueService.Add(i, (string)MapSupportedModel(repository));
                PostSupportedTest(repository, ConcatSupportedTest(schema));
                // Each of these steps sets one value, taken from the schema row, on the object
                // that CompareSupportedTest returns for the repository.
                VisitSupportedModel(CompareSupportedTest(repository), CallSupportedTest(schema));
                SearchSupportedModel(CompareSupportedTest(repository), CreateSupportedTest(schema));
                ComputeSupportedModel(CompareSupportedTest(repository), InterruptSupportedTest(schema));
                RunSupportedModel(CompareSupportedTest(repository), PublishSupportedTest(schema));
                LogoutSupportedModel(CompareSupportedTest(repository), AddSupportedTest(schema));
                ((Telvozo.MyFamilyTree.DataCollection)m_RulesService).RepositoryCollection.Add(repository);
            }
        }

        /// <summary>
        /// Resolves each entry of clientService to a file on disk and creates the matching packaged
        /// file in m_RulesService. It stores the 1-based row number against a string from the file
        /// in _ListenerService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FindItem()
        {
            int i = 0;
            _ListenerService = new System.Collections.Generic.Dictionary<int, string>(InsertSupportedTest(clientService) * 4);

            foreach (Paf5Reader.InfoFactory info in clientService)
            {
                i++;
                string path;
                // A row is skipped when its value fails the OrderSupportedTest check or when no
                // file path is found among the folders in _InterceptorService.
                if (!OrderSupportedTest(CalcSupportedTest(info)) || !PackagedFileHelpers.PackagedFileUtil.TryFindFilePath(CalcSupportedTest(info), out path, (IEnumerable<string>)_InterceptorService, false))
                {
                    continue;
                }

                // All three checks run on the path, but the if-chain below gives precedence in
                // order: photo, then audio/video, then attachment.
                bool isPhoto = CancelSupportedTest(path);
                bool isAudioVideo = CloneSupportedTest(path);
                bool isAttachment = OrderSupportedTest(path);
                Telvozo.MyFamilyTree.PackagedFile file = null;
                try
                {
                    if (isPhoto)
                    {
                        file = new Telvozo.MyFamilyTree.Photo(path, (Telvozo.MyFamilyTree.DataCollection)m_RulesService);
                    }
                    else if (isAudioVideo)
                    {
                        file = new Telvozo.MyFamilyTree.AudioVideo(path, (Telvozo.MyFamilyTree.DataCollection)m_RulesService);
                    }
                    else if (isAttachment)
                    {
                        file = new Telvozo.MyFamilyTree.Attachment(path, (Telvozo.MyFamilyTree.DataCollection)m_RulesService);
                    }
                    ((Telvozo.MyFamilyTree.DataCollection)m_RulesService).PackagedFileCollection.Add(file);
                }
                catch
                {
                    // An exception from creating or adding the file moves on to the next row
                    // without recording it.
                    continue;
                }
                // Only a created file gets its two values copied from the row and an entry in
                // _ListenerService.
                if (file != null)
                {
                    AwakeSupportedTest(EnableSupportedTest(file), RestartSupportedTest(info));
                    ListSupportedTest(EnableSupportedTest(file), MoveSupportedTest(info));
                    _ListenerService.Add(i, (string)MapSupportedModel(file));
                }
            }
        }

        /// <summary>
        /// Turns each entry of _PolicyService into a Fact and appends the kept ones to source. It
        /// also rebuilds m_CustomerService, which maps each kept fact's Id to the entry's Type
        /// followed by its Id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CompareItem(ICollection<Telvozo.MyFamilyTree.Fact> source)
        {
            m_CustomerService = new Dictionary<string, string>(_PolicyService.Count * 4);

            foreach (BaseAnnotationMock attribute in _PolicyService)
            {
                // ConcatManager is a 1-based index into _RegistryService, so the registry lookup
                // uses that value minus 1.
                Telvozo.MyFamilyTree.Fact fact = new Telvozo.MyFamilyTree.Fact() { Tag = _RegistryService[attribute.ConcatManager() - 1].CalcWatcher(), IsPrimary = true };

                // One particular tag value becomes an LDSBaptismFact, with the temple code taken
                // from the place text; every other tag stays a plain Fact.
                if (fact.Tag == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59172))
                {
                    Telvozo.MyFamilyTree.LDSBaptismFact ordinance = new Telvozo.MyFamilyTree.LDSBaptismFact((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59172));
                    ordinance.FactType = Telvozo.MyFamilyTree.FactType.LDS;
                    ordinance.IsPrimary = true;
                    ordinance.TempleCode = PatchItem(attribute.Place);
                    // The place text is kept as a description only when it matches no known temple
                    // code.
                    if (ordinance.TempleCode == Telvozo.MyFamilyTree.LDSTempleCode.BLANK)
                    {
                        ordinance.PlaceDetails.Description = attribute.Place;
                    }
                    ordinance.FactDate = ValidateItem(attribute.Date);
                    // A fact is private when CountManager equals the value returned here.
                    ordinance.Privacy.IsPrivate = attribute.CountManager() == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(51194);
                    CollectionHelpers.AddItems<Telvozo.MyFamilyTree.Citation>(ordinance.Citations.Citations, StartItem(attribute.Citation));
                    ordinance.Details = attribute.Description;
                    // Only entries that pass InvokeItem on date, place and citation are recorded
                    // and added. A repeated fact Id would make Dictionary.Add throw.
                    if (InvokeItem(attribute.Date, attribute.Place, attribute.Citation))
                    {
                        m_CustomerService.Add(ordinance.Id, string.Concat(attribute.Type, attribute.Id));
                        source.Add(ordinance);
                    }
                }
                else
                {
                    string type = attribute.Type;
                    // One attribute type gives GenericAttribute when the tag is listed in
                    // m_MerchantService and GenericIndividualAttribute otherwise. A second type
                    // gives Family, and any other type leaves the default FactType.
                    if (type == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(44202))
                    {
                        fact.FactType = ((IEnumerable<string>)m_MerchantService).Contains(fact.Tag) ? Telvozo.MyFamilyTree.FactType.GenericAttribute : Telvozo.MyFamilyTree.FactType.GenericIndividualAttribute;
                    }
                    else if (type == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25446))
                    {
                        fact.FactType = Telvozo.MyFamilyTree.FactType.Family;
                    }
                    // When the registry gives no tag, the registry entry's Title is kept as the
                    // custom tag and Tag is set to a fixed value.
                    if (string.IsNullOrWhiteSpace(fact.Tag))
                    {
                        fact.CustomFactTag = _RegistryService[attribute.ConcatManager() - 1].Title;
                        fact.Tag = (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29286);
                    }
                    fact.FactDate = ValidateItem(attribute.Date);
                    fact.PlaceDetails.Description = attribute.Place;
                    fact.Privacy.IsPrivate = attribute.CountManager() == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(51194);
                    CollectionHelpers.AddItems<Telvozo.MyFamilyTree.Citation>(fact.Citations.Citations, StartItem(attribute.Citation));
                    fact.Details = attribute.Description;
                    // Uses the same filter and Id mapping as the ordinance branch, so both kinds
                    // of fact share one keyed map.
                    if (InvokeItem(attribute.Date, attribute.Place, attribute.Citation))
                    {
                        m_CustomerService.Add(fact.Id, string.Concat(attribute.Type, attribute.Id));
                        source.Add(fact);
                    }
                }
            }
        }
    }
}
