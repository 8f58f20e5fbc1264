using System.Runtime.CompilerServices;
using System.Text;

namespace MyFamilyTree.Identifiers
{
    /// <summary>
    /// The encoder's state and the primitives its letter rules share: the word, the position and
    /// the two codes being built (primary and alternative).
    /// </summary>
    internal partial class Metaphone3Encoder
    {
        // The upper-cased word, its length and the index of its last character.
        string descriptorProcess;
        int messageProcess;
        int _TaskProcess;

        // The position of the character being encoded.
        int exceptionProcess;

        // The primary and the alternative code, and the length both are cut back to.
        StringBuilder _RoleProcess;
        StringBuilder m_TestsProcess;
        int consumerProcess;

        // Options: vowels after the first letter are encoded; exact rather than approximate codes.
        bool classProcess;
        bool exactProcess;

        // Set by a rule for the current vowel; cleared by each general pass of PostRecord.
        bool _RepositoryProcess;

        public Metaphone3Encoder()
        {
            _RoleProcess = new StringBuilder();
            m_TestsProcess = new StringBuilder();
            consumerProcess = 8;
        }

        /// <summary>
        /// Takes the word to encode, upper-cased.
        /// </summary>
        public void SetWord(string word)
        {
            descriptorProcess = (string)FlushDistributedRepository(word);
            messageProcess = SortDistributedRepository(descriptorProcess);
        }

        /// <summary>
        /// The primary code of the last Encode.
        /// </summary>
        public string GetMetaphone()
        {
            return _RoleProcess.ToString();
        }

        /// <summary>
        /// The alternative code of the last Encode.
        /// </summary>
        public string GetAlternateMetaphone()
        {
            return m_TestsProcess.ToString();
        }

        /// <summary>
        /// Sets the length both codes are cut back to, at least 1. A length over 32 sets 32 and
        /// returns false.
        /// </summary>
        public bool SetKeyLength(int length)
        {
            if (length < 1)
                length = 1;
            if (length > 32)
            {
                consumerProcess = 32;
                return false;
            }
            consumerProcess = length;
            return true;
        }

        /// <summary>
        /// Exact codes rather than approximate ones, for the rules that have both.
        /// </summary>
        public void SetEncodeExact(bool exact)
        {
            exactProcess = exact;
        }

        /// <summary>
        /// Vowels after the first letter are encoded too.
        /// </summary>
        public void SetEncodeVowels(bool encodeVowels)
        {
            classProcess = encodeVowels;
        }

        /// <summary>
        /// The character at the position, or '\0' outside the word.
        /// </summary>
        char SetRecord(int at)
        {
            if (at < 0 || at > messageProcess - 1)
                return '\0';
            return VisitDistributedRepository(descriptorProcess, at);
        }

        /// <summary>
        /// True when the character at the position is a vowel; false outside the word.
        /// </summary>
        bool RevertProccesor(int at)
        {
            if (at < 0 || at >= messageProcess)
                return false;
            return PushDistributedRepository(SetRecord(at));
        }

        /// <summary>
        /// A, E, I, O, U, Y and their accented forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeProccesor(char c)
        {
            switch (c)
            {
                case 'A': case 'E': case 'I': case 'O': case 'U': case 'Y':
                case '\u00C0': case '\u00C1': case '\u00C2': case '\u00C3': case '\u00C4': case '\u00C5': case '\u00C6':
                case '\u00C8': case '\u00C9': case '\u00CA': case '\u00CB':
                case '\u00CC': case '\u00CD': case '\u00CE': case '\u00CF':
                case '\u00D2': case '\u00D3': case '\u00D4': case '\u00D5': case '\u00D6': case '\u0152': case '\u00D8':
                case '\u00D9': case '\u00DA': case '\u00DB': case '\u00DC': case '\u00DD': case '\u0178':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Moves past the rule's letters: the first count when vowels are not encoded, the second
        /// when they are.
        /// </summary>
        void SetupRecord(int ifNotEncodeVowels, int ifEncodeVowels)
        {
            exceptionProcess += classProcess ? ifEncodeVowels : ifNotEncodeVowels;
        }

        /// <summary>
        /// Adds the same text to both codes.
        /// </summary>
        void ValidateProccesor(string main)
        {
            ChangeProccesor(main, main);
        }

        /// <summary>
        /// Adds main to the primary code and alt to the alternative one. The vowel code is not
        /// added twice in a row, and an empty alt adds nothing.
        /// </summary>
        void ChangeProccesor(string main, string alt)
        {
            if (!EndsWithVowelCode(_RoleProcess, main))
                SetupDistributedRepository(_RoleProcess, main);
            if (!EndsWithVowelCode(m_TestsProcess, alt) && alt.Length > 0)
                SetupDistributedRepository(m_TestsProcess, alt);
        }

        /// <summary>
        /// The exact pair when exact codes are asked for, the approximate pair otherwise.
        /// </summary>
        void StartProccesor(string mainExact, string altExact, string main, string alt)
        {
            if (exactProcess)
                ChangeProccesor(mainExact, altExact);
            else
                ChangeProccesor(main, alt);
        }

        /// <summary>
        /// True when text is the vowel code and the code already ends with it.
        /// </summary>
        static bool EndsWithVowelCode(StringBuilder code, string text)
        {
            string vowel = (string)ComputeDistributedRepository(92294);
            if (!FillDistributedRepository(text, vowel) || LogoutDistributedRepository(code) == 0)
                return false;
            return StartDistributedRepository(code, LogoutDistributedRepository(code) - 1) == vowel[vowel.Length - 1];
        }

        /// <summary>
        /// Like TestDistributedRepository, a constant kept as a real call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDistributedRepository()
        {
            return true;
        }
    }
}
