// The hidden strings the PAF 5 reader (MyFamilyTree.Properties.Paf5Reader) compares
// record codes with and writes as tags. Each is a lookup by number: the numbers are those its
// twins use for the same value (Telvozo.MyFamilyTree.Paf5 for the family records,
// Genealogy11.FamilyTreeLoader2 for the individual records). Nothing is decoded here: every
// lookup gives the placeholder "s" + its number.
namespace GlobalRes
{
    internal static class CustomerCustomer
    {
        // Individual records: the sex codes (male, female, unknown).
        internal static readonly string Unkn = Localization3.StringTable.GetString(37218);
        internal static readonly string Broker = Localization3.StringTable.GetString(37224);
        internal static readonly string PostOrders = Localization3.StringTable.GetString(37230);

        /// <summary>The type of the custom id read from name field 11.</summary>
        internal static readonly string Identifier = Localization3.StringTable.GetString(78870);
        /// <summary>The custom type of the names read from name fields 3 and 2.</summary>
        internal static readonly string SourceRecordIdentifier = Localization3.StringTable.GetString(45090);

        // Fact tags: occupation, christening, burial, LDS baptism.
        internal static readonly string MasterGen = Localization3.StringTable.GetString(37302);
        internal static readonly string ClearFloat = Localization3.StringTable.GetString(39526);
        internal static readonly string ManageFloat = Localization3.StringTable.GetString(39608);
        internal static readonly string UtilsGen = Localization3.StringTable.GetString(57816);

        // Family records: the marriage tag, the divorced code and the two spouse markers.
        internal static readonly string EndGen = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46004);
        internal static readonly string RemoveEvent = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(44380);
        internal static readonly string VerifiedGender = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46868);
        internal static readonly string VerificationGender = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(46880);

        // Child links: the status of a link to skip, then the relationship codes (natural,
        // adopted, guardian, sealing and the two custom ones).
        internal static readonly string Customers = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(64834);
        internal static readonly string VerifiedPerson = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66432);
        internal static readonly string VerificationPerson = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66438);
        internal static readonly string WorkerGen = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(66444);
        internal static readonly string m_SettingsGen = Localization3.StringTable.GetString(17764);
        internal static readonly string ReceiverCustomer = Localization3.StringTable.GetString(79020);
        internal static readonly string StatusPerson = Localization3.StringTable.GetString(79014);
    }
}
