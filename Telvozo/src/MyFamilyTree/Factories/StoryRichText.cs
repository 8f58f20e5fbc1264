/*
 * Turns stored family stories into plain text, annotation texts and RTF. GetAllText prefers a
 * story's ImportText and otherwise reads the story's file from the stories database's LiteDB file
 * storage. It parses that file as RTF through a WinForms RichTextBox to get plain text.
 * GetAllAnnotations reads the story's annotations file as a WPF annotation store and pulls the
 * text out of the matching cargos. ToRtf goes the other way, escaping plain text into an RTF body.
 * Most steps go through one-line helpers that cast object arguments, so a wrong argument type
 * shows up as an InvalidCastException.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Documents;
using LiteDB;
using System.Runtime.CompilerServices;
using System.Windows.Annotations;
using MyFamilyTree.Classes;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using System.Windows.Annotations.Storage;
using RichTextBox = System.Windows.Forms.RichTextBox;

namespace MyFamilyTree.Factories;

internal partial class StoryRichText
{
    /// <summary>
    /// Returns null for a Story without a story, and the ImportText when it is not blank. Otherwise
    /// it returns the stored RTF file converted to plain text, or an empty string on failure.
    /// Config must be a Story or null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetAllText(object config)
    {
        // A null config skips this check and goes on to the ImportText test, where the
        // null-conditional gives null.
        if (config != null && !((Story)config).HasStory)
        {
            return null;
        }

        // UpdateSupportedParams is true for blank text, so this branch runs only when ImportText
        // has real content.
        if (!UpdateSupportedParams(((Story)config)?.ImportText))
        {
            return (string)ValidateSupportedParams(config);
        }

        try
        {
            using var richText = new RichTextBox();
            // Gets FamilyTreeData.Instance, then its stories database, then that database's
            // FileStorage.
            var db = IncludeSupportedParams(ResetSupportedParams(ReflectSupportedParams()));
            using var file = (LiteFileStream)ConnectSupportedParams(QuerySupportedParams(db, ((Story)config)?.FileId));

            var reader = new StreamReader(file, (Encoding)TestSupportedParams());
            // Assigning the file contents to Rtf makes the RichTextBox parse them as RTF. Its Text
            // then yields the document without formatting codes.
            CollectSupportedParams(richText, DisableSupportedParams(reader));

            return (string)FlushSupportedParams(richText);
        }
        catch (Exception fallibleAvailable)
        {
            // Any failure while finding, opening, reading or parsing the file is logged here. The
            // method then falls through to return an empty string.
            global::Telvozo.MyFamilyTree.Logger.Log(fallibleAvailable, true);
        }

        return string.Empty;
    }

    /// <summary>
    /// Collects the non-empty plain text of each matching annotation cargo in the story's
    /// annotations file. Failures are logged, and whatever was gathered before the failure is
    /// returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static List<string> GetAllAnnotations(object config)
    {
        var list = new List<string>();
        if (config != null && !((Story)config).HasStory)
            return list;
        try
        {
            using (var ms = new MemoryStream())
            {
                // This guard tests FileId, while the lookup below uses AnnotationsFileId.
                if (config == null || ((Story)config).FileId is null)
                    return list;
                var db = FamilyTreeData.Instance.GetStoriesDb();
                var file = db?.FileStorage?.FindById(((Story)config)?.AnnotationsFileId);
                if (file is null) return list;
                
                // The whole stored annotations file is copied into memory before the
                // XmlStreamStore reads it.
                file.CopyTo(ms);

                var store = new XmlStreamStore(ms);
                var annotations = store?.GetAnnotations();
                foreach (var anno in annotations)
                {
                    // Only cargos whose Name equals the string from
                    // AuthenticationImporter.CustomizeInfo are kept. The delegate is created once
                    // and cached in _GetterImporter by ??=.
                    foreach (var arg in anno.Cargos.Where(AuthenticationImporter._GetterImporter ??= AuthenticationImporter._IssuerImporter.CustomizeInfo))
                    {
                        var document = new FlowDocument();
                        // The cargo's first content element holds Base64 text, which decodes to
                        // XAML loaded into an empty FlowDocument.
                        using (var m = new MemoryStream(Convert.FromBase64String(arg.Contents[0].InnerText)))
                        {
                            new TextRange(document.ContentStart, document.ContentEnd)
                                .Load(m, DataFormats.Xaml);
                        }

                        var textRange = new TextRange(document.ContentStart, document.ContentEnd);
                        // Cargos whose decoded document has no text add nothing to the list.
                        if (!textRange.IsEmpty)
                        {
                            list.Add(textRange.Text);
                        }
                    }
                }
            }
        }
        catch (Exception fallibleAvailable)
        {
            global::Telvozo.MyFamilyTree.Logger.Log(fallibleAvailable, true);
        }

        return list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ToRtf(object value)
    {
        var build = new StringBuilder();
        GetSupportedParams(build, VisitSupportedParams(42924));
        var text = (string)value;
        for (var order = 0; order < RunSupportedParams(text); ++order)
        {
            var card = SearchSupportedParams(text, order);
            // Backslash and braces are RTF control characters, so each one gets a backslash before
            // it.
            if (card is '\\' or '{' or '}')
            {
                SetupSupportedParams(build, '\\');
                SetupSupportedParams(build, card);
            }
            else if (card == '\n')
            {
                // Each line feed is replaced by a fixed fragment. Because carriage returns are
                // dropped, "\r\n" produces that fragment only once.
                GetSupportedParams(build, VisitSupportedParams(43008));
            }
            else if (card == '\r')
            {
                continue;
            }
            else if (card > 127)
            {
                SetupSupportedParams(build, '\\');
                SetupSupportedParams(build, 'u');
                PushSupportedParams(build, ComputeSupportedParams(card));
                SetupSupportedParams(build, '?');
            }
            else
            {
                SetupSupportedParams(build, card);
            }
        }
        // Appends the fixed closing fragment after all characters.
        GetSupportedParams(build, VisitSupportedParams(43024));
        return build.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StoryRichText()
    {
        FillSupportedParams();
        PrintSupportedParams(this);
    }

    internal static void PrintSupportedParams(object instance)
    {
    }

    /// <summary>
    /// Returns true when the text is null, empty or whitespace only, and that is how GetAllText
    /// uses it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool UpdateSupportedParams(object a)
    {
        return string.IsNullOrWhiteSpace((string)a);
    }

    /// <summary>
    /// Returns the ImportText of the given Story. GetAllText calls it only when that text is not
    /// blank.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ValidateSupportedParams(object a)
    {
        return ((Story)a).ImportText;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReflectSupportedParams()
    {
        return FamilyTreeData.Instance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ResetSupportedParams(object a)
    {
        return ((FamilyTreeData)a).GetStoriesDb();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object IncludeSupportedParams(object a)
    {
        return ((LiteDatabase)a).FileStorage;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object QuerySupportedParams(object a, object b)
    {
        return ((LiteStorage)a).FindById((string)b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConnectSupportedParams(object a)
    {
        return ((LiteFileInfo)a).OpenRead();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object TestSupportedParams()
    {
        return Encoding.UTF8;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DisableSupportedParams(object a)
    {
        return ((TextReader)a).ReadToEnd();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CollectSupportedParams(object a, object b)
    {
        ((RichTextBox)a).Rtf = (string)b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FlushSupportedParams(object a)
    {
        return ((System.Windows.Forms.Control)a).Text;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SortSupportedParams(object a)
    {
        ((IDisposable)a).Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool InitSupportedParams()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool FindSupportedParams()
    {
        return false;
    }

    /// <summary>
    /// Gets a string fragment by numeric key from
    /// Workers.CustomerCustomer.DeleteGenericInitializer. ToRtf uses it for its prefix, line break
    /// and suffix.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object VisitSupportedParams(int info_Y)
    {
        return Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSupportedParams(object a, object b)
    {
        return ((StringBuilder)a).Append((string)b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static char SearchSupportedParams(object a, int b)
    {
        return ((string)a)[b];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object SetupSupportedParams(object a, char b)
    {
        return ((StringBuilder)a).Append(b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint ComputeSupportedParams(char a)
    {
        return Convert.ToUInt32(a);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PushSupportedParams(object a, uint b)
    {
        return ((StringBuilder)a).Append(b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int RunSupportedParams(object a)
    {
        return ((string)a).Length;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillSupportedParams()
    {
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }

    [Serializable]
    private sealed partial class AuthenticationImporter
    {
        /// <summary>
        /// Shared instance created by the static constructor. Its CustomizeInfo method backs the
        /// cached cargo filter.
        /// </summary>
        public static readonly AuthenticationImporter _IssuerImporter;
        /// <summary>
        /// Starts out null and is filled lazily by GetAllAnnotations with a delegate bound to
        /// _IssuerImporter.CustomizeInfo.
        /// </summary>
        public static Func<AnnotationResource, bool> _GetterImporter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AuthenticationImporter()
        {
            SearchFailureIndexer();
            _IssuerImporter = new AuthenticationImporter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthenticationImporter()
        {
            SearchFailureIndexer();
            SetupFailureIndexer(this);
        }

        internal static void SetupFailureIndexer(object instance)
        {
        }

        /// <summary>
        /// Returns true when the resource's Name equals the fixed string from
        /// PushFailureIndexer(212688).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CustomizeInfo(AnnotationResource last)
        {
            return RunFailureIndexer(ComputeFailureIndexer(last), PushFailureIndexer(212688));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchFailureIndexer()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitFailureIndexer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetFailureIndexer()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeFailureIndexer(object a)
        {
            return ((AnnotationResource)a).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushFailureIndexer(int info_Y)
        {
            return Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunFailureIndexer(object a, object b)
        {
            // This is ordinal string equality, where two nulls count as equal and a null never
            // equals a non-null string.
            return (string)a == (string)b;
        }
    }
}
