using System;
using System.Text;

namespace Telvozo.MyFamilyTree {

    public partial class Metaphone3 {

        public void Encode() {
            // alInversion is cleared here and after each E, so it never carries over from an earlier name
            // or an earlier E.
            this.alInversion = false;
            this.ulk = 0;
            // With no characters the method returns before the builders are cleared.
            if (this.uld < 1) {
                return;
            }
            // ull is the index of the last character, and the word-end checks compare positions
            // against it.
            this.ull = this.uld - 1;
            SetBuilderLength(this.primary, 0);
            SetBuilderLength(this.secondary, 0);
            // The loop runs only while both keys are at or under metaphLength, so a multi-character append
            // can push one key past the limit before the loop stops. The trimming below cuts it
            // back: with metaphLength at 4, a key of length 4 can grow to 6 in the last pass and is cut to
            // 4.
            while ((GetBuilderLength(this.primary) <= this.metaphLength)
                        && (GetBuilderLength(this.secondary) <= this.metaphLength)
                        && (this.ulk < this.uld)) {
                char current = this.uly(this.ulk);
                switch (current) {
                    // These letters append a fixed string and consume exactly one character. The
                    // lettered cases below leave advancing to their handlers.
                    case '\u00C7':
                    case '\u00DF':
                    case '\u017D':
                        this.ulo((string)LookupString(55502));
                        this.ulk++;
                        break;
                    case '\u00D0':
                    case '\u00DE':
                        this.ulo((string)LookupString(19392));
                        this.ulk++;
                        break;
                    case '\u00D1':
                        this.ulo((string)LookupString(38602));
                        this.ulk++;
                        break;
                    case '\u0160':
                        this.ulo((string)LookupString(54240));
                        this.ulk++;
                        break;
                    case 'B':
                        this.bxyv();
                        break;
                    case 'C':
                        this.bxyx();
                        break;
                    case 'D':
                        this.bxzw();
                        break;
                    case 'F':
                        this.byad();
                        break;
                    case 'G':
                        this.byae();
                        break;
                    case 'H':
                        this.bybi();
                        break;
                    case 'J':
                        this.bybo();
                        break;
                    case 'K':
                        this.bybw();
                        break;
                    case 'L':
                        this.byby();
                        break;
                    case 'M':
                        this.byco();
                        break;
                    case 'N':
                        this.bycz();
                        break;
                    case 'P':
                        this.bydb();
                        break;
                    case 'Q':
                        this.bydm();
                        break;
                    case 'R':
                        this.bydn();
                        break;
                    case 'S':
                        this.bydr();
                        break;
                    case 'T':
                        this.usg();
                        break;
                    case 'V':
                        this.byfe();
                        break;
                    case 'W':
                        this.byff();
                        break;
                    case 'X':
                        this.byfo();
                        break;
                    case 'Z':
                        this.byfv();
                        break;
                    // A character that is neither a handled letter nor accepted by CheckCharacter
                    // is skipped without adding anything.
                    default:
                        if (CheckCharacter(current)) {
                            this.ProcessVowel();
                        } else {
                            this.ulk++;
                        }
                        break;
                }
            }
            if (((StringBuilder)this.primary).Length > this.metaphLength) {
                SetBuilderLength(this.primary, this.metaphLength);
            }
            if (((StringBuilder)this.secondary).Length > this.metaphLength) {
                ((StringBuilder)this.secondary).Length = this.metaphLength;
            }
            // When both keys are identical after trimming, the alternate is emptied, so it holds a
            // value only when it differs from the main key.
            if (EqualsWithComparison(this.primary.ToString(), this.secondary.ToString(), StringComparison.Ordinal)) {
                SetBuilderLength(this.secondary, 0);
            }
        }

