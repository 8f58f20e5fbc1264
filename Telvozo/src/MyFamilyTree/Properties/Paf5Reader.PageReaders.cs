using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Properties
{
    /// <summary>
    /// The page map and the readers of the individual, family and note pages, as its twin
    /// Telvozo.MyFamilyTree.Paf5 reads them.
    /// </summary>
    partial class Paf5Reader
    {
        /// <summary>
        /// Reads the page map: one type byte a page, 8192 a map page, the first at 12288 and one
        /// more for each 64 MB of file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void PublishItem()
        {
            long mapPages = (m_AttributeService - 12288) / 67108864;
            int page = 0;
            m_CreatorService = new System.Collections.Generic.Dictionary<int, int>((int)(mapPages + 1) * 8192 * 4);
            for (int mapPage = 0; mapPage <= mapPages; mapPage++)
            {
                if (12288 + mapPage * 8192 < m_AttributeService)
                    CancelSupportedIterator(_ComparatorService, 12288 + mapPage * 8192, SeekOrigin.Begin);
                for (int entry = 0; entry < 8192; entry++)
                {
                    m_CreatorService.Add(page, CloneSupportedIterator(_PrinterService));
                    page++;
                }
            }
        }

        /// <summary>Reads the individual records, 221 bytes each.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExcludeItem(object page)
        {
            for (int index = 0; index < ((Array)page).Length / 221; index++)
            {
                var entry = new WorkerGetter();
                RestartSupportedIterator(entry, EnableSupportedIterator(page, 4, index, 221));
                AwakeSupportedIterator(entry, EnableSupportedIterator(page, 8, index, 221));
                MoveSupportedIterator(entry, EnableSupportedIterator(page, 12, index, 221));
                ListSupportedIterator(entry, EnableSupportedIterator(page, 16, index, 221));
                // The last change is stored as seconds after the record's starting time.
                PopSupportedIterator(entry, DestroySupportedIterator(entry).AddSeconds(EnableSupportedIterator(page, 20, index, 221)));
                ExcludeSupportedIterator(entry, EnableSupportedIterator(page, 32, index, 221));
                CustomizeSupportedIterator(entry, EnableSupportedIterator(page, 36, index, 221));
                InitSupportedIterator(entry, ViewSupportedIterator(page, 48 + 221 * index, 0, 0));
                UpdateSupportedIterator(entry, FindSupportedIterator(page, 64, index, 221));
                ReflectSupportedIterator(entry, ValidateSupportedIterator(page, 76, index, 221));
                ResetSupportedIterator(entry, EnableSupportedIterator(page, 84, index, 221));
                IncludeSupportedIterator(entry, FindSupportedIterator(page, 88, index, 221));
                QuerySupportedIterator(entry, ValidateSupportedIterator(page, 100, index, 221));
                ConnectSupportedIterator(entry, EnableSupportedIterator(page, 108, index, 221));
                TestSupportedIterator(entry, FindSupportedIterator(page, 112, index, 221));
                DisableSupportedIterator(entry, ValidateSupportedIterator(page, 124, index, 221));
                CollectSupportedIterator(entry, EnableSupportedIterator(page, 132, index, 221));
                FlushSupportedIterator(entry, FindSupportedIterator(page, 136, index, 221));
                SortSupportedIterator(entry, ValidateSupportedIterator(page, 148, index, 221));
                VisitSupportedIterator(entry, EnableSupportedIterator(page, 156, index, 221));
                GetSupportedIterator(entry, FindSupportedIterator(page, 160, index, 221));
                SearchSupportedIterator(entry, ValidateSupportedIterator(page, 172, index, 221));
                SetupSupportedIterator(entry, EnableSupportedIterator(page, 176, index, 221));
                ComputeSupportedIterator(entry, ((byte[])page)[index * 221 + 180] == 1);
                PushSupportedIterator(entry, FindSupportedIterator(page, 181, index, 221));
                RunSupportedIterator(entry, ValidateSupportedIterator(page, 193, index, 221));
                FillSupportedIterator(entry, EnableSupportedIterator(page, 197, index, 221));
                SelectSupportedIterator(entry, PrintSupportedIterator(page, 202, 1, index, 221));
                m_ExpressionService.Add(entry);
            }
        }

        /// <summary>Reads the family records, 106 bytes each.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SearchItem(object page)
        {
            for (int index = 0; index < ((Array)page).Length / 106; index++)
            {
                var entry = new SpecificationParamWorker();
                SetSupportedIterator(entry, LogoutSupportedIterator(entry).AddSeconds(EnableSupportedIterator(page, 0, index, 106)));
                StartSupportedIterator(entry, EnableSupportedIterator(page, 4, index, 106));
                ResolveSupportedIterator(entry, EnableSupportedIterator(page, 8, index, 106));
                NewSupportedIterator(entry, EnableSupportedIterator(page, 12, index, 106));
                ReadSupportedIterator(entry, EnableSupportedIterator(page, 28, index, 106));
                MapSupportedIterator(entry, EnableSupportedIterator(page, 32, index, 106));
                ManageSupportedIterator(entry, ViewSupportedIterator(page, 36 + 106 * index, 0, 0));
                RemoveSupportedIterator(entry, FindSupportedIterator(page, 52, index, 106));
                VerifySupportedIterator(entry, ValidateSupportedIterator(page, 64, index, 106));
                LoginSupportedIterator(entry, EnableSupportedIterator(page, 72, index, 106));
                WriteSupportedIterator(entry, ValidateSupportedIterator(page, 76, index, 106));
                CheckSupportedIterator(entry, FindSupportedIterator(page, 88, index, 106));
                RateSupportedIterator(entry, EnableSupportedIterator(page, 92, index, 106));
                entry.VerifyProduct((string)PrintSupportedIterator(page, 97, 1, index, 106));
                proccesorService.Add(entry);
            }
        }

        /// <summary>Reads the note records, 256 bytes each.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SortItem(object page)
        {
            for (int index = 0; index < ((Array)page).Length / 256; index++)
            {
                var entry = new PrototypeFactory();
                entry.RemoveProduct(EnableSupportedIterator(page, 0, index, 256));
                entry.CollectProduct(EnableSupportedIterator(page, 4, index, 256));
                entry.Link = EnableSupportedIterator(page, 8, index, 256);
                entry.LinkType = (string)PrintSupportedIterator(page, 12, 1, index, 256);
                entry.IncludeProduct((string)PrintSupportedIterator(page, 13, 243, index, 256));
                recordService.Add(entry);
            }
        }
    }
}
