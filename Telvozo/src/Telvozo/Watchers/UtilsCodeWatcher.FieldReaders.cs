/*
 * Reads values from the current input line and from the collected couple and parent-child records,
 * and turns them into family-tree objects: joined text, ids, genders, dates, names, times, places
 * and relationships. The field readers take a string or read m_ThreadService, the current line,
 * and do their string work, property writes and comparisons through the thin wrappers further
 * down. PushSupportedCallback supplies the comparison and joining values by number. QueryFilter
 * walks forward over lines and can clear adapterService, so it changes shared state. MapFilter
 * only reads tokenizerService, _BroadcasterService and _CollectionService, so they must be filled
 * before it runs; it resolves record ids to people in a DataCollection and links spouses and
 * parents to children. All state is static, so every call shares one current line and one set of
 * maps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers
{
    partial class UtilsCodeWatcher
    {
        #region static string QueryFilter()
        /// <summary>
        /// Joins the Data of the current line with the Data of the following lines whose Tag equals
        /// the value for id 72650, compared without case, and returns the result. Each pass calls
        /// SetupSupportedCallback first and then reads m_ThreadService again. The walk stops at the
        /// first line whose Level is at most one less than the starting line's, or at the first
        /// line with another tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryFilter()
        {
          string stringBuilder = (string)CountSupportedCallback(m_ThreadService);
          // Level is read once, from the line current on entry, and later lines are compared
          // against it. A null Level means the level test never ends the loop, so only a tag
          // mismatch can.
          int? levelMin = ((Telvozo.Authentication.GedcomLineBase)m_ThreadService).Level;

          // If adapterService is already false on entry, no line is read and only the trimmed Data
          // of the current line is returned.
          while (adapterService)
          {
              SetupSupportedCallback();

              // Example: a start Level of 2 gives 1, so a later line at Level 1 or 0 ends the
              // walk, while lines at Level 2 or deeper are considered.
              int? levelMinMinusOne = levelMin.HasValue ?
                                      (int?)(levelMin.Value - 1) :
                                      null;
              if (ComputeFilter(levelMinMinusOne))
              {
                  break;
              }

              if (!ConnectSupportedMapping(ComputeSupportedCallback(m_ThreadService), PushSupportedCallback(72650), StringComparison.OrdinalIgnoreCase))
              {
                  // Clearing the shared flag ends this loop, and it stays false after return, so
                  // later calls skip the loop until it is set true again.
                  adapterService = false;
              }
              else
              {
                  // When the text so far ends with the value for id 35294, or the new line's Data
                  // starts with it, trailing whitespace is removed and that value is appended
                  // before the new Data.
                  if (RunSupportedMapping(stringBuilder, PushSupportedCallback(35294)) ||
                      FillSupportedMapping(CountSupportedCallback(m_ThreadService), PushSupportedCallback(35294)))
                  {
                      stringBuilder = (string)TestSupportedMapping(stringBuilder, new char[0]);
                      stringBuilder = (string)PublishSupportedMapping(stringBuilder, PushSupportedCallback(35294));
                  }
                  // The new Data is appended with surrounding whitespace removed, so nothing is
                  // inserted between lines except what the branch above adds.
                  stringBuilder = (string)PublishSupportedMapping(stringBuilder, PrintSupportedMapping(CountSupportedCallback(m_ThreadService), new char[0]));
              }
          }
          // Only trailing whitespace of the joined text is dropped; leading whitespace from the
          // first line's Data is kept.
          return (string)TestSupportedMapping(stringBuilder, new char[0]);
        }
        #endregion

        #region static CustomUniqueId ConcatFilter()
        /// <summary>
        /// Wraps the whitespace-trimmed identifier in a new CustomUniqueId. The argument must be a
        /// string: any other type fails the cast, and null fails at Trim.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static CustomUniqueId ConcatFilter(object ident)
        {
            CustomUniqueId id = new CustomUniqueId();
            SelectSupportedMapping(id, ExcludeSupportedMapping(ident));
            return id;
        }
        #endregion

        #region static Gender InvokeFilter()
        /// <summary>
        /// Maps a sex value to Gender by a case-insensitive comparison with the values for ids
        /// 42798 (Female) and 25446 (Male). The Female test runs first, and anything matching
        /// neither yields NotYetKnown. The input is compared as given, without trimming.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Gender InvokeFilter(object ident)
        {
          if (LogoutSupportedMapping(ident, PushSupportedCallback(42798), StringComparison.OrdinalIgnoreCase) == 0)
          {
              return Gender.Female;
          }
          
          else if (LogoutSupportedMapping(ident, PushSupportedCallback(25446), StringComparison.OrdinalIgnoreCase) == 0)
          {
              return Gender.Male;
          }
          return Gender.NotYetKnown;
        }
        #endregion

        #region static CustomDate WriteFilter()
        /// <summary>
        /// Builds a CustomDate from fixed-width text. After trimming, it reads four digits of year,
        /// two of month and two of day, then an optional ninth character that picks the
        /// DateDescriptor. Example: input starting 19540312 gives StartYear 1954, StartMonth 2 and
        /// StartDay 12.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static CustomDate WriteFilter(object item)
        {
            CustomDate date = new CustomDate();
            int dlen = 0;
            int day = 0;
            int month = 0;
            int year = 0;
            string s = String.Empty;

            item = ExcludeSupportedMapping(item);
            dlen = SetSupportedMapping(item);

            // Shorter input leaves year, month and day at 0 and the flag empty. That gives a null
            // StartYear and StartDay and a StartMonth of -1. Characters after the ninth are
            // ignored.
            if (dlen >= 8)
            {
                // NumberStyles.None accepts digits only, so a sign or space inside a field makes
                // TryParse fail and leaves that part at 0. The return values are not checked.
                int.TryParse((string)StartSupportedMapping(item, 0, 4), NumberStyles.None, (IFormatProvider)ResolveSupportedMapping(), out year);
                int.TryParse((string)StartSupportedMapping(item, 4, 2), NumberStyles.None, (IFormatProvider)ResolveSupportedMapping(), out month);
                int.TryParse((string)StartSupportedMapping(item, 6, 2), NumberStyles.None, (IFormatProvider)ResolveSupportedMapping(), out day);

                if (dlen >= 9)
                {
                    s = (string)StartSupportedMapping(item, 8, 1);
                }
            }

            // The flag is matched by ordinal equality against the values for ids 51128, 35486,
            // 53788, 53794 and 53800, in that order. When none matches, DateDescriptor keeps the
            // value a new CustomDate has.
            if (RunSupportedCallback(s, PushSupportedCallback(51128)))
            {
                ComputeSupportedMapping(date, DateDescriptor.Estimated);
            }
            else if (RunSupportedCallback(s, PushSupportedCallback(35486)))
            {
                ComputeSupportedMapping(date, DateDescriptor.Exact);
            }
            else if (RunSupportedCallback(s, PushSupportedCallback(53788)))
            {
                ComputeSupportedMapping(date, DateDescriptor.About);
            }
            else if (RunSupportedCallback(s, PushSupportedCallback(53794)))
            {
                ComputeSupportedMapping(date, DateDescriptor.Before);
            }
            else if (RunSupportedCallback(s, PushSupportedCallback(53800)))
            {
                ComputeSupportedMapping(date, DateDescriptor.After);
            }

            // Zero means absent, so a day or year parsed as 0, including 00 or 0000, becomes null.
            date.StartDay = (
                day != 0 ?
                (int?)day :
                null
            );
            // The month is stored zero-based with no range check: 01 gives 0, 12 gives 11, and 00
            // or an unparsed month gives -1. Unlike day and year, it is never turned into null.
            SearchSupportedMapping(date, month - 1);
            date.StartYear = (
                year != 0 ?
                (int?)year :
                null
            );
            return date;
        }
        #endregion

        #region static Name GetName()
        /// <summary>
        /// Builds an imported Name from comma-separated text, surname first. With two parts,
        /// "Surname, Given" yields Surname from the first part and Names from the second, each
        /// trimmed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Name GetName(object data)
        {
            Name nameFromCode = new Name();
            // IsInitialized stays false while the name parts are written and is set true only at
            // the end.
            NewSupportedMapping(nameFromCode, false);
            ReadSupportedMapping(nameFromCode, true);

            // Split keeps empty entries and never returns an empty array. Text with no comma is
            // one part, and three or more parts match no case, leaving both Surname and Names
            // unset.
            string[] names = (string[])MapSupportedMapping(data, new char[] { ',' });
            int nameParts = names.Length;
            switch (nameParts)
            {
                case 1:
                    {
                        // With one part, text starting with the value for id 38388 is taken as
                        // given names, and anything else becomes the surname. The test runs on the
                        // untrimmed input, so a leading space changes the outcome.
                        if (FillSupportedMapping(data, PushSupportedCallback(38388)))
                        {
                            ManageSupportedMapping(nameFromCode, ExcludeSupportedMapping(names[0]));
                        }
                        else
                        {
                            RemoveSupportedMapping(nameFromCode, ExcludeSupportedMapping(names[0]));
                        }
                        break;
                    }
                case 2:
                    {
                        ManageSupportedMapping(nameFromCode, ExcludeSupportedMapping(names[1]));
                        RemoveSupportedMapping(nameFromCode, ExcludeSupportedMapping(names[0]));
                        break;
                    }
            }

            NewSupportedMapping(nameFromCode, true);
            return nameFromCode;
        }
        #endregion

        #region static DateTime? EnableFilter()
        /// <summary>
        /// Reads a time of day from trimmed text of exactly five characters: hours from the first
        /// two, minutes from the last two; the middle character is not checked. The result is
        /// default(DateTime) plus those parts, so 14:30 gives 14:30 on the first day of year 1. A
        /// value is always returned: other lengths or unparsable parts give midnight.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DateTime? EnableFilter(object first)
        {
            DateTime helperTime = default(DateTime);
            first = ((string)first).Trim();
            int tLength = ((string)first).Length;

            int fHours = 0, fMinutes = 0;

            if (tLength == 5)
            {
                int.TryParse(((string)first).Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out fHours);
                int.TryParse(((string)first).Substring(3, 2), NumberStyles.None, CultureInfo.InvariantCulture, out fMinutes);
            }

            // Out-of-range parts are dropped one at a time: 25:10 keeps only the 10 minutes, and
            // 10:75 keeps only the 10 hours.
            if (fHours < 24 && fHours >= 0)
                helperTime = helperTime.AddHours(fHours);

            if (fMinutes < 60 && fMinutes >= 0)
                helperTime = helperTime.AddMinutes(fMinutes);


            return helperTime;
        }
        #endregion

        #region static Place RateFilter()
        /// <summary>
        /// Builds a Place from the current line's Data. The comma-separated parts are trimmed and
        /// appended to the Description a new Place starts with, with the value for id 38380 between
        /// neighbouring parts. For "a , b,c" the appended text is a, the value, b, the value, c.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Place RateFilter()
        {
            Place retval = new Place();
            string[] locparts = (string[])MapSupportedMapping(StartSupportedCallback(), new char[] { ',' });
            int len = locparts.Length;

            for (int i = 0; i < len; i++)
            {
                // Only the last part is appended without the 38380 value. An empty segment, such
                // as the middle of "a,,b", still adds that value after it.
                if (i == len - 1)
                {
                    LoginSupportedMapping(retval, PublishSupportedMapping(VerifySupportedMapping(retval), ExcludeSupportedMapping(locparts[i])));
                }
                else
                {
                    LoginSupportedMapping(retval, ReflectSupportedMapping(VerifySupportedMapping(retval), ExcludeSupportedMapping(locparts[i]), PushSupportedCallback(38380)));
                }
            }
            return retval;
        }
        #endregion

        #region void MapFilter()
        /// <summary>
        /// Links people in the given DataCollection from the collected records; the argument must
        /// be a DataCollection. All couple records are processed before any parent-child record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void MapFilter(object i)
        {
            var datacol = (DataCollection)i;

            foreach (var reg in _BroadcasterService)
            {
                HelperGetter helper = default(HelperGetter);
                helper.regGetter = reg;

                Person female = null, male = null;

                SpouseModifier modifier;

                // Record ids map to person ids through tokenizerService. A null id is looked up as
                // the empty string because Dictionary keys cannot be null, and blank ids are
                // skipped. The male partner comes from WriteSupportedMapping and the female from
                // RateSupportedMapping.
                if (tokenizerService.ContainsKey((string)(WriteSupportedMapping(reg) ?? String.Empty)) &&
                    !CheckSupportedMapping(WriteSupportedMapping(reg)))
                {
                    male = datacol.PeopleCollection.Find(tokenizerService[
                          (string)WriteSupportedMapping(reg)], null);
                }

                if (tokenizerService.ContainsKey((string)(RateSupportedMapping(reg) ?? String.Empty)) &&
                    !CheckSupportedMapping(RateSupportedMapping(reg)))
                {
                    female = datacol.PeopleCollection.Find(tokenizerService[
                          (string)RateSupportedMapping(reg)], null);
                }

                // A missing partner is made as a blank Person of the matching gender only when the
                // record has facts or notes. If both are missing, both are made; a record with
                // neither and a missing partner is skipped below.
                if (male == null && AwakeItem(helper.regGetter, ref helper))
                {
                    male = new Person(String.Empty, String.Empty);
                    RateSupportedCallback(CheckSupportedCallback(male), Gender.Male);
                    datacol.PeopleCollection.Add(male);
                }

                if (female == null && AwakeItem(helper.regGetter, ref helper))
                {
                    female = new Person(String.Empty, String.Empty);
                    RateSupportedCallback(CheckSupportedCallback(female), Gender.Female);
                    datacol.PeopleCollection.Add(female);
                }

                if (male == null || female == null)
                {
                    continue;
                }

                // Married or Unmarried comes from AwakeRef, then the fact tests override it. A
                // record with no facts ends Unmarried. Otherwise Divorced wins over Annulled and
                // Annulled over Engaged, because the tests run in that order, and Engaged needs
                // every fact to pass ResolveRef.
                modifier = InstantiateSupportedMapping(reg) ?
                  SpouseModifier.Married :
                  SpouseModifier.Unmarried;

                if (!((IEnumerable<Fact>)PopSupportedMapping(reg)).Any())
                {
                    modifier = SpouseModifier.Unmarried;
                }
                else if (((IEnumerable<Fact>)PopSupportedMapping(reg)).Any(ReaderGetter.m_MerchantGetter.PopRef))
                {
                    modifier = SpouseModifier.Divorced;
                }
                else if (((IEnumerable<Fact>)PopSupportedMapping(reg)).Any(ReaderGetter.m_MerchantGetter.CalcRef))
                {
                    modifier = SpouseModifier.Annulled;
                }
                else if (((IEnumerable<Fact>)PopSupportedMapping(reg)).All(ReaderGetter.m_MerchantGetter.ResolveRef))
                {
                    modifier = SpouseModifier.Engaged;
                }

                // Called once per direction, with the values for ids 53702 and 53714 as the role
                // for the male and the female partner. Each call adds only that person's side of
                // the spouse link.
                ForgotSupportedMapping(male, female, reg, modifier, PushSupportedCallback(53702));
                ForgotSupportedMapping(female, male, reg, modifier, PushSupportedCallback(53714));
            }

            foreach (var registry in _CollectionService)
            {
                // Parent-child records whose partner key is absent from tokenizerService are
                // skipped. The partner is resolved through tokenizerService, while the child is
                // looked up directly, using InvokeSupportedMapping's value as a person id.
                if (!tokenizerService.ContainsKey((string)CalculateSupportedMapping(registry.Value)))
                {
                    continue;
                }

                Person partner, child;

                partner = datacol.PeopleCollection.
                    Find(tokenizerService[(string)CalculateSupportedMapping(registry.Value)], null);

                child = datacol.PeopleCollection.Find((string)InvokeSupportedMapping(registry.Value), null);

                // Bio when QueryBase is true for the record, otherwise NotYetKnown. If either
                // lookup gives null, RegisterSupportedMapping does nothing.
                ParentChildModifier modifier = CountSupportedMapping(registry.Value) ?
                  ParentChildModifier.Bio :
                  ParentChildModifier.NotYetKnown;

                RegisterSupportedMapping(partner, child, modifier);
            }
        }
        #endregion


        // The import's shared state, as the filters above read it: the current line, whether
        // lines remain, the person ids by record id, and the couple and parent-child records.
        private static global::Telvozo.Authentication.GedcomLineBase m_ThreadService;
        /// <summary>
        /// QueryFilter loops only while this is true, and it clears it on the first line whose tag
        /// does not match.
        /// </summary>
        private static bool adapterService;
        private static Dictionary<string, string> tokenizerService = new Dictionary<string, string>();
        /// <summary>
        /// Entries are processed in list order, which decides the order in which spouse
        /// relationships are added.
        /// </summary>
        private static List<AccountSystemListener> _BroadcasterService = new List<AccountSystemListener>();
        /// <summary>
        /// Only the Values are read; the dictionary keys play no part in MapFilter.
        /// </summary>
        private static Dictionary<string, ConfigAnnotationMock> _CollectionService = new Dictionary<string, ConfigAnnotationMock>();

        /// <summary>
        /// Returns the comparison and joining values used throughout, looked up by number through
        /// CustomerCustomer.DeleteGenericInitializer. Callers cast or compare the result as a
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PushSupportedCallback(int id) { return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CountSupportedCallback(object line) { return ((global::Telvozo.Authentication.GedcomLineBase)line).Data; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedCallback(object line) { return ((global::Telvozo.Authentication.GedcomLineBase)line).Tag; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StartSupportedCallback() { return CountSupportedCallback(m_ThreadService); }
        /// <summary>
        /// string.Equals with the given comparison; two nulls count as equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ConnectSupportedMapping(object a, object b, StringComparison comparison) { return string.Equals((string)a, (string)b, comparison); }
        /// <summary>
        /// Returns 0 for equal strings, which is how InvokeFilter tests for a match; null sorts
        /// before any string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LogoutSupportedMapping(object a, object b, StringComparison comparison) { return string.Compare((string)a, (string)b, comparison); }
        /// <summary>
        /// Ordinal equality through the string == operator, which WriteFilter uses for its flag
        /// character.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RunSupportedCallback(object a, object b) { return (string)a == (string)b; }
        /// <summary>
        /// The one-argument EndsWith here and StartsWith below compare using the current culture,
        /// unlike the ordinal == helper above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RunSupportedMapping(object text, object value) { return ((string)text).EndsWith((string)value); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FillSupportedMapping(object text, object value) { return ((string)text).StartsWith((string)value); }
        /// <summary>
        /// An empty char array makes TrimEnd and Trim remove whitespace, which is how every caller
        /// here uses them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TestSupportedMapping(object text, object chars) { return ((string)text).TrimEnd((char[])chars); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrintSupportedMapping(object text, object chars) { return ((string)text).Trim((char[])chars); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PublishSupportedMapping(object a, object b) { return string.Concat((string)a, (string)b); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReflectSupportedMapping(object a, object b, object c) { return string.Concat((string)a, (string)b, (string)c); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedMapping(object text) { return ((string)text).Trim(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetSupportedMapping(object text) { return ((string)text).Length; }
        /// <summary>
        /// Substring throws when start plus length runs past the end; WriteFilter calls it only
        /// after checking the length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StartSupportedMapping(object text, int start, int length) { return ((string)text).Substring(start, length); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveSupportedMapping() { return CultureInfo.InvariantCulture; }
        /// <summary>
        /// Split keeps empty entries, so "a,,b" gives three parts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MapSupportedMapping(object text, object separators) { return ((string)text).Split((char[])separators); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CheckSupportedMapping(object text) { return string.IsNullOrWhiteSpace((string)text); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectSupportedMapping(object id, object value) { ((CustomUniqueId)id).Id = (string)value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedMapping(object date, DateDescriptor descriptor) { ((CustomDate)date).DateDescriptor = descriptor; }
        /// <summary>
        /// The month is written exactly as passed, with no range check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SearchSupportedMapping(object date, int month) { ((CustomDate)date).StartMonth = month; }
        /// <summary>
        /// GetName clears this flag before writing the name parts and sets it afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NewSupportedMapping(object name, bool value) { ((Name)name).IsInitialized = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadSupportedMapping(object name, bool value) { ((Name)name).IsImported = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ManageSupportedMapping(object name, object value) { ((Name)name).Names = (string)value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedMapping(object name, object value) { ((Name)name).Surname = (string)value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object VerifySupportedMapping(object place) { return ((Place)place).Description; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LoginSupportedMapping(object place, object value) { ((Place)place).Description = (string)value; }
        /// <summary>
        /// MapFilter uses this result as the male partner's record id, and RateSupportedMapping's
        /// result as the female partner's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteSupportedMapping(object record) { return ((AccountSystemListener)record).WriteBase(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateSupportedMapping(object record) { return ((AccountSystemListener)record).MapBase(); }
        /// <summary>
        /// True makes Married MapFilter's starting SpouseModifier for the record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InstantiateSupportedMapping(object record) { return ((AccountSystemListener)record).AwakeRef(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PopSupportedMapping(object record) { return ((AccountSystemListener)record).Facts; }
        /// <summary>
        /// A new blank partner's gender is set on the Biology this returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CheckSupportedCallback(object person) { return ((Person)person).Biology; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RateSupportedCallback(object biology, Gender gender) { ((Biology)biology).Gender = gender; }
        /// <summary>
        /// Gives the partner record id of a parent-child record, which MapFilter resolves through
        /// tokenizerService. InvokeSupportedMapping gives the child's person id, and
        /// CountSupportedMapping decides whether the link is Bio.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedMapping(object record) { return ((ConfigAnnotationMock)record).LoginBase(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeSupportedMapping(object record) { return ((ConfigAnnotationMock)record).ValidateBase(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CountSupportedMapping(object record) { return ((ConfigAnnotationMock)record).QueryBase(); }

        // Links parent and child both ways. Null parents or children and self-links are ignored.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterSupportedMapping(object parent, object child, ParentChildModifier modifier)
        {
            // The self test compares object references, so two different Person objects with the
            // same Id are still linked.
            if (parent == null || child == null || parent == child)
            {
                return;
            }
            ((Person)parent).Relationships.Add(new ChildRelationship((Person)child, modifier));
            ((Person)child).Relationships.Add(new ParentRelationship((Person)parent, modifier));
        }

        // Points the couple record's ages tagged with the role at the person (or adds an age for
        // the person) on the family facts, then adds the spouse relationship with the record's facts and notes when
        // the pair has none yet.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ForgotSupportedMapping(object person, object spouse, object record, SpouseModifier modifier, object role)
        {
            var source = (AccountSystemListener)record;
            // Only facts of FactType.Family are touched. On each, the first age whose PersonId
            // equals the role value is moved to the person. If none has it, a new AgeAtEvent with
            // the person's Id is added.
            foreach (Fact fact in source.Facts.Where(f => f.FactType == FactType.Family))
            {
                // PersonId is compared with the role by ordinal string equality.
                AgeAtEvent age = fact.Ages.FirstOrDefault(a => a.PersonId == (string)role);
                if (age != null)
                {
                    age.PersonId = ((Person)person).Id;
                }
                else
                {
                    fact.Ages.Add(new AgeAtEvent { PersonId = ((Person)person).Id });
                }
            }
            // The age step runs before this check, so it happens even when the pair is already
            // linked. Only the relationship, facts and notes are skipped then.
            if (((Person)person).GetSpouseRelationship((Person)spouse) != null)
            {
                return;
            }
            // The relationship records only the spouse; the mirrored call in MapFilter adds the
            // other side.
            SpouseRelationship relationship = new SpouseRelationship((Person)spouse, modifier);
            ((Person)person).Relationships.Add(relationship);
            Telvozo.Mocks.CollectionHelpers.AddItems<Fact>(relationship.Facts, source.Facts);
            Telvozo.Mocks.CollectionHelpers.AddItems<Note>(relationship.Notes.Notes, source.Notes.Notes);
        }

        // True when the current line is no deeper than the given level, which ends the walk over
        // a record's lines. A null level gives false.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ComputeFilter(int? level)
        {
            // With the line at Level 1 and a level of 1 this is true, and at Level 2 it is false.
            // A null Level on the line also gives false, because a lifted comparison with null is
            // false.
            return ((global::Telvozo.Authentication.GedcomLineBase)m_ThreadService).Level <= level;
        }

        // True when the couple record carries any facts or notes; only then is a missing partner
        // made as a blank person.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool AwakeItem(object reference, ref HelperGetter second)
        {
            // Facts are read from reference and notes from second.regGetter; MapFilter passes the
            // same record as both.
            return ((AccountSystemListener)reference).Facts.Any() || second.regGetter.Notes.Notes.Any();
        }
    }
}