        /// <summary>
        /// A vowel at index 0 is always written. Later vowels are written only when encodeVowels is set and
        /// no skip rule applies. Every path except the two early returns ends in the advance step
        /// below.
        /// </summary>
        private void ProcessVowel() {
            if (this.ulk == 0) {
                this.ulo((string)LookupString(75074));
            } else if (this.encodeVowels) {
                if (this.uly(this.ulk) == 'E') {
                    this.ProcessE();
                } else {
                    if (this.bxyu()) {
                        return;
                    }
                    if (this.IsVowelSkipped()) {
                        this.ulk++;
                        return;
                    }
                    this.ulo((string)LookupString(75074));
                }
            }
            // The position moves by bxyf instead of by one when ulv holds two characters back, or
            // when the four-character window starting one back matches none of the listed strings.
            if (this.ulv(this.ulk - 2)
                        || !this.uma(this.ulk - 1, 4, new string[] { (string)LookupString(215072), Localization3.StringTable.GetString(215084), (string)LookupString(215096), string.Empty })) {
                this.ulk = this.bxyf(this.ulk);
            } else {
                this.ulk++;
            }
        }

        /// <summary>
        /// A prefix match with uld equal to the window length means the whole name is that word,
        /// so these names are handled before the general word-end rule. The first three cases pass
        /// the replacement as the second argument of ulp, the fourth as the first.
        /// </summary>
        private void ProcessE() {
            if (this.uma(0, 4, new string[] { (string)LookupString(215108), Localization3.StringTable.GetString(215120), (string)LookupString(215132), string.Empty })
                        && (this.uld == 4)) {
                this.ulp(string.Empty, (string)LookupString(75074));
                return;
            }
            if (this.uma(0, 5, new string[] { (string)LookupString(215144), string.Empty })
                        && (this.uld == 5)) {
                this.ulp(string.Empty, (string)LookupString(75074));
                return;
            }
            // With the E at index 5, the six-character prefix ends on this E, so any name starting
            // with that word matches whatever follows.
            if ((this.ulk == 5)
                        && this.uma(0, 6, new string[] { Localization3.StringTable.GetString(215158), string.Empty })) {
                this.ulp(string.Empty, (string)LookupString(75074));
                return;
            }
            if (this.uma(0, 4, new string[] { Localization3.StringTable.GetString(215174), string.Empty })
                        && (this.uld == 4)) {
                this.ulp(Localization3.StringTable.GetString(75074), string.Empty);
                return;
            }
            // With the E at index 5, the seven-character prefix covers the E and the two
            // characters after it, which the += 2 below consumes.
            if ((this.ulk == 5)
                        && this.uma(0, 7, new string[] { (string)LookupString(215186), Localization3.StringTable.GetString(215204), string.Empty })) {
                // Returning here still reaches the advance step in ProcessVowel, so the position
                // moves past the two extra characters and then advances again there.
                this.ulq((string)LookupString(40406), (string)LookupString(84922), (string)LookupString(75766), (string)LookupString(194518));
                this.ulk += 2;
                return;
            }
            // At a word end, or when alInversion or bxyq() holds, the E is written only if bxyt() allows
            // it. Anywhere else it is always written.
            if (this.IsAtWordEnd() || this.alInversion || this.bxyq()) {
                if (this.bxyt()) {
                    this.ulo(Localization3.StringTable.GetString(75074));
                }
            } else {
                this.ulo(Localization3.StringTable.GetString(75074));
            }
            this.alInversion = false;
        }

        /// <summary>
        /// For O, a match on the six-character window from two back blocks the shorter four- and
        /// five-character matches from the same start.
        /// </summary>
        private bool IsVowelSkipped() {
            if (this.uly(this.ulk) == 'O') {
                if (!this.uma(this.ulk - 2, 6, new string[] { (string)LookupString(215222), string.Empty })) {
                    if (this.uma(this.ulk - 2, 4, new string[] { (string)LookupString(215238), string.Empty })) {
                        return true;
                    }
                    if (this.uma(this.ulk - 2, 5, new string[] { (string)LookupString(215250), string.Empty })) {
                        return true;
                    }
                }
            }
            // With ulk at 3 the nine-character window starts at 0, so this is a prefix test on
            // the name.
            return (this.ulk == 3)
                        && this.uma(this.ulk - 3, 9, new string[] { (string)LookupString(215264), string.Empty });
        }

