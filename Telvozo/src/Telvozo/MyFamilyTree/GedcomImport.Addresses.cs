/*
 * Reads the address lines of a GEDCOM import into an Address object, moving the shared current
 * line aesc forward with GetNextLine. ProcessAddress reads the address line itself, its structured
 * sub-tags and any contact tags, and can then split a multi-part first line across three address
 * lines. ProcessAddressContinuation gathers only contact tags into an address that has already
 * been started. Both methods log a warning when the address already has a TextSummary, and both
 * record the starting level before moving on. Both return with the first line that does not belong
 * to the address still current, so the caller must examine aesc rather than read on.
 */
using System;
using System.Linq;
using System.Windows;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        #region Address helper functions

        /// <summary>
        /// Adds phone, fax, web and email values from the lines after the current one to an
        /// existing address; other deeper tags set no field and are passed to WriteLog instead.
        /// </summary>
        private static void ProcessAddressContinuation(Address address)
        {
            Int32? level;

            if (!string.IsNullOrEmpty(address.TextSummary))
                WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses, null);

            // The address line's level is kept here because aesc moves on with every GetNextLine,
            // and the loop compares each later line against this starting level.
            level = aesc.Level;

            // Contact tags are accepted even at the address's own level, because they may stand as
            // siblings of the address. The first line that is neither such a tag nor deeper ends
            // the loop and is left for the caller to handle. The loop also stops as soon as
            // intelligent parsing is on.
            while (GetNextLine() && !aesl &&
                   (aesc.Tag == "PHON" || aesc.Tag == "_PHON" ||
                    aesc.Tag == "FAX" || aesc.Tag == "_FAX" ||
                    aesc.Tag == "URL" || aesc.Tag == "_URL" ||
                    aesc.Tag == "WWW" || aesc.Tag == "_WWW" ||
                    aesc.Tag == "EMAIL" || aesc.Tag == "_EMAIL" ||
                    aesc.Tag == "EMAI" ||
                    !LevelAtMost(level)))
            {
                switch (aesc.Tag)
                {
                    case "PHON":
                    case "_PHON":
                        // Blank values are dropped; the first non-blank one is stored and later
                        // ones are joined with a space, so PHON 111 followed by PHON 222 gives
                        // "111 222". The same merge is used for fax, web and email.
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Phone))
                                address.Phone = aesc.Data;
                            else
                                address.Phone = (string)Concat(address.Phone, " ", aesc.Data);
                        }

                        break;
                    case "FAX":
                    case "_FAX":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Fax))
                                address.Fax = aesc.Data;
                            else
                                address.Fax = (string)Concat(address.Fax, " ", aesc.Data);
                        }

                        break;
                    case "URL":
                    case "_URL":
                    case "WWW":
                    case "_WWW":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.WWW))
                                address.WWW = aesc.Data;
                            else
                                address.WWW = (string)Concat(address.WWW, " ", aesc.Data);
                        }

                        break;
                    case "EMAIL":
                    case "_EMAIL":
                    case "EMAI":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Email))
                                address.Email = aesc.Data;
                            else
                                address.Email = (string)Concat(address.Email, " ", aesc.Data);
                        }

                        break;
                    default:
                        // An unrecognised deeper tag changes no field of the address; it is only
                        // handed to WriteLog.
                        WriteLog("", null);

                        break;
                }

                // Progress advances once for each line this loop consumes; the line that ends the
                // loop is not counted here.
                UpdateProgress();
            }
        }

        /// <summary>
        /// Builds an address from the current line and the lines that follow it, filling the
        /// structured fields from sub-tags and the contact fields from contact tags.
        /// </summary>
        private static void ProcessAddress(Address address)
        {
            string[] splitMessages;

            Int32? level;

            if (!string.IsNullOrEmpty(address.TextSummary))
                WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses, null);

            level = aesc.Level;

            // The data of the address line itself becomes Line1 before any sub-tag is read, so a
            // later ADR1 replaces it.
            address.Line1 = ReadText();

            while (GetNextLine() && !aesl)
            {
                // Progress is counted here, before the stopping test, so the line that ends the
                // address is counted as well.
                UpdateProgress();

                // This uses the same stopping rule as the continuation loop. Only contact tags or
                // lines deeper than the address belong to it, and the first other line ends the
                // address and is left for the caller.
                if (aesc.Tag != "PHON" && aesc.Tag != "_PHON" &&
                    aesc.Tag != "FAX" && aesc.Tag != "_FAX" &&
                    aesc.Tag != "URL" && aesc.Tag != "_URL" &&
                    aesc.Tag != "WWW" && aesc.Tag != "_WWW" &&
                    aesc.Tag != "EMAIL" && aesc.Tag != "_EMAIL" &&
                    aesc.Tag != "EMAI" &&
                    LevelAtMost(level))
                    break;

                switch (aesc.Tag)
                {
                    case "CONT":
                        // A continuation is added to Line1 after a line break, which the split
                        // below turns back into the next address line.
                        address.Line1 = (string)Concat(address.Line1, Environment.NewLine, aesc.Data);

                        break;
                    // ADR1 overwrites Line1 wholesale, discarding the address line's text and any
                    // CONT lines joined to it so far; a CONT after ADR1 is joined to the ADR1 text
                    // instead.
                    case "ADR1":
                        address.Line1 = ReadText();

                        break;
                    case "ADR2":
                        address.Line2 = ReadText();

                        break;
                    case "ADR3":
                    case "_ADR3":
                        address.Line3 = ReadText();

                        break;
                    // Each structured sub-tag overwrites its field, so when a tag repeats, only
                    // its last value is kept.
                    case "CITY":
                        address.City = ReadText();

                        break;
                    case "STAE":
                        address.State = ReadText();

                        break;
                    case "POST":
                        address.PostalCode = ReadText();

                        break;
                    case "CTRY":
                        address.Country = ReadText();

                        break;
                    case "NAME":
                    case "_NAME":
                        address.ContactName = ReadText();

                        break;
                    case "PHON":
                    case "_PHON":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Phone))
                                address.Phone = aesc.Data;
                            else
                                address.Phone = (string)Concat(address.Phone, " ", aesc.Data);
                        }

                        break;
                    case "FAX":
                    case "_FAX":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Fax))
                                address.Fax = aesc.Data;
                            else
                                address.Fax = (string)Concat(address.Fax, " ", aesc.Data);
                        }

                        break;
                    case "URL":
                    case "_URL":
                    case "WWW":
                    case "_WWW":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.WWW))
                                address.WWW = aesc.Data;
                            else
                                address.WWW = (string)Concat(address.WWW, " ", aesc.Data);
                        }

                        break;
                    case "EMAIL":
                    case "_EMAIL":
                    case "EMAI":
                        if (!IsNullOrWhiteSpace(aesc.Data))
                        {
                            if (IsNullOrWhiteSpace(address.Email))
                                address.Email = aesc.Data;
                            else
                                address.Email = (string)Concat(address.Email, " ", aesc.Data);
                        }

                        break;
                    default:
                        WriteLog("", null);

                        break;
                }
            }

            // Line1 is split only when it holds a space or a line break and neither Line2 nor
            // Line3 is already filled; otherwise it is kept whole. The parts come from splitting
            // with Delimiter, with empty parts dropped.
            if (address.Line1.Contains(" ") || address.Line1.Contains(Environment.NewLine))
            {
                splitMessages = address.Line1.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);

                if (string.IsNullOrEmpty(address.Line2) && string.IsNullOrEmpty(address.Line3))
                {
                    // The first three parts fill Line1 to Line3, and any missing parts leave those
                    // lines empty. Five parts a, b, c, d, e give Line1 "a", Line2 "b" and Line3 "c
                    // d e", because the loop below joins every part after the third onto Line3
                    // with spaces.
                    address.Line1 = splitMessages.Length > 0 ? splitMessages?[0] : string.Empty;
                    address.Line2 = splitMessages.Length > 1 ? splitMessages?[1] : string.Empty;
                    address.Line3 = splitMessages.Length > 2 ? splitMessages?[2] : string.Empty;

                    for (int i = 3; i < splitMessages.Length; i++)
                        address.Line3 = (string)Concat(address.Line3, " ", splitMessages[i]);
                }
            }
        }

        #endregion
    }
}
