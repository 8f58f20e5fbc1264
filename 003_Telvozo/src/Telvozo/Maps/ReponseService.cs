using System;
using System.IO;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
using Telvozo.Maps;

namespace Telvozo.Maps
{
    internal partial class ReponseService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DisableItem(object value)
        {
            // Each record is 39 bytes. The record count is the buffer length divided by 39, so a
            // trailing partial record is ignored, e.g. 100 bytes give 2 records and 22 bytes are
            // left unread.
            const int vlength = 39;
            // An empty buffer gives zero records and adds nothing. The cast to Array throws if
            // value is not an array.
            for (int i = 0; i < ((Array)value).Length / vlength; i++)
            {
                AlgoSchemaDeSerializer stub = new AlgoSchemaDeSerializer();
                // Field offsets are relative to the record start, which is i * vlength.
                ExcludeSupportedTokenizer(stub, ReadSupportedParam(value, 1, i, vlength));
                CustomizeSupportedTokenizer(stub, ReadSupportedParam(value, 13, i, vlength));
                // This call takes an absolute offset, so the record start is added here by hand.
                ViewSupportedTokenizer(stub, StartSupportedParam(value, 17 + vlength * i, 6));
                InitSupportedTokenizer(stub, PrintSupportedParam(value, 23, i, vlength));
                FindSupportedTokenizer(stub, ReadSupportedParam(value, 27, i, vlength));
                containerService.Add(stub);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CountItem(object init)
        {
            // Records are 127 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 127;
            for (int i = 0; i < ((Array)init).Length / vlength; i++)
            {
                HelperOrderDispatcher lic = new HelperOrderDispatcher();
                // The first byte of the record goes through the same two conversions as in
                // ComputeItem and RevertItem, using the same constant.
                ReflectSupportedTokenizer(lic, ValidateSupportedTokenizer(RunSupportedParam(init, 0, 1, i, vlength), UpdateSupportedTokenizer(58828)));
                ResetSupportedTokenizer(lic, PrintSupportedParam(init, 1, i, vlength));
                IncludeSupportedTokenizer(lic, RunSupportedParam(init, 5, 91, i, vlength));
                QuerySupportedTokenizer(lic, StartSupportedParam(init, 97 + vlength * i, 6));
                ConnectSupportedTokenizer(lic, PrintSupportedParam(init, 103, i, vlength));
                TestSupportedTokenizer(lic, ReadSupportedParam(init, 107, i, vlength));
                DisableSupportedTokenizer(lic, ReadSupportedParam(init, 111, i, vlength));
                CollectSupportedTokenizer(lic, ReadSupportedParam(init, 115, i, vlength));
                FlushSupportedTokenizer(lic, ReadSupportedParam(init, 119, i, vlength));
                SortSupportedTokenizer(lic, ReadSupportedParam(init, 123, i, vlength));
                _ExporterService.Add(lic);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ComputeItem(object res)
        {
            // Records are 479 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 479;
            for (int i = 0; i < ((Array)res).Length / vlength; i++)
            {
                EventProcessException prp = new EventProcessException();
                VisitSupportedTokenizer(prp, ValidateSupportedTokenizer(RunSupportedParam(res, 0, 1, i, vlength), UpdateSupportedTokenizer(58828)));
                GetSupportedTokenizer(prp, RunSupportedParam(res, 1, 121, i, vlength));
                SearchSupportedTokenizer(prp, RunSupportedParam(res, 123, 121, i, vlength));
                SetupSupportedTokenizer(prp, RunSupportedParam(res, 245, 121, i, vlength));
                ComputeSupportedTokenizer(prp, RunSupportedParam(res, 367, 91, i, vlength));
                PushSupportedTokenizer(prp, ReadSupportedParam(res, 459, i, vlength));
                RunSupportedTokenizer(prp, ReadSupportedParam(res, 471, i, vlength));
                FillSupportedTokenizer(prp, ReadSupportedParam(res, 475, i, vlength));
                _PageService.Add(prp);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RevertItem(object res)
        {
            // Records are 299 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 299;
            for (int i = 0; i < ((Array)res).Length / vlength; i++)
            {
                ValAlgo exp = new ValAlgo();
                PrintSupportedTokenizer(exp, ValidateSupportedTokenizer(RunSupportedParam(res, 0, 1, i, vlength), UpdateSupportedTokenizer(58828)));
                SelectSupportedTokenizer(exp, RunSupportedParam(res, 1, 91, i, vlength));
                LogoutSupportedTokenizer(exp, RunSupportedParam(res, 93, 41, i, vlength));
                SetSupportedTokenizer(exp, RunSupportedParam(res, 135, 41, i, vlength));
                StartSupportedTokenizer(exp, RunSupportedParam(res, 177, 41, i, vlength));
                ResolveSupportedTokenizer(exp, RunSupportedParam(res, 219, 41, i, vlength));
                NewSupportedTokenizer(exp, RunSupportedParam(res, 261, 1, 19, vlength));
                ReadSupportedTokenizer(exp, ReadSupportedParam(res, 287, i, vlength));
                attrService.Add(exp);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OrderParameter(object instance)
        {
            // Records are 84 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 84;
            for (int i = 0; i < ((Array)instance).Length / vlength; i++)
            {
                GlobalAlgo aut = new GlobalAlgo();
                MapSupportedTokenizer(aut, ReadSupportedParam(instance, 8, i, vlength));
                ManageSupportedTokenizer(aut, RunSupportedParam(instance, 12, 1, i, vlength));
                RemoveSupportedTokenizer(aut, PrintSupportedParam(instance, 13, i, vlength));
                VerifySupportedTokenizer(aut, ReadSupportedParam(instance, 17, i, vlength));
                LoginSupportedTokenizer(aut, StartSupportedParam(instance, 21 + vlength * i, 6));
                WriteSupportedTokenizer(aut, PrintSupportedParam(instance, 27, i, vlength));
                CheckSupportedTokenizer(aut, ReadSupportedParam(instance, 47, i, vlength));
                RateSupportedTokenizer(aut, StartSupportedParam(instance, 51 + vlength * i, 6));
                InstantiateSupportedTokenizer(aut, RunSupportedParam(instance, 65, 1, i, vlength));
                // A record is kept only when this value is nonzero after all fields are set, so
                // the field assignments must stay before this check.
                if (ForgotSupportedTokenizer(aut) != 0)
                {
                    _CallbackService.Add(aut);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetupParameter(object value)
        {
            // Records are 60 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 60;
            for (int i = 0; i < ((Array)value).Length / vlength; i++)
            {
                MethodPredicateLicense msg = new MethodPredicateLicense();
                CalculateSupportedTokenizer(msg, PrintSupportedParam(value, 0, i, vlength));
                InvokeSupportedTokenizer(msg, PrintSupportedParam(value, 4, i, vlength));
                CountSupportedTokenizer(msg, PrintSupportedParam(value, 8, i, vlength));
                RegisterSupportedTokenizer(msg, ReadSupportedParam(value, 20, i, vlength));
                RevertSupportedTokenizer(msg, RunSupportedParam(value, 24, 9, i, vlength));
                AssetSupportedWatcher(msg, RunSupportedParam(value, 34, 2, i, vlength));
                PrepareSupportedWatcher(msg, RunSupportedParam(value, 37, 4, i, vlength));
                // Raw single bytes at offsets 44 and 45 are passed through with no conversion, so
                // the value range is 0 to 255.
                ChangeSupportedWatcher(msg, ((byte[])value)[44 + vlength * i]);
                DefineSupportedWatcher(msg, ((byte[])value)[45 + vlength * i]);
                DeleteSupportedWatcher(msg, RunSupportedParam(value, 46, 1, i, vlength));
                _InterpreterService.Add(msg);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetParameter(object def)
        {
            // Records are 96 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 96;
            for (int i = 0; i < ((Array)def).Length / vlength; i++)
            {
                ExceptionAlgo wrk = new ExceptionAlgo();
                // The value read at offset 0 is added as seconds to the entry's current time
                // value. The result therefore depends on what that value holds on a freshly
                // created entry.
                StopSupportedWatcher(wrk, PatchSupportedWatcher(wrk).AddSeconds(ReadSupportedParam(def, 0, i, vlength)));
                ConcatSupportedWatcher(wrk, ReadSupportedParam(def, 12, i, vlength));
                PostSupportedWatcher(wrk, ReadSupportedParam(def, 16, i, vlength));
                CompareSupportedWatcher(wrk, PrintSupportedParam(def, 20, i, vlength));
                CallSupportedWatcher(wrk, PrintSupportedParam(def, 24, i, vlength));
                CreateSupportedWatcher(wrk, PrintSupportedParam(def, 28, i, vlength));
                InterruptSupportedWatcher(wrk, PrintSupportedParam(def, 32, i, vlength));
                PublishSupportedWatcher(wrk, PrintSupportedParam(def, 36, i, vlength));
                AddSupportedWatcher(wrk, PrintSupportedParam(def, 40, i, vlength));
                InsertSupportedWatcher(wrk, PrintSupportedParam(def, 52, i, vlength));
                infoService.Add(wrk);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitParameter(object last)
        {
            // Records are 52 bytes long. Offsets 0 to 3 and 44 onward are not read.
            const int vlength = 52;
            for (int i = 0; i < ((Array)last).Length / vlength; i++)
            {
                ParamsSystemRecord prm = new ParamsSystemRecord();
                CalcSupportedWatcher(prm, PrintSupportedParam(last, 4, i, vlength));
                OrderSupportedWatcher(prm, PrintSupportedParam(last, 8, i, vlength));
                CancelSupportedWatcher(prm, PrintSupportedParam(last, 12, i, vlength));
                CloneSupportedWatcher(prm, PrintSupportedParam(last, 16, i, vlength));
                EnableSupportedWatcher(prm, PrintSupportedParam(last, 20, i, vlength));
                RestartSupportedWatcher(prm, PrintSupportedParam(last, 24, i, vlength));
                AwakeSupportedWatcher(prm, PrintSupportedParam(last, 28, i, vlength));
                MoveSupportedWatcher(prm, PrintSupportedParam(last, 32, i, vlength));
                ListSupportedWatcher(prm, PrintSupportedParam(last, 36, i, vlength));
                DestroySupportedWatcher(prm, PrintSupportedParam(last, 40, i, vlength));
                _IdentifierService.Add(prm);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AwakeParameter(object last)
        {
            // Records are 64 bytes long. Any bytes past the last whole record are ignored.
            const int vlength = 64;
            for (int i = 0; i < ((Array)last).Length / vlength; i++)
            {
                TaskStubService usr = new TaskStubService();
                PopSupportedWatcher(usr, ReadSupportedParam(last, 0, i, vlength));
                ExcludeSupportedWatcher(usr, ReadSupportedParam(last, 4, i, vlength));
                CustomizeSupportedWatcher(usr, ReadSupportedParam(last, 8, i, vlength));
                ViewSupportedWatcher(usr, PrintSupportedParam(last, 12, i, vlength));
                InitSupportedWatcher(usr, PrintSupportedParam(last, 16, i, vlength));
                FindSupportedWatcher(usr, PrintSupportedParam(last, 20, i, vlength));
                UpdateSupportedWatcher(usr, PrintSupportedParam(last, 24, i, vlength));
                ValidateSupportedWatcher(usr, RunSupportedParam(last, 28, 1, i, vlength));
                // The flag is true only when the byte at offset 29 equals 100 exactly. Any other
                // value gives false.
                ReflectSupportedWatcher(usr, ((byte[])last)[29 + vlength * i] == 100);
                _ServerService.Add(usr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunParameter()
        {
            // The header block is a fixed 4096 bytes, and the same length is used for the read
            // below.
            Byte[] buffer = (Byte[])PublishSupportedParam(_MappingService, 4096);
            // Rewinds to the start so the header is read from position 0, whatever an earlier page
            // read left behind.
            ComputeSupportedParam(watcherService, 0L, SeekOrigin.Begin);
            ResetSupportedWatcher(watcherService, buffer, 0, 4096);
            // Header fields are read at fixed absolute offsets. Record index and record length are
            // 0, so no record stride applies.
            IncludeSupportedWatcher(m_ParserService, ReadSupportedParam(buffer, 268, 0, 0));
            QuerySupportedWatcher(m_ParserService, RunSupportedParam(buffer, 416, 60, 0, 0));
            ConnectSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 477, 60, 0, 0));
            TestSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 538, 60, 0, 0));
            DisableSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 599, 60, 0, 0));
            CollectSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 660, 60, 0, 0));
            FlushSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 782, 60, 0, 0));
            SortSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 843, 25, 0, 0));
            VisitSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 869, 12, 0, 0));
            GetSupportedWatcher(m_ParserService, RunSupportedParam(buffer, 1600, 60, 0, 0));
            // Rewinds again so the next caller finds the stream at position 0.
            ComputeSupportedParam(watcherService, 0L, SeekOrigin.Begin);
            ExcludeSupportedParam(_MappingService, buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReflectParameter(int i, object cont)
        {
            // Page i starts after a 4096-byte block and is 8192 bytes long, e.g. i = 2 starts at
            // 4096 + 16384 = 20480. The product is computed in int, so it overflows once i goes
            // past about 262,000.
            ComputeSupportedParam(watcherService, 4096 + i * 8192, SeekOrigin.Begin);
            // Always reads a full 8192-byte page into cont, which must be a buffer at least that
            // large.
            ResetSupportedWatcher(watcherService, cont, 0, 8192);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String PostParameter(Object v, int reg, int res, int selection2)
        {
            int offset1 = ReadSupportedParam(v, reg, res, selection2);
            // The text starts 13 bytes past the stored offset.
            ComputeSupportedParam(watcherService, offset1 + 13, SeekOrigin.Begin);
            // The status buffer is prepared before reading, so text from an earlier call does not
            // run into this one.
            SetupSupportedParam(_StatusService);
            // Reading stops once the stream position passes tokenService or the value source
            // returns 0, whichever comes first.
            while (ComputeSupportedWatcher(watcherService) <= tokenService && PushSupportedWatcher(_ValService) != 0)
            {
                SetupSupportedWatcher(_StatusService, SearchSupportedWatcher(_ValService));
            }
            // new char[1] holds a single '\0' character. Only element 0 of the result is returned.
            return (string)((object[])RunSupportedWatcher(_StatusService.ToString(), new char[1]))[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int PopParameter(Object config, int ord, int max_rule, int info2Low)
        {
            // The start of the field is the field offset plus the record index times the record
            // length, e.g. ord 8, info2Low 2, max_rule 84 gives 176. All four bytes from there
            // must lie inside the array, or the indexing throws.
            int b_index = ord + info2Low * max_rule;
            if (BitConverter.IsLittleEndian)
            {
                // On little-endian hosts the byte at b_index is the least significant one, so
                // bytes 01 00 00 00 give 1 and 00 01 00 00 give 256.
                return (((Byte[])config)[b_index + 3] << 24) + (((Byte[])config)[b_index + 2] << 16) + (((Byte[])config)[b_index + 1] << 8) + (((Byte[])config)[b_index]);
            }
            // On other hosts the byte at b_index is taken as the most significant one, so bytes 00
            // 00 00 01 give 1.
            return (((Byte[])config)[b_index] << 24) + (((Byte[])config)[b_index + 1] << 16) + (((Byte[])config)[b_index + 2] << 8) + (((Byte[])config)[b_index + 3]);
        }
    }
}