        /// <summary>
        /// Exception words are checked first, so a listed name is never treated as ending here,
        /// even on its last character.
        /// </summary>
        private bool IsAtWordEnd() {
            if (this.IsExceptionWord()) {
                return false;
            }
            if (this.ulk == this.ull) {
                return true;
            }
            // Covers an E that is second to last and followed by one of the listed final letters,
            // unless the name starts with a listed prefix. The ulk > 1 test keeps the first two
            // characters out.
            if (this.uma(this.ull, 1, new string[] { (string)LookupString(55502), (string)LookupString(40406), string.Empty })
                        && (this.ulk > 1)
                        && ((this.ulk + 1) == this.ull)
                        && !this.uma(this.ulk - 1, 3, new string[] { (string)LookupString(215286), Localization3.StringTable.GetString(215296), (string)LookupString(215306), string.Empty })
                        && !this.uma(0, 9, new string[] { (string)LookupString(215316), (string)LookupString(215338), string.Empty })
                        && !this.uma(0, 8, new string[] { Localization3.StringTable.GetString(215360), (string)LookupString(215380), Localization3.StringTable.GetString(215400), string.Empty })
                        && !this.uma(0, 7, new string[] { (string)LookupString(215420), string.Empty })
                        && !this.uma(0, 6, new string[] { (string)LookupString(215438), (string)LookupString(215454), (string)LookupString(215470), (string)LookupString(215486), (string)LookupString(215502), (string)LookupString(215518), (string)LookupString(215534), string.Empty })
                        && !this.uma(0, 5, new string[] { Localization3.StringTable.GetString(215550), (string)LookupString(215564), Localization3.StringTable.GetString(215578), Localization3.StringTable.GetString(215592), string.Empty })
                        && !this.uma(0, 4, new string[] { (string)LookupString(215606), (string)LookupString(215618), string.Empty })) {
                return true;
            }
            // The four-character window runs from just after the E to the last character. In a
            // ten-letter name the E must be at index 5, and the window covers 6 to 9.
            if (this.uma(this.ulk + 1, 4, new string[] { Localization3.StringTable.GetString(215630), (string)LookupString(215642), string.Empty })
                        && ((this.ulk + 4) == this.ull)) {
                return true;
            }
            if (this.uma(this.ulk + 1, 2, new string[] { (string)LookupString(215654), string.Empty })
                        && ((this.ulk + 2) == this.ull)) {
                return !this.uma(0, 6, new string[] { (string)LookupString(215662), string.Empty });
            }
            return false;
        }

