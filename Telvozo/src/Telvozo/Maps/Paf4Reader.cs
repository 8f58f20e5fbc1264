/*
 * Turns fixed-length binary records into objects and fills a shared stream-backed header object.
 * RunParameter reads the first 4096 bytes of watcherService and copies header fields into
 * m_ParserService, and ReflectParameter reads the 8192-byte blocks that follow. Each record loader
 * walks a byte array in steps of its own vlength, fills one new object per record and adds it to a
 * static collection. A record's fields are 32-bit integers (PopParameter), byte slices
 * (CalcParameter), ResolveParameter results or strings (PostParameter), which jump through a
 * stored offset into the stream. PostParameter moves the stream position and reuses
 * _StatusService, so string reads and block reads must not run at the same time.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
using Telvozo.Maps;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        /// <summary>
        /// Reads 39-byte records, so the loop count is the array length divided by 39 with the
        /// remainder dropped: a 100-byte array gives 2 records and its last 22 bytes are ignored.
        /// The same truncating division applies to every loader below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DisableItem(object value)
        {
            const int vlength = 39;
            for (int i = 0; i < ((Array)value).Length / vlength; i++)
            {
                AlgoSchemaDeSerializer stub = new AlgoSchemaDeSerializer();
                ExcludeSupportedTokenizer(stub, PopParameter(value, 1, vlength, i));
                CustomizeSupportedTokenizer(stub, PopParameter(value, 13, vlength, i));
                // Unlike the other helpers, ResolveParameter takes an absolute index, so the
                // record start vlength * i is added here: record 2 reads 6 bytes starting at 17 +
                // 78 = 95.
                ViewSupportedTokenizer(stub, ResolveParameter(value, 17 + vlength * i, 6));
                InitSupportedTokenizer(stub, PostParameter(value, 23, i, vlength));
                FindSupportedTokenizer(stub, PopParameter(value, 27, vlength, i));
                containerService.Add(stub);
            }
        }

        /// <summary>
        /// Walks 127-byte records, each producing one HelperOrderDispatcher for _ExporterService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CountItem(object init)
        {
            const int vlength = 127;
            for (int i = 0; i < ((Array)init).Length / vlength; i++)
            {
                HelperOrderDispatcher lic = new HelperOrderDispatcher();
                // The single byte at record offset 0 goes through ValidateSupportedTokenizer
                // together with UpdateSupportedTokenizer(58828) before it is stored. ComputeItem
                // and RevertItem follow the same pattern at offset 0.
                ReflectSupportedTokenizer(lic, ValidateSupportedTokenizer(CalcParameter(init, 0, 1, vlength, i), UpdateSupportedTokenizer(58828)));
                ResetSupportedTokenizer(lic, PostParameter(init, 1, i, vlength));
                IncludeSupportedTokenizer(lic, CalcParameter(init, 5, 91, vlength, i));
                QuerySupportedTokenizer(lic, ResolveParameter(init, 97 + vlength * i, 6));
                ConnectSupportedTokenizer(lic, PostParameter(init, 103, i, vlength));
                TestSupportedTokenizer(lic, PopParameter(init, 107, vlength, i));
                DisableSupportedTokenizer(lic, PopParameter(init, 111, vlength, i));
                CollectSupportedTokenizer(lic, PopParameter(init, 115, vlength, i));
                FlushSupportedTokenizer(lic, PopParameter(init, 119, vlength, i));
                SortSupportedTokenizer(lic, PopParameter(init, 123, vlength, i));
                _ExporterService.Add(lic);
            }
        }

        /// <summary>
        /// Walks 479-byte records. The three 121-byte slices are spaced 122 bytes apart, so one
        /// byte between each pair goes unread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ComputeItem(object res)
        {
            const int vlength = 479;
            for (int i = 0; i < ((Array)res).Length / vlength; i++)
            {
                EventProcessException prp = new EventProcessException();
                VisitSupportedTokenizer(prp, ValidateSupportedTokenizer(CalcParameter(res, 0, 1, vlength, i), UpdateSupportedTokenizer(58828)));
                GetSupportedTokenizer(prp, CalcParameter(res, 1, 121, vlength, i));
                SearchSupportedTokenizer(prp, CalcParameter(res, 123, 121, vlength, i));
                SetupSupportedTokenizer(prp, CalcParameter(res, 245, 121, vlength, i));
                ComputeSupportedTokenizer(prp, CalcParameter(res, 367, 91, vlength, i));
                PushSupportedTokenizer(prp, PopParameter(res, 459, vlength, i));
                RunSupportedTokenizer(prp, PopParameter(res, 471, vlength, i));
                FillSupportedTokenizer(prp, PopParameter(res, 475, vlength, i));
                _PageService.Add(prp);
            }
        }

        /// <summary>
        /// Walks 299-byte records. Slices start at 1, 93, 135, 177, 219 and 261, and each starts
        /// one byte past the end of the previous slice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RevertItem(object res)
        {
            const int vlength = 299;
            for (int i = 0; i < ((Array)res).Length / vlength; i++)
            {
                ValAlgo exp = new ValAlgo();
                PrintSupportedTokenizer(exp, ValidateSupportedTokenizer(CalcParameter(res, 0, 1, vlength, i), UpdateSupportedTokenizer(58828)));
                SelectSupportedTokenizer(exp, CalcParameter(res, 1, 91, vlength, i));
                LogoutSupportedTokenizer(exp, CalcParameter(res, 93, 41, vlength, i));
                SetSupportedTokenizer(exp, CalcParameter(res, 135, 41, vlength, i));
                StartSupportedTokenizer(exp, CalcParameter(res, 177, 41, vlength, i));
                ResolveSupportedTokenizer(exp, CalcParameter(res, 219, 41, vlength, i));
                NewSupportedTokenizer(exp, CalcParameter(res, 261, 25, vlength, i));
                ReadSupportedTokenizer(exp, PopParameter(res, 287, vlength, i));
                attrService.Add(exp);
            }
        }

        /// <summary>
        /// Walks 84-byte records. Bytes 0 to 7 are not read, and nothing is read between the 4-byte
        /// field at 27 and the integer at 47.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OrderParameter(object instance)
        {
            const int vlength = 84;
            for (int i = 0; i < ((Array)instance).Length / vlength; i++)
            {
                GlobalAlgo aut = new GlobalAlgo();
                MapSupportedTokenizer(aut, PopParameter(instance, 8, vlength, i));
                ManageSupportedTokenizer(aut, CalcParameter(instance, 12, 1, vlength, i));
                RemoveSupportedTokenizer(aut, PostParameter(instance, 13, i, vlength));
                VerifySupportedTokenizer(aut, PopParameter(instance, 17, vlength, i));
                LoginSupportedTokenizer(aut, ResolveParameter(instance, 21 + vlength * i, 6));
                WriteSupportedTokenizer(aut, PostParameter(instance, 27, i, vlength));
                CheckSupportedTokenizer(aut, PopParameter(instance, 47, vlength, i));
                RateSupportedTokenizer(aut, ResolveParameter(instance, 51 + vlength * i, 6));
                InstantiateSupportedTokenizer(aut, CalcParameter(instance, 65, 1, vlength, i));
                // Only records for which ForgotSupportedTokenizer returns nonzero are kept. Every
                // other GlobalAlgo is discarded, so _CallbackService can hold fewer entries than
                // there are records.
                if (ForgotSupportedTokenizer(aut) != 0)
                {
                    _CallbackService.Add(aut);
                }
            }
        }

        /// <summary>
        /// Walks 60-byte records. The first three string fields sit back to back at offsets 0, 4
        /// and 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetupParameter(object value)
        {
            const int vlength = 60;
            for (int i = 0; i < ((Array)value).Length / vlength; i++)
            {
                MethodPredicateLicense msg = new MethodPredicateLicense();
                CalculateSupportedTokenizer(msg, PostParameter(value, 0, i, vlength));
                InvokeSupportedTokenizer(msg, PostParameter(value, 4, i, vlength));
                CountSupportedTokenizer(msg, PostParameter(value, 8, i, vlength));
                RegisterSupportedTokenizer(msg, PopParameter(value, 20, vlength, i));
                RevertSupportedTokenizer(msg, CalcParameter(value, 24, 9, vlength, i));
                AssetSupportedWatcher(msg, CalcParameter(value, 34, 2, vlength, i));
                PrepareSupportedWatcher(msg, CalcParameter(value, 37, 4, vlength, i));
                // Offsets 44 and 45 are passed as raw single bytes, not through CalcParameter.
                ChangeSupportedWatcher(msg, ((byte[])value)[44 + vlength * i]);
                DefineSupportedWatcher(msg, ((byte[])value)[45 + vlength * i]);
                DeleteSupportedWatcher(msg, CalcParameter(value, 46, 1, vlength, i));
                _InterpreterService.Add(msg);
            }
        }

        /// <summary>
        /// Walks 96-byte records, mostly 4-byte string offsets. Nothing is read between offset 44
        /// and offset 52.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetParameter(object def)
        {
            const int vlength = 96;
            for (int i = 0; i < ((Array)def).Length / vlength; i++)
            {
                ExceptionAlgo wrk = new ExceptionAlgo();
                // The 32-bit value at offset 0 is added as seconds to what PatchSupportedWatcher
                // returns. For example, a stored 3600 moves that value forward by one hour, and a
                // negative value moves it back.
                StopSupportedWatcher(wrk, PatchSupportedWatcher(wrk).AddSeconds(PopParameter(def, 0, vlength, i)));
                ConcatSupportedWatcher(wrk, PopParameter(def, 12, vlength, i));
                PostSupportedWatcher(wrk, PopParameter(def, 16, vlength, i));
                CompareSupportedWatcher(wrk, PostParameter(def, 20, i, vlength));
                CallSupportedWatcher(wrk, PostParameter(def, 24, i, vlength));
                CreateSupportedWatcher(wrk, PostParameter(def, 28, i, vlength));
                InterruptSupportedWatcher(wrk, PostParameter(def, 32, i, vlength));
                PublishSupportedWatcher(wrk, PostParameter(def, 36, i, vlength));
                AddSupportedWatcher(wrk, PostParameter(def, 40, i, vlength));
                InsertSupportedWatcher(wrk, PostParameter(def, 52, i, vlength));
                infoService.Add(wrk);
            }
        }

        /// <summary>
        /// Walks 52-byte records. The first 4 bytes are skipped, and ten string offsets are read at
        /// 4-byte steps from 4 to 40.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitParameter(object last)
        {
            const int vlength = 52;
            for (int i = 0; i < ((Array)last).Length / vlength; i++)
            {
                ParamsSystemRecord prm = new ParamsSystemRecord();
                CalcSupportedWatcher(prm, PostParameter(last, 4, i, vlength));
                OrderSupportedWatcher(prm, PostParameter(last, 8, i, vlength));
                CancelSupportedWatcher(prm, PostParameter(last, 12, i, vlength));
                CloneSupportedWatcher(prm, PostParameter(last, 16, i, vlength));
                EnableSupportedWatcher(prm, PostParameter(last, 20, i, vlength));
                RestartSupportedWatcher(prm, PostParameter(last, 24, i, vlength));
                AwakeSupportedWatcher(prm, PostParameter(last, 28, i, vlength));
                MoveSupportedWatcher(prm, PostParameter(last, 32, i, vlength));
                ListSupportedWatcher(prm, PostParameter(last, 36, i, vlength));
                DestroySupportedWatcher(prm, PostParameter(last, 40, i, vlength));
                _IdentifierService.Add(prm);
            }
        }

        /// <summary>
        /// Walks 64-byte records. The first three fields are raw integers and the next four are
        /// string offsets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AwakeParameter(object last)
        {
            const int vlength = 64;
            for (int i = 0; i < ((Array)last).Length / vlength; i++)
            {
                TaskStubService usr = new TaskStubService();
                PopSupportedWatcher(usr, PopParameter(last, 0, vlength, i));
                ExcludeSupportedWatcher(usr, PopParameter(last, 4, vlength, i));
                CustomizeSupportedWatcher(usr, PopParameter(last, 8, vlength, i));
                ViewSupportedWatcher(usr, PostParameter(last, 12, i, vlength));
                InitSupportedWatcher(usr, PostParameter(last, 16, i, vlength));
                FindSupportedWatcher(usr, PostParameter(last, 20, i, vlength));
                UpdateSupportedWatcher(usr, PostParameter(last, 24, i, vlength));
                ValidateSupportedWatcher(usr, CalcParameter(last, 28, 1, vlength, i));
                // Gives true only when the byte at offset 29 equals 100 exactly. Any other value
                // gives false.
                ReflectSupportedWatcher(usr, ((byte[])last)[29 + vlength * i] == 100);
                _ServerService.Add(usr);
            }
        }

        /// <summary>
        /// Reads the fixed 4096-byte header at the start of the stream. Every index passes 0 for
        /// both record size and record number, so the offsets below are absolute positions in the
        /// header.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunParameter()
        {
            // Rented buffers can be longer than 4096 bytes, but only the first 4096 are filled and
            // read. The buffer goes back to _MappingService at the end, so no reference to it may
            // outlive this method.
            Byte[] buffer = _MappingService.Rent(4096);
            watcherService.Seek(0L, SeekOrigin.Begin);
            ResetSupportedWatcher(watcherService, buffer, 0, 4096);
            IncludeSupportedWatcher(m_ParserService, PopParameter(buffer, 268, 0, 0));
            QuerySupportedWatcher(m_ParserService, CalcParameter(buffer, 416, 60, 0, 0));
            ConnectSupportedWatcher(m_ParserService, CalcParameter(buffer, 477, 60, 0, 0));
            TestSupportedWatcher(m_ParserService, CalcParameter(buffer, 538, 60, 0, 0));
            DisableSupportedWatcher(m_ParserService, CalcParameter(buffer, 599, 60, 0, 0));
            CollectSupportedWatcher(m_ParserService, CalcParameter(buffer, 660, 60, 0, 0));
            // The 60-byte slices from 416 to 660 sit 61 bytes apart. After 660 the next slice is
            // at 782, so bytes 721 to 781 are skipped.
            FlushSupportedWatcher(m_ParserService, CalcParameter(buffer, 782, 60, 0, 0));
            SortSupportedWatcher(m_ParserService, CalcParameter(buffer, 843, 25, 0, 0));
            VisitSupportedWatcher(m_ParserService, CalcParameter(buffer, 869, 12, 0, 0));
            GetSupportedWatcher(m_ParserService, CalcParameter(buffer, 1600, 60, 0, 0));
            // Rewinds the stream after reading, leaving it at the start.
            watcherService.Seek(0L, SeekOrigin.Begin);
            _MappingService.Return(buffer);
        }

        /// <summary>
        /// Loads block i of 8192 bytes that follows the 4096-byte header. Block 2, for example,
        /// starts at 4096 + 16384 = 20480.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReflectParameter(int i, object cont)
        {
            // The offset is computed in int, so i must stay below 262143 or i * 8192 plus 4096
            // passes int.MaxValue.
            watcherService.Seek(4096 + i * 8192, SeekOrigin.Begin);
            ResetSupportedWatcher(watcherService, cont, 0, 8192);
        }

        /// <summary>
        /// Reads a string field. The record holds a 4-byte offset into the stream, and the text is
        /// read from there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String PostParameter(Object v, int reg, int res, int selection2)
        {
            // The arguments are reordered to match PopParameter's (offset, size, index) order,
            // giving reg + res * selection2. Here res is the record number and selection2 is the
            // record size.
            int offset1 = PopParameter(v, reg, selection2, res);
            // The text starts 13 bytes after the stored offset. Because this call moves
            // watcherService, any block or header read that follows must seek again for itself.
            watcherService.Seek(offset1 + 13, SeekOrigin.Begin);
            _StatusService.Clear();
            // Appends characters while ComputeSupportedWatcher of the stream stays at or below
            // tokenService and PushSupportedWatcher reports more than zero. The shared
            // _StatusService is cleared first, so text from an earlier field never leaks into this
            // one.
            while (ComputeSupportedWatcher(watcherService) <= tokenService && PushSupportedWatcher(_ValService) > 0)
            {
                SetupSupportedWatcher(_StatusService, SearchSupportedWatcher(_ValService));
            }
            // The built text goes to RunSupportedWatcher together with a one-element char array
            // holding '\0', and element 0 of the returned object array is cast to string.
            return (string)((object[])RunSupportedWatcher(_StatusService.ToString(), new char[1]))[0];
        }

        /// <summary>
        /// Builds a 32-bit int from the four bytes starting at ord + info2Low * max_rule. Callers
        /// pass a zero size and index when they want an absolute position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int PopParameter(Object config, int ord, int max_rule, int info2Low)
        {
            int b_index = ord + info2Low * max_rule;
            if (BitConverter.IsLittleEndian)
            {
                // On a little-endian host, the byte at b_index is the lowest byte. For example,
                // bytes 10 00 00 00 give 16. The shifted parts never overlap, so adding them acts
                // like OR. A top byte of 0x80 or more gives a negative result.
                return (((Byte[])config)[b_index + 3] << 24) + (((Byte[])config)[b_index + 2] << 16) + (((Byte[])config)[b_index + 1] << 8) + (((Byte[])config)[b_index]);
            }
            // On a big-endian host, the byte at b_index is the highest byte, so bytes 00 00 00 10
            // give 16.
            return (((Byte[])config)[b_index] << 24) + (((Byte[])config)[b_index + 1] << 16) + (((Byte[])config)[b_index + 2] << 8) + (((Byte[])config)[b_index + 3]);
        }
    }
}
