/*
 * Builds localized phrase fragments for genealogy text: possessive endings, gendered "of", "and",
 * "is the" and self words, fact sentences with a place or a date, surname-sorted lists of
 * relatives, and two-person relationship sentences. The language-dependent choices read
 * Resources.Culture and compare either its two-letter language code or its full culture name with
 * texts fetched by numeric id through RunSupportedContext or
 * Workers.CustomerCustomer.DeleteGenericInitializer. Depending on that test, a method picks a
 * format string or returns its input unchanged. The one-line static helpers at the end wrap each
 * cast, resource lookup and String.Format call, and several of them call back into the higher
 * methods, so FactWithPlace reaches OfX, LocalizedText and InPlace, and Relationship reaches IsThe
 * and OfX. No fields are kept, so every result follows from the arguments and whatever
 * Resources.Culture holds at call time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace MyFamilyTree.Licensing
{
    internal partial class DefiniteArticleText
    {
        /// <summary>
        /// Appends a possessive ending to reference. It returns the empty string when reference is
        /// null or whitespace, or when the two-letter language matches neither the 38094 nor the
        /// 38102 text. reference must be a string, because the helpers cast it.
        /// </summary>
        internal static string Possessive(object reference)
        {
            if (DefiniteArticleText.SetupSupportedContext(reference))
                return string.Empty;

            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());

            // For the 38094 language the ending depends on how the name already ends. A name
            // ending in the 38110 text, compared ignoring case under the current culture, gets the
            // 38116 text appended. Every other name gets the 38110 text appended.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
            {
                if (DefiniteArticleText.PrintSupportedContext(reference, DefiniteArticleText.RunSupportedContext(38110), StringComparison.CurrentCultureIgnoreCase))
                    return (string)DefiniteArticleText.SelectSupportedContext(reference, DefiniteArticleText.RunSupportedContext(38116));
                return (string)DefiniteArticleText.SelectSupportedContext(reference, DefiniteArticleText.RunSupportedContext(38110));
            }

            // The 38102 language has one fixed ending, the 38122 text, and the name is not tested.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38102)))
                return (string)DefiniteArticleText.SelectSupportedContext(reference, DefiniteArticleText.RunSupportedContext(38122));

            return string.Empty;
        }

        /// <summary>
        /// Uses the same two-letter test as the first branch of Possessive, so the two agree on
        /// which language gets the name-dependent ending.
        /// </summary>
        internal static bool IsGerman()
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
                return true;

            return false;
        }

        /// <summary>
        /// Returns the joining text placed before a relative's name. Outside the three cultures
        /// whose full names come from ids 38132, 38146 and 38160, ivk is returned with the 29346
        /// text appended. Inside them, the 38174 format receives ivk as {0} and a gendered word as
        /// {1}.
        /// </summary>
        internal static string AndX(Gender init, object ivk)
        {
            // The full culture name is compared as a whole here, unlike the two-letter code used
            // by Possessive. Two cultures that share a language but have different names can
            // therefore take different paths.
            string cultureName = (string)DefiniteArticleText.LogoutSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            if (!DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38132))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38146))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38160)))
                return (string)DefiniteArticleText.SelectSupportedContext(ivk, DefiniteArticleText.RunSupportedContext(29346));

            // The gendered word is Definitive_OfM, Definitive_OfF or Definitive_OfX, the same
            // words OfX(Gender, object) uses.
            switch (init)
            {
                case Gender.Male:
                    return (string)DefiniteArticleText.StartSupportedContext(DefiniteArticleText.RunSupportedContext(38174), ivk, DefiniteArticleText.ResolveSupportedContext());
                case Gender.Female:
                    return (string)DefiniteArticleText.StartSupportedContext(DefiniteArticleText.RunSupportedContext(38174), ivk, DefiniteArticleText.SetSupportedContext());
                default:
                    // Other, Unknown, NotYetKnown
                    return (string)DefiniteArticleText.StartSupportedContext(DefiniteArticleText.RunSupportedContext(38174), ivk, DefiniteArticleText.NewSupportedContext());
            }
        }

        /// <summary>
        /// Treats map as a format string whose {0} receives the gendered "of" word in the three
        /// gated cultures. Every call in this class passes Resources.Definitive_Of as map, either
        /// directly or through LoginSupportedContext.
        /// </summary>
        internal static string OfX(Gender last, object map)
        {
            string cultureName = (string)DefiniteArticleText.LogoutSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            // Outside the gated cultures map comes back without String.Format, so any {0} in it
            // stays literal.
            if (!DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38132))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38146))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38160)))
                return (string)map;

            switch (last)
            {
                case Gender.Male:
                    return (string)DefiniteArticleText.ReadSupportedContext(map, DefiniteArticleText.ResolveSupportedContext());
                case Gender.Female:
                    return (string)DefiniteArticleText.ReadSupportedContext(map, DefiniteArticleText.SetSupportedContext());
                default:
                    // Other, Unknown, NotYetKnown
                    return (string)DefiniteArticleText.ReadSupportedContext(map, DefiniteArticleText.NewSupportedContext());
            }
        }

        /// <summary>
        /// Ignores g and returns format as it is, with no culture test. format must be a string or
        /// null, since it is cast.
        /// </summary>
        internal static string To(Gender g, object format)
        {
            return (string)format;
        }

        /// <summary>
        /// Same culture gate as OfX, but {0} gets the gendered "is the" word.
        /// </summary>
        internal static string IsThe(Gender setup, object vis)
        {
            string cultureName = (string)DefiniteArticleText.LogoutSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            // Outside the three cultures vis is returned unformatted, so any {0} in it stays in
            // the text.
            if (!DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38132))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38146))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38160)))
                return (string)vis;

            // Relationship is the only caller in this class, reaching this method through
            // AddSupportedWriter with Definitive_IsThe as vis.
            switch (setup)
            {
                case Gender.Male:
                    return (string)DefiniteArticleText.ReadSupportedContext(vis, DefiniteArticleText.ManageSupportedContext());
                case Gender.Female:
                    return (string)DefiniteArticleText.ReadSupportedContext(vis, DefiniteArticleText.MapSupportedContext());
                default:
                    // Other, Unknown, NotYetKnown
                    return (string)DefiniteArticleText.ReadSupportedContext(vis, DefiniteArticleText.RemoveSupportedContext());
            }
        }

        /// <summary>
        /// Yields the name only in the two languages also checked in Possessive, and the empty
        /// string in all others. OfName is its exact complement.
        /// </summary>
        internal static string OfX(object v, NameTypeOption second, object temp)
        {
            // Any language other than the two tested in Possessive returns the empty string before
            // the person is read.
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            if (!DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094))
                && !DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38102)))
                return string.Empty;

            // A null v gives a null name to NameFormatter.FormattedName. Any other v must be a
            // Person, or the cast throws.
            Name name = v == null ? null : ((Person)v).PrimaryName;
            // The third and fourth FormattedName arguments are false and true here, while OfName
            // passes false and false. temp is cast to string and handed on as the last argument.
            return NameFormatter.FormattedName(name, second, false, true, (string)temp);
        }

        /// <summary>
        /// Gives the gendered "of" word from OfX, then the 35294 text, then the formatted name, in
        /// every language except the two that make OfX(object, NameTypeOption, object) non-empty.
        /// </summary>
        internal static string OfName(object spec, NameTypeOption cont, object serv)
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094))
                || DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38102)))
                return string.Empty;

            Name name = spec == null ? null : ((Person)spec).PrimaryName;
            string str = NameFormatter.FormattedName(name, cont, false, false, (string)serv);

            // gender stays null when spec is null or the person has no Biology, and then falls
            // back to Gender.Unknown below. For example, a null spec yields OfX(Unknown,
            // Definitive_Of), which is the Definitive_OfX form in the gated cultures, followed by
            // the 35294 text and whatever FormattedName returns for a null name.
            Gender? gender = null;
            if (spec != null)
            {
                Biology biology = ((Person)spec).Biology;
                gender = biology == null ? (Gender?)null : biology.Gender;
            }

            return (string)DefiniteArticleText.WriteSupportedContext(
                DefiniteArticleText.LoginSupportedContext(gender ?? Gender.Unknown, DefiniteArticleText.VerifySupportedContext()),
                DefiniteArticleText.RunSupportedContext(35294),
                str);
        }

        /// <summary>
        /// res must be a Fact, and cust a Person or null. The 38094 language uses the 38194 format
        /// with three arguments: the name first, then the lowered fact tag and the place phrase.
        /// Every other language uses the 38220 format with four: the tag first, then the gendered
        /// "of" word, the name and the place phrase.
        /// </summary>
        internal static string FactWithPlace(object res, object cust, NameTypeOption third)
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            // The place phrase reads res.PlaceDetails.Description, and InPlace turns an empty or
            // whitespace description into the empty string. A fact with no place text therefore
            // leaves its format slot empty. Resources.Unknown is the last FormattedName argument
            // in both branches.
            Name name = cust == null ? null : ((Person)cust).PrimaryName;

            // The name's fourth argument is true only in this branch, as in OfX. In the
            // other branch it is false, as in OfName.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
                return (string)DefiniteArticleText.CountSupportedContext(DefiniteArticleText.RunSupportedContext(38194),
                    NameFormatter.FormattedName(name, third, false, true, (string)DefiniteArticleText.CheckSupportedContext()),
                    DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(res)),
                    DefiniteArticleText.InvokeSupportedContext(DefiniteArticleText.CalculateSupportedContext(DefiniteArticleText.ForgotSupportedContext(res))));

            // This branch reads cust's Biology to inflect the "of" word, so it needs a non-null
            // cust with a Biology, which the 38094 branch does not.
            return (string)DefiniteArticleText.AssetSupportedWriter(DefiniteArticleText.RunSupportedContext(38220), new object[]
            {
                DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(res)),
                DefiniteArticleText.LoginSupportedContext(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(cust)), DefiniteArticleText.VerifySupportedContext()),
                NameFormatter.FormattedName(name, third, false, false, (string)DefiniteArticleText.CheckSupportedContext()),
                DefiniteArticleText.InvokeSupportedContext(DefiniteArticleText.CalculateSupportedContext(DefiniteArticleText.ForgotSupportedContext(res)))
            });
        }

        /// <summary>
        /// Like FactWithPlace but naming two people joined by "and". Only the first person's gender
        /// inflects the "of" and "and" words.
        /// </summary>
        internal static string FactWithTwoPeople(object info, object visitor, object template, NameTypeOption task2)
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            Name visitorName = visitor == null ? null : ((Person)visitor).PrimaryName;
            // Only visitor's gender is ever read below, so template may be null in both branches,
            // while visitor must be a Person with a Biology outside the 38094 language.
            Name templateName = template == null ? null : ((Person)template).PrimaryName;

            // In the 38094 language the 38254 format gets five arguments: visitor's name, the raw
            // Definitive_And word with no gender applied, template's name with true as the fourth
            // FormattedName argument, the lowered tag, and the place phrase.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
                return (string)DefiniteArticleText.AssetSupportedWriter(DefiniteArticleText.RunSupportedContext(38254), new object[]
                {
                    NameFormatter.FormattedName(visitorName, task2, false, false, (string)DefiniteArticleText.CheckSupportedContext()),
                    DefiniteArticleText.PrepareSupportedWriter(),
                    NameFormatter.FormattedName(templateName, task2, false, true, (string)DefiniteArticleText.CheckSupportedContext()),
                    DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(info)),
                    DefiniteArticleText.InvokeSupportedContext(DefiniteArticleText.CalculateSupportedContext(DefiniteArticleText.ForgotSupportedContext(info)))
                });

            // Elsewhere the 38296 format gets six arguments: the tag, the "of" word and the "and"
            // word (both built from visitor's gender), visitor's name, template's name, and the
            // place phrase. Both names use false as the fourth FormattedName argument.
            return (string)DefiniteArticleText.AssetSupportedWriter(DefiniteArticleText.RunSupportedContext(38296), new object[]
            {
                DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(info)),
                DefiniteArticleText.LoginSupportedContext(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(visitor)), DefiniteArticleText.VerifySupportedContext()),
                NameFormatter.FormattedName(visitorName, task2, false, false, (string)DefiniteArticleText.CheckSupportedContext()),
                DefiniteArticleText.ChangeSupportedWriter(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(visitor)), DefiniteArticleText.PrepareSupportedWriter()),
                NameFormatter.FormattedName(templateName, task2, false, false, (string)DefiniteArticleText.CheckSupportedContext()),
                DefiniteArticleText.InvokeSupportedContext(DefiniteArticleText.CalculateSupportedContext(DefiniteArticleText.ForgotSupportedContext(info)))
            });
        }

        /// <summary>
        /// Same layout as FactWithPlace, but with the fact's date phrase in place of its place phrase.
        /// </summary>
        internal static string FactWithDate(object spec, object connection, NameTypeOption dir)
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            Name name = connection == null ? null : ((Person)connection).PrimaryName;

            // The date phrase comes from OnDate on res.FactDate, which must be a CustomDate. A
            // blank summary leaves that slot empty.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
                return (string)DefiniteArticleText.CountSupportedContext(DefiniteArticleText.RunSupportedContext(38194),
                    NameFormatter.FormattedName(name, dir, false, true, (string)DefiniteArticleText.CheckSupportedContext()),
                    DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(spec)),
                    DefiniteArticleText.DeleteSupportedWriter(DefiniteArticleText.DefineSupportedWriter(spec)));

            // Same 38220 format and argument order as the second branch of FactWithPlace, so one
            // resource serves both fact kinds, with the date phrase in the last slot.
            return (string)DefiniteArticleText.AssetSupportedWriter(DefiniteArticleText.RunSupportedContext(38220), new object[]
            {
                DefiniteArticleText.InstantiateSupportedContext(DefiniteArticleText.RateSupportedContext(spec)),
                DefiniteArticleText.LoginSupportedContext(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(connection)), DefiniteArticleText.VerifySupportedContext()),
                NameFormatter.FormattedName(name, dir, false, false, (string)DefiniteArticleText.CheckSupportedContext()),
                DefiniteArticleText.DeleteSupportedWriter(DefiniteArticleText.DefineSupportedWriter(spec))
            });
        }

        /// <summary>
        /// Lower-cases the text with the interface culture only in the language checked first in
        /// Possessive. Elsewhere it returns the text as stored.
        /// </summary>
        internal static string LocalizedText(object param)
        {
            string language = (string)DefiniteArticleText.PushSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            // The CultureInfo itself, not its two-letter code, is passed to ToLower, so lowering
            // follows that culture's casing rules. param must be a non-null string in this branch,
            // while a null passes through unchanged in the other.
            if (DefiniteArticleText.FillSupportedContext(language, DefiniteArticleText.RunSupportedContext(38094)))
                return (string)DefiniteArticleText.PatchSupportedWriter(param, DefiniteArticleText.ComputeSupportedContext());
            return (string)param;
        }

        internal static string OnDate(object def)
        {
            // def must be a CustomDate whose DisplayDate is itself a CustomDate, and the phrase
            // uses DisplayDate.TextSummary. A null, empty or whitespace summary returns the empty
            // string.
            if (DefiniteArticleText.SetupSupportedContext(DefiniteArticleText.ConcatSupportedWriter(DefiniteArticleText.StopSupportedWriter(def))))
                return string.Empty;
            // Uses the same 38346 format as InPlace, with Definitive_On as {0} and the summary as
            // {1}. The summary is read a second time here rather than kept from the test.
            return (string)DefiniteArticleText.StartSupportedContext(DefiniteArticleText.RunSupportedContext(38346), DefiniteArticleText.PostSupportedWriter(), DefiniteArticleText.ConcatSupportedWriter(DefiniteArticleText.StopSupportedWriter(def)));
        }

        internal static string InPlace(object def)
        {
            // def must be a string. A null, empty or whitespace value gives the empty string, so
            // callers need no check of their own.
            if (DefiniteArticleText.SetupSupportedContext(def))
                return string.Empty;
            // {0} is Definitive_In and {1} is the place text itself.
            return (string)DefiniteArticleText.StartSupportedContext(DefiniteArticleText.RunSupportedContext(38346), DefiniteArticleText.CompareSupportedWriter(), def);
        }

        internal static string Self(Gender g, object format)
        {
            string cultureName = (string)DefiniteArticleText.LogoutSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            // Same three-culture gate as OfX. Inside it, format's {0} gets Relationships_SelfM,
            // Relationships_SelfF or Relationships_SelfX; outside it, format is returned
            // unformatted.
            if (!DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38132))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38146))
                && !DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38160)))
                return (string)format;

            switch (g)
            {
                case Gender.Male:
                    return (string)DefiniteArticleText.ReadSupportedContext(format, DefiniteArticleText.CreateSupportedWriter());
                case Gender.Female:
                    return (string)DefiniteArticleText.ReadSupportedContext(format, DefiniteArticleText.CallSupportedWriter());
                default:
                    // Other, Unknown, NotYetKnown
                    return (string)DefiniteArticleText.ReadSupportedContext(format, DefiniteArticleText.InterruptSupportedWriter());
            }
        }

        /// <summary>
        /// Turns a list of relatives into one phrase that names the relation and the people, sorted
        /// by surname. A null list returns the empty string, and so does an empty one, because the
        /// final format runs only when some text was appended. Each person needs a PrimaryName.
        /// Each person after the first always needs a Biology, and the first needs one when c ends
        /// up blank.
        /// </summary>
        internal static string RelationshipList(IList<Person> instance, Exceptions.RelativeType counter, string c = "", Exceptions.RelativeType visitor2 = Exceptions.RelativeType.None)
        {
            if (instance == null)
                return string.Empty;

            string str = string.Empty;
            // str gets the relation word. A counter not listed here, such as RelativeType.None,
            // leaves it empty, and the final format still runs with an empty relation word.
            switch (counter)
            {
                case Exceptions.RelativeType.Brother:
                    str = Resources.Brother;
                    break;
                case Exceptions.RelativeType.Child:
                    str = Resources.Child;
                    break;
                case Exceptions.RelativeType.Daughter:
                    str = Resources.Daughter;
                    break;
                case Exceptions.RelativeType.Engaged:
                    str = Resources.Engaged;
                    break;
                case Exceptions.RelativeType.Father:
                    str = Resources.Father;
                    break;
                case Exceptions.RelativeType.Former:
                    // Former is the one compound case: the 29816 format joins Resources.Former
                    // with the partner word chosen by visitor2, lower-cased under
                    // Resources.Culture. Any visitor2 other than Husband, Wife or SpousePartner
                    // leaves str empty.
                    switch (visitor2)
                    {
                        case Exceptions.RelativeType.Husband:
                            str = String.Format((string)Workers.CustomerCustomer.DeleteGenericInitializer(29816), Resources.Former, Resources.Husband.ToLower(Resources.Culture));
                            break;
                        case Exceptions.RelativeType.Wife:
                            str = String.Format((string)Workers.CustomerCustomer.DeleteGenericInitializer(29816), Resources.Former, Resources.Wife.ToLower(Resources.Culture));
                            break;
                        default:
                            if (visitor2 == Exceptions.RelativeType.SpousePartner)
                                str = String.Format((string)Workers.CustomerCustomer.DeleteGenericInitializer(29816), Resources.Former, Resources.SpousePartner.ToLower(Resources.Culture));
                            break;
                    }
                    break;
                case Exceptions.RelativeType.HalfBrother:
                    str = Resources.HalfBrother;
                    break;
                case Exceptions.RelativeType.HalfSibling:
                    str = Resources.HalfSibling;
                    break;
                case Exceptions.RelativeType.HalfSister:
                    str = Resources.HalfSister;
                    break;
                case Exceptions.RelativeType.Husband:
                    str = Resources.Husband;
                    break;
                case Exceptions.RelativeType.Mother:
                    str = Resources.Mother;
                    break;
                case Exceptions.RelativeType.Parent:
                    str = Resources.Parent;
                    break;
                case Exceptions.RelativeType.Sibling:
                    str = Resources.Sibling;
                    break;
                case Exceptions.RelativeType.Sister:
                    str = Resources.Sister;
                    break;
                case Exceptions.RelativeType.Son:
                    str = Resources.Son;
                    break;
                case Exceptions.RelativeType.SpousePartner:
                    str = Resources.SpousePartner;
                    break;
                case Exceptions.RelativeType.Unmarried:
                    str = Resources.Unmarried;
                    break;
                case Exceptions.RelativeType.Wife:
                    str = Resources.Wife;
                    break;
            }

            // The connecting word c is chosen per full culture name. In the 38366 culture it is
            // always overwritten, with Definitive_Of for Son, Daughter and Child and Definitive_To
            // for every other relation, so a caller's c has no effect there.
            string cultureName = Resources.Culture.Name;
            if (cultureName == Workers.CustomerCustomer.DeleteGenericInitializer(38366))
            {
                if (counter == Exceptions.RelativeType.Son
                    || counter == Exceptions.RelativeType.Daughter
                    || counter == Exceptions.RelativeType.Child)
                {
                    c = Resources.Definitive_Of;
                }
                else
                {
                    c = Resources.Definitive_To;
                }
            }
            else if (cultureName != Workers.CustomerCustomer.DeleteGenericInitializer(38132))
            {
                // In cultures other than 38366 and 38132, Engaged and Unmarried force
                // Definitive_To. In the 38132 culture, and for every other relation, the caller's
                // c is kept.
                if (counter == Exceptions.RelativeType.Engaged || counter == Exceptions.RelativeType.Unmarried)
                    c = Resources.Definitive_To;
            }

            var sb = new StringBuilder();
            // OrderBy is a stable sort, so equal surnames keep their input order. ToList builds a
            // new list, leaving the caller's list in its original order. Every PrimaryName is read
            // here, even for a one-person list.
            instance = instance.OrderBy(item => item.PrimaryName.NamesSurname).ToList();

            if (instance.Count > 0)
            {
                // A blank c, whether passed in or left blank by the culture rules, becomes the
                // "of" word inflected by the gender of the first person after sorting.
                if (string.IsNullOrWhiteSpace(c))
                    c = OfX(instance[0].Biology.Gender, Resources.Definitive_Of);

                sb.Append(instance[0].PrimaryName.NamesSurname);
                // Exactly two relatives are joined by the separator plus the "and" word alone. The
                // loop below would produce the same result for two. For three or more, every
                // middle name gets the separator built by AndX and only the last one gets
                // "and".
                if (instance.Count == 2)
                {
                    sb.Append(Workers.CustomerCustomer.DeleteGenericInitializer(38380));
                    // The "and" word takes the gender of the relative it precedes, not that of the
                    // first relative.
                    sb.Append(AndX(instance[1].Biology.Gender, Resources.Definitive_And));
                    sb.Append(instance[1].PrimaryName.NamesSurname);
                }
                else
                {
                    // With four relatives, i runs from 1 to 3. Names 1 and 2 each get the
                    // AndX-wrapped 38388 text before them, and name 3 gets the 38380 text plus the
                    // gendered "and" word. A one-person list skips the loop and holds just that
                    // surname.
                    for (int i = 1; i < instance.Count; i++)
                    {
                        if (i == instance.Count - 1)
                        {
                            sb.Append(Workers.CustomerCustomer.DeleteGenericInitializer(38380));
                            sb.Append(AndX(instance[i].Biology.Gender, Resources.Definitive_And));
                            sb.Append(instance[i].PrimaryName.NamesSurname);
                        }
                        else
                        {
                            // Middle items pass the plain separator text through AndX, so
                            // in the three gender-aware cultures it takes the gender form of that
                            // relative. Elsewhere the separator text is returned with nothing
                            // appended.
                            sb.Append(AndX(instance[i].Biology.Gender, Workers.CustomerCustomer.DeleteGenericInitializer(38388)));
                            sb.Append(instance[i].PrimaryName.NamesSurname);
                        }
                    }
                }
            }

            // Word order depends on the two-letter language. The 38394 language puts the names
            // before the relation word and leaves c out; every other language gives the relation
            // word, then c, then the names. Both are formatted with Resources.Culture.
            if (sb.Length > 0)
            {
                if (Resources.Culture.TwoLetterISOLanguageName == Workers.CustomerCustomer.DeleteGenericInitializer(38394))
                {
                    return string.Format(Resources.Culture, (string)Workers.CustomerCustomer.DeleteGenericInitializer(38402), sb, str);
                }
                else
                {
                    return string.Format(Resources.Culture, (string)Workers.CustomerCustomer.DeleteGenericInitializer(38424), str, c, sb);
                }
            }

            // Reached only when nothing was appended, so the result is the empty string.
            return sb.ToString();
        }

        /// <summary>
        /// task and map must be Persons with a PrimaryName. The Relationships_Concat format gets
        /// task's surname as {0}, dir as {1} and map's surname as {2}, while {3} and {4} depend on
        /// the culture.
        /// </summary>
        internal static string Relationship(object task, object map, object dir, object task2)
        {
            string cultureName = (string)DefiniteArticleText.LogoutSupportedContext(DefiniteArticleText.ComputeSupportedContext());
            if (DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38132))
                || DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38146))
                || DefiniteArticleText.FillSupportedContext(cultureName, DefiniteArticleText.RunSupportedContext(38160)))
            {
                // In the three gated cultures, {3} is Definitive_IsThe inflected by task's gender
                // through IsThe, and {4} is the "of" word inflected by map's gender. Both persons
                // therefore need a Biology here, and task2 is not used.
                string str3 = (string)DefiniteArticleText.AddSupportedWriter(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(task)), DefiniteArticleText.PublishSupportedWriter());
                string str4 = (string)DefiniteArticleText.LoginSupportedContext(DefiniteArticleText.RevertSupportedContext(DefiniteArticleText.RegisterSupportedContext(map)), DefiniteArticleText.VerifySupportedContext());

                return (string)DefiniteArticleText.CancelSupportedWriter(DefiniteArticleText.ComputeSupportedContext(), DefiniteArticleText.InsertSupportedWriter(), new object[]
                {
                    DefiniteArticleText.OrderSupportedWriter(DefiniteArticleText.CalcSupportedWriter(task)), dir,
                    DefiniteArticleText.OrderSupportedWriter(DefiniteArticleText.CalcSupportedWriter(map)),
                    str3, str4
                });
            }

            // Elsewhere {3} is the raw Definitive_IsThe text and {4} is task2 as passed, and no
            // gender is read.
            return (string)DefiniteArticleText.CancelSupportedWriter(DefiniteArticleText.ComputeSupportedContext(), DefiniteArticleText.InsertSupportedWriter(), new object[]
            {
                DefiniteArticleText.OrderSupportedWriter(DefiniteArticleText.CalcSupportedWriter(task)), dir,
                DefiniteArticleText.OrderSupportedWriter(DefiniteArticleText.CalcSupportedWriter(map)),
                DefiniteArticleText.PublishSupportedWriter(), task2
            });
        }

        /// <summary>
        /// Calls ContextPublisherStub.VerifyFailureUtils through CloneSupportedWriter first, then
        /// passes the new instance to EnableSupportedWriter. The other members are static and need
        /// no instance.
        /// </summary>
        public DefiniteArticleText()
        {
            CloneSupportedWriter();
            EnableSupportedWriter(this);
        }

        internal static void EnableSupportedWriter(object instance)
        {
        }

        /// <summary>
        /// Casts a to string, so a non-string argument throws InvalidCastException. Null, empty and
        /// whitespace all count as blank.
        /// </summary>
        internal static bool SetupSupportedContext(object a) {
            return string.IsNullOrWhiteSpace((string)a);
        }

        /// <summary>
        /// Resources.Culture is the culture input read by every language test in this class, so
        /// changing it between calls changes the results.
        /// </summary>
        internal static object ComputeSupportedContext() {
            return Resources.Culture;
        }

        /// <summary>
        /// The two-letter code is used by Possessive, IsGerman, the name and fact builders and
        /// LocalizedText. LogoutSupportedContext gives the full name used by AndX, OfX(Gender,
        /// object), IsThe, Self and Relationship.
        /// </summary>
        internal static object PushSupportedContext(object a) {
            return ((CultureInfo)a).TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Every numeric id used by the methods above resolves through DeleteGenericInitializer.
        /// RelationshipList calls it directly instead of through here.
        /// </summary>
        internal static object RunSupportedContext(int info_Y) {
            return Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        /// <summary>
        /// The == operator on strings is ordinal and case-sensitive, so a culture name or code must
        /// match the fetched text exactly.
        /// </summary>
        internal static bool FillSupportedContext(object a, object b) {
            return ((string)a) == ((string)b);
        }

        /// <summary>
        /// Used only by Possessive, which passes CurrentCultureIgnoreCase.
        /// </summary>
        internal static bool PrintSupportedContext(object a, object b, StringComparison c) {
            return ((string)a).EndsWith((string)b, c);
        }

        /// <summary>
        /// Plain concatenation, so a null operand adds nothing.
        /// </summary>
        internal static object SelectSupportedContext(object a, object b) {
            return ((string)a) + ((string)b);
        }

        internal static bool GetSupportedContext() {
            return true;
        }

        internal static bool SearchSupportedContext() {
            return false;
        }

        internal static object LogoutSupportedContext(object a) {
            return ((CultureInfo)a).Name;
        }

        internal static object SetSupportedContext() {
            return Resources.Definitive_OfF;
        }

        /// <summary>
        /// a is the format, b fills {0} and c fills {1}. Formatting uses the thread's current
        /// culture, not Resources.Culture.
        /// </summary>
        internal static object StartSupportedContext(object a, object b, object c) {
            return String.Format((string)a, b, c);
        }

        internal static object ResolveSupportedContext() {
            return Resources.Definitive_OfM;
        }

        internal static object NewSupportedContext() {
            return Resources.Definitive_OfX;
        }

        /// <summary>
        /// Fills only {0}, so a format with a higher placeholder throws FormatException.
        /// </summary>
        internal static object ReadSupportedContext(object a, object b) {
            return String.Format((string)a, b);
        }

        internal static object MapSupportedContext() {
            return Resources.Definitive_IsTheF;
        }

        internal static object ManageSupportedContext() {
            return Resources.Definitive_IsTheM;
        }

        internal static object RemoveSupportedContext() {
            return Resources.Definitive_IsTheX;
        }

        internal static object VerifySupportedContext() {
            return Resources.Definitive_Of;
        }

        /// <summary>
        /// Bridges to the gender overload of OfX, so each fact and relationship method shares its
        /// three-culture gate.
        /// </summary>
        internal static object LoginSupportedContext(Gender last, object a) {
            return OfX(last, a);
        }

        internal static object WriteSupportedContext(object a, object b, object c) {
            return ((string)a) + ((string)b) + ((string)c);
        }

        internal static object CheckSupportedContext() {
            return Resources.Unknown;
        }

        /// <summary>
        /// Requires a Fact. The LocalizedTag is lowered afterwards by LocalizedText through
        /// InstantiateSupportedContext.
        /// </summary>
        internal static object RateSupportedContext(object a) {
            return ((Fact)a).LocalizedTag;
        }

        internal static object InstantiateSupportedContext(object a) {
            return LocalizedText(a);
        }

        /// <summary>
        /// Reads the fact's PlaceDetails, which CalculateSupportedContext then casts to Place to
        /// read its Description.
        /// </summary>
        internal static object ForgotSupportedContext(object a) {
            return ((Fact)a).PlaceDetails;
        }

        internal static object CalculateSupportedContext(object a) {
            return ((Place)a).Description;
        }

        internal static object InvokeSupportedContext(object a) {
            return InPlace(a);
        }

        /// <summary>
        /// Three-argument format used in the 38094 branch of FactWithPlace and FactWithDate.
        /// </summary>
        internal static object CountSupportedContext(object a, object b, object c, object d) {
            return String.Format((string)a, b, c, d);
        }

        /// <summary>
        /// Goes from Person to Biology to Gender with no null check, unlike OfName, which falls
        /// back to Gender.Unknown.
        /// </summary>
        internal static object RegisterSupportedContext(object a) {
            return ((Person)a).Biology;
        }

        internal static Gender RevertSupportedContext(object a) {
            return ((Biology)a).Gender;
        }

        /// <summary>
        /// b is passed as the params array, so its elements fill {0}, {1} and so on in order.
        /// </summary>
        internal static object AssetSupportedWriter(object a, object b) {
            return String.Format((string)a, (object[])b);
        }

        internal static object PrepareSupportedWriter() {
            return Resources.Definitive_And;
        }

        /// <summary>
        /// Bridges to AndX for the second branch of FactWithTwoPeople.
        /// </summary>
        internal static object ChangeSupportedWriter(Gender init, object a) {
            return AndX(init, a);
        }

        internal static object DefineSupportedWriter(object a) {
            return ((Fact)a).FactDate;
        }

        /// <summary>
        /// Bridges to OnDate, which turns a blank summary into the empty string.
        /// </summary>
        internal static object DeleteSupportedWriter(object a) {
            return OnDate(a);
        }

        /// <summary>
        /// Lower-cases with the given CultureInfo, which LocalizedText supplies as
        /// Resources.Culture.
        /// </summary>
        internal static object PatchSupportedWriter(object a, object b) {
            return ((string)a).ToLower((CultureInfo)b);
        }

        /// <summary>
        /// OnDate chains this with ConcatSupportedWriter, reading DisplayDate first and then
        /// TextSummary.
        /// </summary>
        internal static object StopSupportedWriter(object a) {
            return ((CustomDate)a).DisplayDate;
        }

        internal static object ConcatSupportedWriter(object a) {
            return ((CustomDate)a).TextSummary;
        }

        internal static object PostSupportedWriter() {
            return Resources.Definitive_On;
        }

        internal static object CompareSupportedWriter() {
            return Resources.Definitive_In;
        }

        internal static object CallSupportedWriter() {
            return Resources.Relationships_SelfF;
        }

        internal static object CreateSupportedWriter() {
            return Resources.Relationships_SelfM;
        }

        internal static object InterruptSupportedWriter() {
            return Resources.Relationships_SelfX;
        }

        /// <summary>
        /// Relationship returns this text raw outside the gated cultures and uses it as IsThe's
        /// format string inside them.
        /// </summary>
        internal static object PublishSupportedWriter() {
            return Resources.Definitive_IsThe;
        }

        internal static object AddSupportedWriter(Gender setup, object a) {
            return IsThe(setup, a);
        }

        internal static object InsertSupportedWriter() {
            return Resources.Relationships_Concat;
        }

        internal static object CalcSupportedWriter(object a) {
            return ((Person)a).PrimaryName;
        }

        /// <summary>
        /// Person to PrimaryName to NamesSurname, the surname Relationship puts in {0} and {2}.
        /// </summary>
        internal static object OrderSupportedWriter(object a) {
            return ((Name)a).NamesSurname;
        }

        internal static object CancelSupportedWriter(object a, object b, object c) {
            // Formats with a as the IFormatProvider, so culture-sensitive arguments in
            // Relationship follow Resources.Culture rather than the thread culture.
            return String.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        internal static void CloneSupportedWriter() {
            // Runs ContextPublisherStub.VerifyFailureUtils. The constructor calls this before
            // anything else.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