        /// <summary>
        /// Applies only on the last character. Any two-letter name counts, and three-letter names
        /// count unless ulv(0) holds. The prefix lists are paired with uld equal to the window
        /// length, so they match whole names only.
        /// </summary>
        private bool IsExceptionWord() {
            if (this.ulk != this.ull) {
                return false;
            }
            // Seven characters ending at the current position, which here are the last seven of
            // the name.
            if (this.uma(this.ulk - 6, 7, new string[] { (string)LookupString(215678), string.Empty })) {
                return true;
            }
            if (this.uld == 2) {
                return true;
            }
            if ((this.uld == 3) && !this.ulv(0)) {
                return true;
            }
            // The last three characters, ending at ull.
            if (this.uma(this.ull - 2, 3, new string[] { Localization3.StringTable.GetString(215696), (string)LookupString(215706), (string)LookupString(215716), (string)LookupString(215726), Localization3.StringTable.GetString(215736), (string)LookupString(215746), Localization3.StringTable.GetString(215756), (string)LookupString(215766), Localization3.StringTable.GetString(215776), (string)LookupString(215786), (string)LookupString(215796), string.Empty })
                        && !this.uma(0, 5, new string[] { (string)LookupString(215806), (string)LookupString(215820), string.Empty })
                        && !this.uma(0, 6, new string[] { (string)LookupString(215834), string.Empty })) {
                return true;
            }
            // The last five characters.
            if (this.uma(this.ull - 4, 5, new string[] { (string)LookupString(215850), string.Empty })) {
                return true;
            }
            if (this.uma(0, 4, new string[] { (string)LookupString(215864), Localization3.StringTable.GetString(215876), Localization3.StringTable.GetString(215888), (string)LookupString(215900), (string)LookupString(215912), Localization3.StringTable.GetString(215924), (string)LookupString(215936), string.Empty })
                        && (this.uld == 4)) {
                return true;
            }
            if (this.uma(0, 5, new string[] { (string)LookupString(215948), (string)LookupString(215962), (string)LookupString(215976), (string)LookupString(215990), Localization3.StringTable.GetString(216004), Localization3.StringTable.GetString(216018), (string)LookupString(216032), Localization3.StringTable.GetString(216046), Localization3.StringTable.GetString(216060), (string)LookupString(216074), (string)LookupString(216088), (string)LookupString(216102), Localization3.StringTable.GetString(216116), (string)LookupString(216130), Localization3.StringTable.GetString(216144), Localization3.StringTable.GetString(216158), Localization3.StringTable.GetString(216172), Localization3.StringTable.GetString(216186), (string)LookupString(216200), (string)LookupString(216214), (string)LookupString(216228), (string)LookupString(216242), string.Empty })
                        && (this.uld == 5)) {
                return true;
            }
            if (this.uma(0, 6, new string[] { (string)LookupString(216256), (string)LookupString(216272), (string)LookupString(216288), (string)LookupString(216304), Localization3.StringTable.GetString(216320), (string)LookupString(216336), Localization3.StringTable.GetString(216352), Localization3.StringTable.GetString(216368), (string)LookupString(216384), (string)LookupString(216400), (string)LookupString(216416), (string)LookupString(216432), (string)LookupString(216448), Localization3.StringTable.GetString(216464), (string)LookupString(216480), (string)LookupString(216496), Localization3.StringTable.GetString(216512), (string)LookupString(216528), (string)LookupString(216544), (string)LookupString(216560), Localization3.StringTable.GetString(216576), (string)LookupString(216592), string.Empty })
                        && (this.uld == 6)) {
                return true;
            }
            if (this.uma(0, 7, new string[] { (string)LookupString(216608), (string)LookupString(216626), (string)LookupString(216644), (string)LookupString(216662), Localization3.StringTable.GetString(216680), (string)LookupString(216698), (string)LookupString(216716), (string)LookupString(216734), (string)LookupString(216752), Localization3.StringTable.GetString(216770), Localization3.StringTable.GetString(216788), (string)LookupString(216806), (string)LookupString(216824), (string)LookupString(216842), (string)LookupString(216860), string.Empty })
                        && (this.uld == 7)) {
                return true;
            }
            if (this.uma(0, 8, new string[] { (string)LookupString(216878), (string)LookupString(216898), (string)LookupString(216918), (string)LookupString(216938), (string)LookupString(216958), Localization3.StringTable.GetString(216978), Localization3.StringTable.GetString(216998), (string)LookupString(217018), string.Empty })
                        && (this.uld == 8)) {
                return true;
            }
            if (this.uma(0, 9, new string[] { (string)LookupString(217038), (string)LookupString(217060), (string)LookupString(217082), string.Empty })
                        && (this.uld == 9)) {
                return true;
            }
            return this.uma(0, 10, new string[] { (string)LookupString(217104), string.Empty })
                        && (this.uld == 10);
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string LookupString(int id)
        {
            return Localization3.StringTable.GetString(id);
        }
    }

}
