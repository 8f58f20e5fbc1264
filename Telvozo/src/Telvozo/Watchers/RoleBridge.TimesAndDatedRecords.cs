/*
 * Reads fixed-size binary records from a file into one of two dictionaries keyed by nullable int,
 * and builds a time-of-day value from an object. The file's second byte picks the record layout,
 * and with it the bytes to skip, the record width, the target dictionary and the field offsets.
 * Both dictionaries are replaced on each matching load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.Watchers
{
    internal partial class RoleBridge
    {
        /// <summary>
        /// The result's date part is 1 January of year 1; the hour and minute come from two calls
        /// on asset and the seconds are zero. The DateTime constructor throws
        /// ArgumentOutOfRangeException if the hour is outside 0–23 or the minute outside 0–59.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime CreateProxy(object asset)
        {
            return new DateTime(1, 1, 1, CollectSupportedEvent(asset), FlushSupportedEvent(asset), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DestroyProxy(object init)
        {
            // The cast throws InvalidCastException if init is not a string. FileShare.ReadWrite
            // lets other handles keep reading and writing the file while it is loaded.
            FileStream trail = new FileStream((string)init, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // Text fields in the records are decoded with _BridgeSchema, cast here to
                // Encoding.
                BinaryReader token = new BinaryReader(trail, (Encoding)_BridgeSchema);

                // Two header bytes are read first; the one at index 1 selects the layout below.
                byte[] sector = (byte[])SortSupportedEvent(token, 2);
                // num is the bound the loops compare against and also sizes the dictionaries.
                long num = VisitSupportedEvent(trail);
                byte infer = sector[1];

                if (infer == 0)
                {
                    // Layout 0 reads 106 more bytes without using them, then reads 108-byte
                    // records.
                    SortSupportedEvent(token, 106);
                    // The initial capacity is num*4/108; for example, num = 10800 gives 400.
                    m_RepositoryBridge = new Dictionary<int?, RequestPredicateLicense>((int)(num * 4 / 108));
                    while (LoginSupportedEvent(trail) < num)
                    {
                        // Numbers sit at offsets 1, 4, 6, 8, 18, 20 and 22 via GetSupportedEvent,
                        // and at 10 and 14 via RunSupportedEvent. Text fields fill bytes 24 to
                        // 107.
                        byte[] model = (byte[])SortSupportedEvent(token, 108);
                        RequestPredicateLicense data = new RequestPredicateLicense();
                        SearchSupportedEvent(data, GetSupportedEvent(model, 1));
                        SetupSupportedEvent(data, GetSupportedEvent(model, 4));
                        ComputeSupportedEvent(data, GetSupportedEvent(model, 6));
                        PushSupportedEvent(data, GetSupportedEvent(model, 8));
                        FillSupportedEvent(data, RunSupportedEvent(model, 10));
                        PrintSupportedEvent(data, RunSupportedEvent(model, 14));
                        SelectSupportedEvent(data, GetSupportedEvent(model, 18));
                        LogoutSupportedEvent(data, GetSupportedEvent(model, 20));
                        SetSupportedEvent(data, GetSupportedEvent(model, 22));
                        // Each text field is decoded, passed through CustomizeSupportedEvent, then
                        // given to ResolveSupportedEvent with a one-element char array holding
                        // '\0'.
                        NewSupportedEvent(data, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, model, 24, 30)), new char[1]));
                        ReadSupportedEvent(data, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, model, 54, 30)), new char[1]));
                        MapSupportedEvent(data, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, model, 84, 15)), new char[1]));
                        ManageSupportedEvent(data, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, model, 99, 4)), new char[1]));
                        RemoveSupportedEvent(data, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, model, 103, 5)), new char[1]));
                        // Dictionary.Add throws ArgumentException on a duplicate key, which ends
                        // the load part-way.
                        m_RepositoryBridge.Add(VerifySupportedEvent(data), data);
                    }
                }
                else if (infer == 1)
                {
                    // Layout 1 reads 150 bytes without using them, then reads 152-byte records. A
                    // selector other than 0 or 1 leaves both dictionaries as they were.
                    SortSupportedEvent(token, 150);
                    // For example, num = 15200 gives an initial capacity of 400.
                    m_ObjectBridge = new Dictionary<int?, MappingAuthentication>((int)(num * 4 / 152));
                    while (LoginSupportedEvent(trail) < num)
                    {
                        byte[] mark = (byte[])SortSupportedEvent(token, 152);
                        MappingAuthentication emit = new MappingAuthentication();
                        WriteSupportedEvent(emit, GetSupportedEvent(mark, 1));
                        CheckSupportedEvent(emit, GetSupportedEvent(mark, 4));
                        RateSupportedEvent(emit, GetSupportedEvent(mark, 6));
                        InstantiateSupportedEvent(emit, GetSupportedEvent(mark, 8));
                        ForgotSupportedEvent(emit, RunSupportedEvent(mark, 10));
                        CalculateSupportedEvent(emit, RunSupportedEvent(mark, 14));
                        // Text fields start at offsets 18, 32, 62, 92, 112, 124 and 136; bytes 107
                        // to 111 are not read.
                        InvokeSupportedEvent(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 18, 14)), new char[1]));
                        CountSupportedEvent(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 32, 30)), new char[1]));
                        RegisterSupportedEvent(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 62, 30)), new char[1]));
                        RevertSupportedEvent(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 92, 15)), new char[1]));
                        AssetSupportedManager(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 112, 12)), new char[1]));
                        PrepareSupportedManager(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 124, 12)), new char[1]));
                        ChangeSupportedManager(emit, ResolveSupportedEvent(CustomizeSupportedEvent(StartSupportedEvent(_BridgeSchema, mark, 136, 16)), new char[1]));
                        // A duplicate key throws here just as in layout 0.
                        m_ObjectBridge.Add(DefineSupportedManager(emit), emit);
                    }
                }
            }
            finally
            {
                // The stream is released through ResetSupportedEvent even when reading or a
                // duplicate key throws.
                if (trail != null)
                    ResetSupportedEvent(trail);
            }
        }
    }
}
