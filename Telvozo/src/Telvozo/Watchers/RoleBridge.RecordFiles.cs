/*
 * Loads fixed-size binary record files into static dictionaries on RoleBridge, each keyed by a
 * nullable int read from the built object. ViewProxy starts at offset 50 and reads 50-byte
 * records. The first byte of each record picks one of nine object kinds, and the object goes into
 * that kind's dictionary. AssetProxy does the same with 100-byte records, starting at offset 100,
 * and builds a single kind into testsBridge. Both methods open the file read-only but let other
 * handles read and write it, and both pass the stream to ResetSupportedEvent in a finally block.
 * SelectProxy and StopProxy build small objects from fields at a caller-given offset, splitting a
 * value into quotient and remainder by 100.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace Telvozo.Watchers
{
    partial class RoleBridge
    {

        /// <summary>
        /// The path arrives as object and is cast to string, so a non-string argument throws
        /// InvalidCastException before any file is opened. Each call assigns new dictionaries to
        /// the fields, so entries from an earlier load are no longer reachable through them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ViewProxy(object param) {
            // FileMode.Open throws if the file does not exist. The constructor runs before the
            // try, so a failure here skips the finally, and no stream needs handling at that
            // point.
            FileStream fs = new FileStream((string)param, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // _BridgeSchema is cast to Encoding for the reader. The same field is passed to
                // StartSupportedEvent for every text field below, so one value governs both the
                // record reads and the text decoding.
                BinaryReader br = new BinaryReader(fs, (Encoding)_BridgeSchema);
                // Called with offset 50 from SeekOrigin.Begin, which matches the record size,
                // before the length is taken. The loop then runs while LoginSupportedEvent(fs)
                // stays below length.
                DeleteSupportedManager(fs, 50L, SeekOrigin.Begin);
                long length = VisitSupportedEvent(fs);
                // The arithmetic is done in long and only then cast, so large files do not
                // overflow int mid-calculation. Example: length 5000 gives 5000 * 4 / 50 = 400.
                // Every dictionary is pre-sized to that value, which only reserves space and does
                // not cap the number of entries.
                int capacity = (int)(length * 4L / 50L);
                _ExceptionBridge = new Dictionary<int?, TestsStubService>(capacity);
                _TaskBridge = new Dictionary<int?, MerchantAuthentication>(capacity);
                m_RepositoryBridge = new Dictionary<int?, RequestPredicateLicense>(capacity);
                m_ObjectBridge = new Dictionary<int?, MappingAuthentication>(capacity);
                procBridge = new Dictionary<int?, InvocationPredicateProperty>(capacity);
                fieldSchema = new Dictionary<int?, ProcessSystemListener>(capacity);
                m_SystemSchema = new Dictionary<int?, RepositoryAuthentication>(capacity);
                initializerSchema = new Dictionary<int?, CodeIssuer>(capacity);
                publisherSchema = new Dictionary<int?, ErrorIssuer>(capacity);
                _CodeSchema = new Dictionary<int?, ProcessIssuer>(capacity);
                annotationSchema = new Dictionary<int?, CollectionIssuer>(capacity);
                byte[] asset; byte last_writer;
                // Each pass asks SortSupportedEvent for 50 bytes through br. If the array it
                // returns is empty, asset[0] throws IndexOutOfRangeException.
                while (LoginSupportedEvent(fs) < length)
                {
                    asset = (byte[])SortSupportedEvent(br, 50); last_writer = asset[0];
                    // Most kinds answer to two codes (3/51, 4/52, 5/70, 7/55, 8/56, 9/57, 10/65),
                    // while 6 and 12 answer to one. Any other code reaches default, so that record
                    // is read but produces no entry.
                    switch (last_writer)
                    {
                        case 3:
                        case 51:
                            {
                                MerchantAuthentication mt;
                                mt = new MerchantAuthentication();
                                // Offsets are fixed positions inside the 50-byte record. In this
                                // kind, GetSupportedEvent reads sit at 1, 4, 6, 8, 10 and 20 to
                                // 24, with RunSupportedEvent reads at 12 and 16. Moving one field
                                // means checking that no later field overlaps it.
                                PatchSupportedManager(mt, GetSupportedEvent(asset, 1));
                                StopSupportedManager(mt, GetSupportedEvent(asset, 4));
                                ConcatSupportedManager(mt, GetSupportedEvent(asset, 6));
                                PostSupportedManager(mt, GetSupportedEvent(asset, 8));
                                CompareSupportedManager(mt, GetSupportedEvent(asset, 10));
                                CallSupportedManager(mt, RunSupportedEvent(asset, 12));
                                CreateSupportedManager(mt, RunSupportedEvent(asset, 16));
                                InterruptSupportedManager(mt, GetSupportedEvent(asset, 20));
                                PublishSupportedManager(mt, GetSupportedEvent(asset, 22));
                                AddSupportedManager(mt, GetSupportedEvent(asset, 24));
                                // Text fields are built as a chain: StartSupportedEvent takes the
                                // encoding, record, start and length, and its result passes
                                // through CustomizeSupportedEvent and then ResolveSupportedEvent.
                                // The new char[1] holds a single '\0' char. Here 26 + 12 = 38, and
                                // the next field runs 38 + 12 = 50, exactly filling the record.
                                InsertSupportedManager(mt, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 26, 12)), new char[1]));
                                CalcSupportedManager(mt, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 38, 12)), new char[1]));
                                // Dictionary.Add throws ArgumentException on a repeated key and
                                // ArgumentNullException on a null key. Either one stops the whole
                                // load, leaving the earlier dictionaries partly filled.
                                _TaskBridge.Add(OrderSupportedManager(mt), mt);
                            }
                            break;
                        case 4:
                        case 52:
                            {
                                InvocationPredicateProperty row;
                                row = new InvocationPredicateProperty();
                                CancelSupportedManager(row, GetSupportedEvent(asset, 1));
                                CloneSupportedManager(row, GetSupportedEvent(asset, 4));
                                // The two text fields run from 6 to 28 and from 28 to 50, so
                                // together they fill the record after the two leading reads.
                                EnableSupportedManager(row, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 6, 22)), new char[1]));
                                RestartSupportedManager(row, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 28, 22)), new char[1]));
                                procBridge.Add(AwakeSupportedManager(row), row);
                            }
                            break;
                        case 5:
                        case 70:
                            {
                                TestsStubService element;
                                element = new TestsStubService();
                                MoveSupportedManager(element, GetSupportedEvent(asset, 1));
                                ListSupportedManager(element, GetSupportedEvent(asset, 4));
                                DestroySupportedManager(element, GetSupportedEvent(asset, 6));
                                PopSupportedManager(element, GetSupportedEvent(asset, 8));
                                // Offsets 1 to 8 come first, then one text field from 12 with
                                // length 38, ending at 50.
                                ExcludeSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 12, 38)), new char[1]));
                                _ExceptionBridge.Add(CustomizeSupportedManager(element), element);
                            }
                            break;
                        case 6:
                            {
                                RepositoryAuthentication prop;
                                prop = new RepositoryAuthentication();
                                ViewSupportedManager(prop, GetSupportedEvent(asset, 1));
                                InitSupportedManager(prop, GetSupportedEvent(asset, 4));
                                FindSupportedManager(prop, GetSupportedEvent(asset, 6));
                                UpdateSupportedManager(prop, GetSupportedEvent(asset, 8));
                                ValidateSupportedManager(prop, GetSupportedEvent(asset, 10));
                                ReflectSupportedManager(prop, GetSupportedEvent(asset, 12));
                                // Offset 14 is passed as a raw byte without a helper, and the
                                // RunSupportedEvent read follows at 15. The three text fields then
                                // cover 19 to 20, 20 to 28 and 28 to 50.
                                ResetSupportedManager(prop, asset[14]);
                                IncludeSupportedManager(prop, RunSupportedEvent(asset, 15));
                                QuerySupportedManager(prop, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 19, 1)), new char[1]));
                                ConnectSupportedManager(prop, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 20, 8)), new char[1]));
                                TestSupportedManager(prop, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 28, 22)), new char[1]));
                                // Cases 6 through 10 share the calls at offsets 1 to 10 and all
                                // take their key from DisableSupportedManager. Keys only need to
                                // be unique within one dictionary, not across kinds.
                                m_SystemSchema.Add(DisableSupportedManager(prop), prop);
                            }
                            break;
                        case 7:
                        case 55:
                            {
                                CodeIssuer element;
                                element = new CodeIssuer();
                                ViewSupportedManager(element, GetSupportedEvent(asset, 1));
                                InitSupportedManager(element, GetSupportedEvent(asset, 4));
                                FindSupportedManager(element, GetSupportedEvent(asset, 6));
                                UpdateSupportedManager(element, GetSupportedEvent(asset, 8));
                                ValidateSupportedManager(element, GetSupportedEvent(asset, 10));
                                CollectSupportedManager(element, RunSupportedEvent(asset, 12));
                                FlushSupportedManager(element, RunSupportedEvent(asset, 16));
                                // The four text fields here end at 28, 37, 46 and 50 (20+8, 28+9,
                                // 37+9, 46+4).
                                SortSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 20, 8)), new char[1]));
                                VisitSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 28, 9)), new char[1]));
                                GetSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 37, 9)), new char[1]));
                                SearchSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 46, 4)), new char[1]));
                                initializerSchema.Add(DisableSupportedManager(element), element);
                            }
                            break;
                        case 8:
                        case 56:
                            {
                                ErrorIssuer element;
                                element = new ErrorIssuer();
                                ViewSupportedManager(element, GetSupportedEvent(asset, 1));
                                InitSupportedManager(element, GetSupportedEvent(asset, 4));
                                FindSupportedManager(element, GetSupportedEvent(asset, 6));
                                UpdateSupportedManager(element, GetSupportedEvent(asset, 8));
                                ValidateSupportedManager(element, GetSupportedEvent(asset, 10));
                                SetupSupportedManager(element, RunSupportedEvent(asset, 12));
                                ComputeSupportedManager(element, RunSupportedEvent(asset, 16));
                                // A single text field from 20 with length 30 ends at 50.
                                PushSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 20, 30)), new char[1]));
                                publisherSchema.Add(DisableSupportedManager(element), element);
                            }
                            break;
                        case 9:
                        case 57:
                            {
                                ProcessIssuer element;
                                element = new ProcessIssuer();
                                ViewSupportedManager(element, GetSupportedEvent(asset, 1));
                                InitSupportedManager(element, GetSupportedEvent(asset, 4));
                                FindSupportedManager(element, GetSupportedEvent(asset, 6));
                                UpdateSupportedManager(element, GetSupportedEvent(asset, 8));
                                ValidateSupportedManager(element, GetSupportedEvent(asset, 10));
                                RunSupportedManager(element, RunSupportedEvent(asset, 12));
                                FillSupportedManager(element, RunSupportedEvent(asset, 16));
                                // Cases 9 and 10 share this layout: two RunSupportedEvent reads at
                                // 12 and 16, then text from 20 to 42 and from 42 to 50.
                                PrintSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 20, 22)), new char[1]));
                                SelectSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 42, 8)), new char[1]));
                                _CodeSchema.Add(DisableSupportedManager(element), element);
                            }
                            break;
                        case 10:
                        case 65:
                            {
                                CollectionIssuer element;
                                element = new CollectionIssuer();
                                ViewSupportedManager(element, GetSupportedEvent(asset, 1));
                                InitSupportedManager(element, GetSupportedEvent(asset, 4));
                                FindSupportedManager(element, GetSupportedEvent(asset, 6));
                                UpdateSupportedManager(element, GetSupportedEvent(asset, 8));
                                ValidateSupportedManager(element, GetSupportedEvent(asset, 10));
                                LogoutSupportedManager(element, RunSupportedEvent(asset, 12));
                                SetSupportedManager(element, RunSupportedEvent(asset, 16));
                                StartSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 20, 22)), new char[1]));
                                ResolveSupportedManager(element, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 42, 8)), new char[1]));
                                annotationSchema.Add(DisableSupportedManager(element), element);
                            }
                            break;
                        case 12:
                            {
                                ProcessSystemListener listener;
                                listener = new ProcessSystemListener();
                                // This kind starts its text field at 9, after reads at 1, 4 and 6,
                                // and runs 41 chars to reach 50. Its key comes from
                                // RemoveSupportedManager instead of DisableSupportedManager.
                                NewSupportedManager(listener, GetSupportedEvent(asset, 1));
                                ReadSupportedManager(listener, GetSupportedEvent(asset, 4));
                                MapSupportedManager(listener, GetSupportedEvent(asset, 6));
                                ManageSupportedManager(listener, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, asset, 9, 41)), new char[1]));
                                fieldSchema.Add(RemoveSupportedManager(listener), listener);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                if (fs != null)
                {
                    // Runs on every exit, including an exception from a record helper or a
                    // duplicate key partway through the file.
                    ResetSupportedEvent(fs);
                }
            }
        }
        /// <summary>
        /// Unlike ViewProxy, this method never reads byte 0 for dispatch, so every 100-byte record
        /// becomes a GetterAuthentication. A record that cannot be parsed fails the whole load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssetProxy(object def) {
            FileStream fs = new FileStream((string)def, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                BinaryReader br = new BinaryReader(fs, (Encoding)_BridgeSchema);
                byte[] data; GetterAuthentication tag;
                // Same pattern as ViewProxy, but the offset is 100, matching this file's record
                // size.
                DeleteSupportedManager(fs, 100L, SeekOrigin.Begin);
                long length = VisitSupportedEvent(fs);
                // VisitSupportedEvent is called again here instead of reusing length. Example:
                // 10000 * 4 / 100 = 400 slots.
                testsBridge = new Dictionary<Nullable<int>, GetterAuthentication>((int)(VisitSupportedEvent(fs) * 4L / 100L));
                while (LoginSupportedEvent(fs) < length)
                {
                    data = (byte[])SortSupportedEvent(br, 100);
                    tag = new GetterAuthentication();
                    // GetSupportedEvent reads step by 2 from offset 1 to 15, then jump to 19 and
                    // step by 2 again up to 31.
                    VerifySupportedManager(tag, GetSupportedEvent(data, 1));
                    LoginSupportedManager(tag, GetSupportedEvent(data, 3));
                    WriteSupportedManager(tag, GetSupportedEvent(data, 5));
                    CheckSupportedManager(tag, GetSupportedEvent(data, 7));
                    RateSupportedManager(tag, GetSupportedEvent(data, 9));
                    InstantiateSupportedManager(tag, GetSupportedEvent(data, 11));
                    ForgotSupportedManager(tag, GetSupportedEvent(data, 13));
                    CalculateSupportedManager(tag, GetSupportedEvent(data, 15));
                    InvokeSupportedManager(tag, GetSupportedEvent(data, 19));
                    CountSupportedManager(tag, GetSupportedEvent(data, 21));
                    RegisterSupportedManager(tag, GetSupportedEvent(data, 23));
                    RevertSupportedManager(tag, GetSupportedEvent(data, 25));
                    AssetSupportedUtils(tag, GetSupportedEvent(data, 27));
                    PrepareSupportedUtils(tag, GetSupportedEvent(data, 29));
                    ChangeSupportedUtils(tag, GetSupportedEvent(data, 31));
                    // This one-char text field sits at 37, between the reads at 33 and 38.
                    DefineSupportedUtils(tag, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, data, 37, 1)), new char[1]));
                    DeleteSupportedUtils(tag, RunSupportedEvent(data, 38));
                    StopSupportedUtils(tag, PatchSupportedUtils(data, 42));
                    // Four ConcatSupportedUtils calls share base 33 and differ only in the third
                    // argument: 0, 2, 4 and 6.
                    PostSupportedUtils(tag, ConcatSupportedUtils(data, 33, 0));
                    CompareSupportedUtils(tag, RunSupportedEvent(data, 44));
                    CallSupportedUtils(tag, PatchSupportedUtils(data, 48));
                    CreateSupportedUtils(tag, ConcatSupportedUtils(data, 33, 2));
                    // The results for 4 and 6 also pass through AwakeSupportedProducer, with
                    // RemoveSupportedInstance(53806) as the second argument in both calls.
                    InterruptSupportedUtils(tag, AwakeSupportedProducer(ConcatSupportedUtils(data, 33, 4), RemoveSupportedInstance(53806)));
                    PublishSupportedUtils(tag, AwakeSupportedProducer(ConcatSupportedUtils(data, 33, 6), RemoveSupportedInstance(53806)));
                    // The calls do not follow offset order: this field covers 70 to 100, while the
                    // next one covers 50 to 70, closing the gap left after the reads at 42 to 48.
                    AddSupportedUtils(tag, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, data, 70, 30)), new char[1]));
                    InsertSupportedUtils(tag, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, data, 50, 20)), new char[1]));
                    // Keys come from InterruptSupportedProducer. A repeated or null key throws, as
                    // in ViewProxy.
                    testsBridge.Add(InterruptSupportedProducer(tag), tag);
                }
            }
            finally
            {
                if (fs != null)
                {
                    ResetSupportedEvent(fs);
                }
            }
        }
        /// <summary>
        /// Reads two values at max_col and max_col + 2 and stores the first unchanged. The second
        /// is split into quotient and remainder by 100, for example 1234 gives 12 and 34. C#
        /// division truncates toward zero, so -1234 gives -12 and -34.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ThreadStubMap SelectProxy(object asset, int max_col) {
            int j_total = GetSupportedEvent(asset, max_col); int jp_total = GetSupportedEvent(asset, max_col + 2);
            ThreadStubMap scu = new ThreadStubMap(); CalcSupportedUtils(scu, j_total); OrderSupportedUtils(scu, jp_total / 100); CancelSupportedUtils(scu, jp_total % 100); return scu;
        }
        /// <summary>
        /// Splits the value at custlength the same way, for example 507 becomes 5 and 7, and 99
        /// becomes 0 and 99.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AttributeBridgeID StopProxy(object first, int custlength) {
            int id = GetSupportedEvent(first, custlength);
            AttributeBridgeID scu = new AttributeBridgeID(); CloneSupportedUtils(scu, id / 100); EnableSupportedUtils(scu, id % 100);
            return scu;
        }
    }
}
