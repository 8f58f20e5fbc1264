/*
 * Turns fixed-size binary records into entry objects and adds them to static collections, reading
 * either from byte arrays passed in or from the shared stream `_ComparatorService`. Each
 * array-based method splits its input into records of one fixed size and creates one entry per
 * record. It sets the entry's fields from fixed offsets inside that record, then adds the entry to
 * its own collection. ManageItem, ReadItem, InstantiateItem and InterruptItem also seek and read
 * on `_ComparatorService` and leave its position moved, so a caller can't assume where the stream
 * stands after any of them.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Properties
{
    partial class Paf5Reader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ManageItem(object def)
        {
            // The input must be an array or the cast throws. The record count uses integer
            // division, so a 40-byte input gives two 16-byte records and its last 8 bytes are
            // never read.
            for (int index = 0; index < ((Array)def).Length / 16; index++)
            {
                // The value at offset 12 of each 16-byte record is used as a stream position: the
                // first link of a chain that the inner loop follows.
                int next = EnableSupportedIterator(def, 12, index, 16);
                // A link below 1 ends the chain, so a record holding 0 there adds no entries at
                // all.
                while (next >= 1)
                {
                    // Every chain link moves the shared stream with an absolute seek, so
                    // ManageItem does not depend on where earlier calls left `_ComparatorService`.
                    CancelSupportedIterator(_ComparatorService, next, SeekOrigin.Begin);
                    byte[] header = new byte[15];
                    RevertSupportedIterator(_ComparatorService, header, 0, 15);
                    // The next link is taken from header offset 0 before the entry is built. The
                    // loop condition then decides whether to follow it after this entry is stored.
                    next = EnableSupportedIterator(header, 0, 0, 0);
                    // The text length is a single header byte, so each text field is between 0 and
                    // 255 bytes long.
                    byte length = header[13];
                    byte[] text = new byte[length];
                    // This read starts where the 15-byte header ended, so the text sits right
                    // after its header in the stream.
                    RevertSupportedIterator(_ComparatorService, text, 0, length);

                    var entry = new StructFactory();
                    AssetSupportedComposer(entry, EnableSupportedIterator(header, 8, 0, 0));
                    PrepareSupportedComposer(entry, header[12]);
                    ChangeSupportedComposer(entry, PrintSupportedIterator(text, 0, length, 0, 0));
                    // The key is built from two values read back from the entry just filled, so it
                    // must come after the setters above.
                    m_TemplateService.Add(Tuple.Create<int, int>(DefineSupportedComposer(entry), DeleteSupportedComposer(entry)), entry);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GetItem(object item)
        {
            // The records here are 46 bytes long. As in every loop below, a trailing partial
            // record is skipped.
            for (int index = 0; index < ((Array)item).Length / 46; index++)
            {
                var entry = new PolicyProcessException();
                PatchSupportedComposer(entry, EnableSupportedIterator(item, 0, index, 46));
                StopSupportedComposer(entry, EnableSupportedIterator(item, 12, index, 46));
                ConcatSupportedComposer(entry, FindSupportedIterator(item, 16, index, 46));
                PostSupportedComposer(entry, ValidateSupportedIterator(item, 28, index, 46));
                CompareSupportedComposer(entry, EnableSupportedIterator(item, 32, index, 46));
                // A length of 1 takes the single byte at offset 37 of the record.
                CallSupportedComposer(entry, PrintSupportedIterator(item, 37, 1, index, 46));
                // This value is computed from a field already set on the entry, so this line has
                // to stay after the setters it reads from.
                AddSupportedComposer(entry, PublishSupportedComposer(CreateSupportedComposer(entry), InterruptSupportedComposer(71532)));
                _ObserverService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CustomizeItem(object item)
        {
            // Each record is 145 bytes long. Its text field is 91 bytes long and starts at offset
            // 4, so it ends before offset 97.
            for (int index = 0; index < ((Array)item).Length / 145; index++)
            {
                var entry = new RegistryProcessException();
                InsertSupportedComposer(entry, EnableSupportedIterator(item, 0, index, 145));
                CalcSupportedComposer(entry, PrintSupportedIterator(item, 4, 91, index, 145));
                OrderSupportedComposer(entry, FindSupportedIterator(item, 97, index, 145));
                CancelSupportedComposer(entry, EnableSupportedIterator(item, 108, index, 145));
                CloneSupportedComposer(entry, EnableSupportedIterator(item, 112, index, 145));
                EnableSupportedComposer(entry, EnableSupportedIterator(item, 116, index, 145));
                RestartSupportedComposer(entry, EnableSupportedIterator(item, 120, index, 145));
                AwakeSupportedComposer(entry, EnableSupportedIterator(item, 124, index, 145));
                // The flag is true only when the value read back from the entry is zero, so it
                // depends on the setters above having run first.
                ListSupportedComposer(entry, MoveSupportedComposer(entry) == 0);
                m_DefinitionService.Add(entry);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void VerifyItem(object res)
        {
            // Each record is 507 bytes long. The three 121-byte text fields start 124 bytes apart,
            // at offsets 0, 124 and 248.
            for (int index = 0; index < ((Array)res).Length / 507; index++)
            {
                var entry = new ExpressionFactory();
                DestroySupportedComposer(entry, PrintSupportedIterator(res, 0, 121, index, 507));
                PopSupportedComposer(entry, PrintSupportedIterator(res, 124, 121, index, 507));
                ExcludeSupportedComposer(entry, PrintSupportedIterator(res, 248, 121, index, 507));
                CustomizeSupportedComposer(entry, PrintSupportedIterator(res, 372, 91, index, 507));
                ViewSupportedComposer(entry, EnableSupportedIterator(res, 464, index, 507));
                InitSupportedComposer(entry, EnableSupportedIterator(res, 480, index, 507));
                FindSupportedComposer(entry, EnableSupportedIterator(res, 484, index, 507));
                UpdateSupportedComposer(entry, EnableSupportedIterator(res, 488, index, 507));
                // Because of `||`, the second test is evaluated only when the test on byte 492
                // gives false.
                ResetSupportedComposer(entry, PublishSupportedComposer(PrintSupportedIterator(res, 492, 1, index, 507), InterruptSupportedComposer(71532)) || ReflectSupportedComposer(ValidateSupportedComposer(entry)));
                decoratorService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void FlushItem(object value)
        {
            // The records here are 497 bytes long. The field at offset 1 is 84 bytes long, and the
            // next four fields are 83 bytes each, starting 42 bytes apart from offset 93.
            for (int index = 0; index < ((Array)value).Length / 497; index++)
            {
                var entry = new GetterSchemaDeSerializer();
                IncludeSupportedComposer(entry, PrintSupportedIterator(value, 1, 84, index, 497));
                QuerySupportedComposer(entry, PrintSupportedIterator(value, 93, 83, index, 497));
                ConnectSupportedComposer(entry, PrintSupportedIterator(value, 135, 83, index, 497));
                TestSupportedComposer(entry, PrintSupportedIterator(value, 177, 83, index, 497));
                DisableSupportedComposer(entry, PrintSupportedIterator(value, 219, 83, index, 497));
                CollectSupportedComposer(entry, PrintSupportedIterator(value, 420, 51, index, 497));
                // Byte 484 of the record is combined with a constant before it is stored.
                SortSupportedComposer(entry, FlushSupportedComposer(PrintSupportedIterator(value, 484, 1, index, 497), InterruptSupportedComposer(58828)));
                m_ProducerService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void FillItem(object last)
        {
            // Each record is 59 bytes long. Bytes 44 and 45 are each read as a one-byte field.
            for (int index = 0; index < ((Array)last).Length / 59; index++)
            {
                var entry = new BaseAnnotationMock();
                VisitSupportedComposer(entry, EnableSupportedIterator(last, 8, index, 59));
                GetSupportedComposer(entry, ValidateSupportedIterator(last, 12, index, 59));
                SearchSupportedComposer(entry, EnableSupportedIterator(last, 16, index, 59));
                SetupSupportedComposer(entry, FindSupportedIterator(last, 20, index, 59));
                ComputeSupportedComposer(entry, ValidateSupportedIterator(last, 32, index, 59));
                PushSupportedComposer(entry, EnableSupportedIterator(last, 40, index, 59));
                RunSupportedComposer(entry, PrintSupportedIterator(last, 44, 1, index, 59));
                FillSupportedComposer(entry, PrintSupportedIterator(last, 45, 1, index, 59));
                // Every record is parsed, but the entry is kept only when this value read back
                // from it is non-zero. Entries where it is zero are dropped.
                if (PrintSupportedComposer(entry) != 0)
                    _PolicyService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CancelItem(object def)
        {
            // Each record is 143 bytes long, and its short fields at offsets 64, 84, 85 and 94
            // have lengths 9, 1, 2 and 4.
            for (int index = 0; index < ((Array)def).Length / 143; index++)
            {
                var entry = new ExceptionStubService();
                SelectSupportedComposer(entry, ValidateSupportedIterator(def, 0, index, 143));
                LogoutSupportedComposer(entry, EnableSupportedIterator(def, 12, index, 143));
                SetSupportedComposer(entry, PrintSupportedIterator(def, 64, 9, index, 143));
                StartSupportedComposer(entry, PrintSupportedIterator(def, 84, 1, index, 143));
                ResolveSupportedComposer(entry, PrintSupportedIterator(def, 85, 2, index, 143));
                NewSupportedComposer(entry, PrintSupportedIterator(def, 94, 4, index, 143));
                _RegistryService.Add(entry);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateItem(object res)
        {
            // Each record is 57 bytes long and holds ten values at offsets 4 to 40, four bytes
            // apart, followed by byte 44.
            for (int index = 0; index < ((Array)res).Length / 57; index++)
            {
                var entry = new FactorySchemaDeSerializer();
                ReadSupportedComposer(entry, ValidateSupportedIterator(res, 4, index, 57));
                MapSupportedComposer(entry, ValidateSupportedIterator(res, 8, index, 57));
                ManageSupportedComposer(entry, ValidateSupportedIterator(res, 12, index, 57));
                RemoveSupportedComposer(entry, ValidateSupportedIterator(res, 16, index, 57));
                VerifySupportedComposer(entry, ValidateSupportedIterator(res, 20, index, 57));
                LoginSupportedComposer(entry, ValidateSupportedIterator(res, 24, index, 57));
                WriteSupportedComposer(entry, ValidateSupportedIterator(res, 28, index, 57));
                CheckSupportedComposer(entry, ValidateSupportedIterator(res, 32, index, 57));
                RateSupportedComposer(entry, ValidateSupportedIterator(res, 36, index, 57));
                InstantiateSupportedComposer(entry, ValidateSupportedIterator(res, 40, index, 57));
                // The byte at offset 44 is combined with the same constant that FlushItem uses.
                ForgotSupportedComposer(entry, FlushSupportedComposer(PrintSupportedIterator(res, 44, 1, index, 57), InterruptSupportedComposer(58828)));
                m_EventService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CollectItem(object i)
        {
            // Each record is 62 bytes long. The last two fields come from bytes 28 and 29.
            for (int index = 0; index < ((Array)i).Length / 62; index++)
            {
                var entry = new InfoFactory();
                CalculateSupportedComposer(entry, EnableSupportedIterator(i, 0, index, 62));
                InvokeSupportedComposer(entry, EnableSupportedIterator(i, 4, index, 62));
                CountSupportedComposer(entry, EnableSupportedIterator(i, 8, index, 62));
                RegisterSupportedComposer(entry, ValidateSupportedIterator(i, 12, index, 62));
                RevertSupportedComposer(entry, ValidateSupportedIterator(i, 16, index, 62));
                AssetSupportedModel(entry, ValidateSupportedIterator(i, 20, index, 62));
                PrepareSupportedModel(entry, ValidateSupportedIterator(i, 24, index, 62));
                ChangeSupportedModel(entry, PrintSupportedIterator(i, 28, 1, index, 62));
                // This reads the byte directly instead of through a helper, so the input must be a
                // `byte[]`. For record 2 it reads byte 29 + 124 = 153.
                DefineSupportedModel(entry, ((byte[])i)[29 + 62 * index]);
                clientService.Add(entry);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ReadItem()
        {
            // The buffer is 12288 bytes, the same size as the block that InstantiateItem skips
            // before its first 8192-byte block.
            var buffer = NewSupportedAccount(_ReaderService, 12288);
            // Seeking to 0 first makes the read take the file's first 12288 bytes, wherever
            // earlier calls left the stream.
            CancelSupportedIterator(_ComparatorService, 0L, SeekOrigin.Begin);
            RevertSupportedIterator(_ComparatorService, buffer, 0, 12288);
            DeleteSupportedModel(m_IteratorService, EnableSupportedIterator(buffer, 730, 0, 0));
            // The six 60-byte fields start 84 bytes apart, from offset 734 to offset 1154.
            PatchSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 734, 60, 0, 0));
            StopSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 818, 60, 0, 0));
            ConcatSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 902, 60, 0, 0));
            PostSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 986, 60, 0, 0));
            CompareSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 1070, 60, 0, 0));
            CallSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 1154, 60, 0, 0));
            CreateSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 1238, 25, 0, 0));
            InterruptSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 1290, 12, 0, 0));
            PublishSupportedModel(m_IteratorService, PrintSupportedIterator(buffer, 1318, 60, 0, 0));
            // The stream is set back to the start before the buffer is passed on, so later code
            // does not begin reading at offset 12288.
            CancelSupportedIterator(_ComparatorService, 0L, SeekOrigin.Begin);
            CountSupportedAccount(_ReaderService, buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void InstantiateItem(int vhigh, object ord)
        {
            // Blocks are numbered from 0 and follow the 12288-byte start of the stream. Block 2
            // begins at 12288 + 2 × 8192 = 28672.
            CancelSupportedIterator(_ComparatorService, 12288 + vhigh * 8192, SeekOrigin.Begin);
            // This fills exactly 8192 bytes of `ord`, so the caller's array must have at least
            // that many elements.
            RevertSupportedIterator(_ComparatorService, ord, 0, 8192);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string InterruptItem(object init, int polID, int sumthird, int key2_amount)
        {
            // The first argument and the three numbers are passed on unchanged, and the value
            // returned is used as a stream position.
            int offset = EnableSupportedIterator(init, polID, sumthird, key2_amount);
            // The read starts 13 bytes past that position.
            CancelSupportedIterator(_ComparatorService, offset + 13, SeekOrigin.Begin);
            OrderSupportedIterator(_HelperService);
            // The loop stops when either condition fails: the value read from `_ComparatorService`
            // rises above `m_AttributeService`, or the value read from `_PrinterService` is no
            // longer positive.
            while (CalcSupportedModel(_ComparatorService) <= m_AttributeService && OrderSupportedModel(_PrinterService) > 0)
            {
                InsertSupportedModel(_HelperService, AddSupportedModel(_PrinterService));
            }
            // The accumulated text is passed with a NUL separator, and only element 0 of the
            // resulting array is returned.
            return ((string[])CancelSupportedModel(_HelperService.ToString(), new[] { '\0' }))[0];
        }
    }
}
