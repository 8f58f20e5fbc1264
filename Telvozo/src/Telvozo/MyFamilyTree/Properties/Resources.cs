namespace Telvozo.MyFamilyTree.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class of the program, for looking up data tables and texts.
    ///   The texts come from the localized resources of Telvozo.MyFamilyTreeLocalization, so
    ///   they follow the language of the user interface.
    /// </summary>
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvozo.MyFamilyTree.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   The IANA language subtag registry, as UTF-8 text.
        /// </summary>
        internal static byte[] LanguageSubtagRegistry {
            get {
                object obj = ResourceManager.GetObject("LanguageSubtagRegistry", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   The table of Unicode character data read by the bidirectional text algorithm.
        /// </summary>
        internal static byte[] UnicodeData {
            get {
                object obj = ResourceManager.GetObject("UnicodeData", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   The pack URI of the 64x64 index image of the web site report.
        /// </summary>
        internal static string Website_MyFamilyTree_IndexImage_64x64_png {
            get {
                return ResourceManager.GetString("Website_MyFamilyTree_IndexImage_64x64_png", resourceCulture);
            }
        }
        
        internal static string Former {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Former;
            }
        }
        
        internal static string Relationships_01FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01FA;
            }
        }
        
        internal static string Relationships_01FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01FD;
            }
        }
        
        internal static string Relationships_01MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01MA;
            }
        }
        
        internal static string Relationships_01MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01MD;
            }
        }
        
        internal static string Relationships_01XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01XA;
            }
        }
        
        internal static string Relationships_01XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_01XD;
            }
        }
        
        internal static string Relationships_02FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02FA;
            }
        }
        
        internal static string Relationships_02FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02FD;
            }
        }
        
        internal static string Relationships_02MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02MA;
            }
        }
        
        internal static string Relationships_02MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02MD;
            }
        }
        
        internal static string Relationships_02XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02XA;
            }
        }
        
        internal static string Relationships_02XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_02XD;
            }
        }
        
        internal static string Relationships_03FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03FA;
            }
        }
        
        internal static string Relationships_03FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03FD;
            }
        }
        
        internal static string Relationships_03MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03MA;
            }
        }
        
        internal static string Relationships_03MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03MD;
            }
        }
        
        internal static string Relationships_03XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03XA;
            }
        }
        
        internal static string Relationships_03XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_03XD;
            }
        }
        
        internal static string Relationships_04FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04FA;
            }
        }
        
        internal static string Relationships_04FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04FD;
            }
        }
        
        internal static string Relationships_04MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04MA;
            }
        }
        
        internal static string Relationships_04MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04MD;
            }
        }
        
        internal static string Relationships_04XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04XA;
            }
        }
        
        internal static string Relationships_04XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_04XD;
            }
        }
        
        internal static string Relationships_05FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05FA;
            }
        }
        
        internal static string Relationships_05FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05FD;
            }
        }
        
        internal static string Relationships_05MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05MA;
            }
        }
        
        internal static string Relationships_05MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05MD;
            }
        }
        
        internal static string Relationships_05XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05XA;
            }
        }
        
        internal static string Relationships_05XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_05XD;
            }
        }
        
        internal static string Relationships_0NFA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NFA;
            }
        }
        
        internal static string Relationships_0NFD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NFD;
            }
        }
        
        internal static string Relationships_0NMA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NMA;
            }
        }
        
        internal static string Relationships_0NMD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NMD;
            }
        }
        
        internal static string Relationships_0NXA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NXA;
            }
        }
        
        internal static string Relationships_0NXD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_0NXD;
            }
        }
        
        internal static string Relationships_10FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10FA;
            }
        }
        
        internal static string Relationships_10FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10FD;
            }
        }
        
        internal static string Relationships_10MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10MA;
            }
        }
        
        internal static string Relationships_10MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10MD;
            }
        }
        
        internal static string Relationships_10XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10XA;
            }
        }
        
        internal static string Relationships_10XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_10XD;
            }
        }
        
        internal static string Relationships_11FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11FA;
            }
        }
        
        internal static string Relationships_11FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11FD;
            }
        }
        
        internal static string Relationships_11MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11MA;
            }
        }
        
        internal static string Relationships_11MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11MD;
            }
        }
        
        internal static string Relationships_11XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11XA;
            }
        }
        
        internal static string Relationships_11XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_11XD;
            }
        }
        
        internal static string Relationships_12FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12FA;
            }
        }
        
        internal static string Relationships_12FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12FD;
            }
        }
        
        internal static string Relationships_12MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12MA;
            }
        }
        
        internal static string Relationships_12MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12MD;
            }
        }
        
        internal static string Relationships_12XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12XA;
            }
        }
        
        internal static string Relationships_12XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_12XD;
            }
        }
        
        internal static string Relationships_13FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13FA;
            }
        }
        
        internal static string Relationships_13FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13FD;
            }
        }
        
        internal static string Relationships_13MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13MA;
            }
        }
        
        internal static string Relationships_13MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13MD;
            }
        }
        
        internal static string Relationships_13XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13XA;
            }
        }
        
        internal static string Relationships_13XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_13XD;
            }
        }
        
        internal static string Relationships_14FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14FA;
            }
        }
        
        internal static string Relationships_14FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14FD;
            }
        }
        
        internal static string Relationships_14MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14MA;
            }
        }
        
        internal static string Relationships_14MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14MD;
            }
        }
        
        internal static string Relationships_14XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14XA;
            }
        }
        
        internal static string Relationships_14XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_14XD;
            }
        }
        
        internal static string Relationships_1NFA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NFA;
            }
        }
        
        internal static string Relationships_1NFD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NFD;
            }
        }
        
        internal static string Relationships_1NMA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NMA;
            }
        }
        
        internal static string Relationships_1NMD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NMD;
            }
        }
        
        internal static string Relationships_1NXA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NXA;
            }
        }
        
        internal static string Relationships_1NXD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_1NXD;
            }
        }
        
        internal static string Relationships_20FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20FA;
            }
        }
        
        internal static string Relationships_20FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20FD;
            }
        }
        
        internal static string Relationships_20MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20MA;
            }
        }
        
        internal static string Relationships_20MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20MD;
            }
        }
        
        internal static string Relationships_20XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20XA;
            }
        }
        
        internal static string Relationships_20XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_20XD;
            }
        }
        
        internal static string Relationships_21FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21FA;
            }
        }
        
        internal static string Relationships_21FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21FD;
            }
        }
        
        internal static string Relationships_21MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21MA;
            }
        }
        
        internal static string Relationships_21MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21MD;
            }
        }
        
        internal static string Relationships_21XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21XA;
            }
        }
        
        internal static string Relationships_21XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_21XD;
            }
        }
        
        internal static string Relationships_22FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22FA;
            }
        }
        
        internal static string Relationships_22FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22FD;
            }
        }
        
        internal static string Relationships_22MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22MA;
            }
        }
        
        internal static string Relationships_22MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22MD;
            }
        }
        
        internal static string Relationships_22XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22XA;
            }
        }
        
        internal static string Relationships_22XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_22XD;
            }
        }
        
        internal static string Relationships_23FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23FA;
            }
        }
        
        internal static string Relationships_23FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23FD;
            }
        }
        
        internal static string Relationships_23MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23MA;
            }
        }
        
        internal static string Relationships_23MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23MD;
            }
        }
        
        internal static string Relationships_23XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23XA;
            }
        }
        
        internal static string Relationships_23XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_23XD;
            }
        }
        
        internal static string Relationships_24FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24FA;
            }
        }
        
        internal static string Relationships_24FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24FD;
            }
        }
        
        internal static string Relationships_24MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24MA;
            }
        }
        
        internal static string Relationships_24MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24MD;
            }
        }
        
        internal static string Relationships_24XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24XA;
            }
        }
        
        internal static string Relationships_24XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_24XD;
            }
        }
        
        internal static string Relationships_2NFA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NFA;
            }
        }
        
        internal static string Relationships_2NFD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NFD;
            }
        }
        
        internal static string Relationships_2NMA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NMA;
            }
        }
        
        internal static string Relationships_2NMD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NMD;
            }
        }
        
        internal static string Relationships_2NXA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NXA;
            }
        }
        
        internal static string Relationships_2NXD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_2NXD;
            }
        }
        
        internal static string Relationships_30FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30FA;
            }
        }
        
        internal static string Relationships_30FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30FD;
            }
        }
        
        internal static string Relationships_30MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30MA;
            }
        }
        
        internal static string Relationships_30MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30MD;
            }
        }
        
        internal static string Relationships_30XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30XA;
            }
        }
        
        internal static string Relationships_30XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_30XD;
            }
        }
        
        internal static string Relationships_31FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31FA;
            }
        }
        
        internal static string Relationships_31FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31FD;
            }
        }
        
        internal static string Relationships_31MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31MA;
            }
        }
        
        internal static string Relationships_31MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31MD;
            }
        }
        
        internal static string Relationships_31XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31XA;
            }
        }
        
        internal static string Relationships_31XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_31XD;
            }
        }
        
        internal static string Relationships_32FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32FA;
            }
        }
        
        internal static string Relationships_32FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32FD;
            }
        }
        
        internal static string Relationships_32MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32MA;
            }
        }
        
        internal static string Relationships_32MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32MD;
            }
        }
        
        internal static string Relationships_32XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32XA;
            }
        }
        
        internal static string Relationships_32XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_32XD;
            }
        }
        
        internal static string Relationships_33FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33FA;
            }
        }
        
        internal static string Relationships_33FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33FD;
            }
        }
        
        internal static string Relationships_33MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33MA;
            }
        }
        
        internal static string Relationships_33MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33MD;
            }
        }
        
        internal static string Relationships_33XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33XA;
            }
        }
        
        internal static string Relationships_33XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_33XD;
            }
        }
        
        internal static string Relationships_34FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34FA;
            }
        }
        
        internal static string Relationships_34FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34FD;
            }
        }
        
        internal static string Relationships_34MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34MA;
            }
        }
        
        internal static string Relationships_34MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34MD;
            }
        }
        
        internal static string Relationships_34XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34XA;
            }
        }
        
        internal static string Relationships_34XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_34XD;
            }
        }
        
        internal static string Relationships_3NFA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NFA;
            }
        }
        
        internal static string Relationships_3NFD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NFD;
            }
        }
        
        internal static string Relationships_3NMA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NMA;
            }
        }
        
        internal static string Relationships_3NMD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NMD;
            }
        }
        
        internal static string Relationships_3NXA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NXA;
            }
        }
        
        internal static string Relationships_3NXD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_3NXD;
            }
        }
        
        internal static string Relationships_N0FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0FA;
            }
        }
        
        internal static string Relationships_N0FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0FD;
            }
        }
        
        internal static string Relationships_N0MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0MA;
            }
        }
        
        internal static string Relationships_N0MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0MD;
            }
        }
        
        internal static string Relationships_N0XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0XA;
            }
        }
        
        internal static string Relationships_N0XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N0XD;
            }
        }
        
        internal static string Relationships_N1FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1FA;
            }
        }
        
        internal static string Relationships_N1FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1FD;
            }
        }
        
        internal static string Relationships_N1MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1MA;
            }
        }
        
        internal static string Relationships_N1MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1MD;
            }
        }
        
        internal static string Relationships_N1XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1XA;
            }
        }
        
        internal static string Relationships_N1XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N1XD;
            }
        }
        
        internal static string Relationships_N2FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2FA;
            }
        }
        
        internal static string Relationships_N2FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2FD;
            }
        }
        
        internal static string Relationships_N2MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2MA;
            }
        }
        
        internal static string Relationships_N2MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2MD;
            }
        }
        
        internal static string Relationships_N2XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2XA;
            }
        }
        
        internal static string Relationships_N2XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N2XD;
            }
        }
        
        internal static string Relationships_N3FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3FA;
            }
        }
        
        internal static string Relationships_N3FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3FD;
            }
        }
        
        internal static string Relationships_N3MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3MA;
            }
        }
        
        internal static string Relationships_N3MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3MD;
            }
        }
        
        internal static string Relationships_N3XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3XA;
            }
        }
        
        internal static string Relationships_N3XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N3XD;
            }
        }
        
        internal static string Relationships_N4FA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4FA;
            }
        }
        
        internal static string Relationships_N4FD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4FD;
            }
        }
        
        internal static string Relationships_N4MA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4MA;
            }
        }
        
        internal static string Relationships_N4MD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4MD;
            }
        }
        
        internal static string Relationships_N4XA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4XA;
            }
        }
        
        internal static string Relationships_N4XD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_N4XD;
            }
        }
        
        internal static string Relationships_NNFA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNFA;
            }
        }
        
        internal static string Relationships_NNFD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNFD;
            }
        }
        
        internal static string Relationships_NNMA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNMA;
            }
        }
        
        internal static string Relationships_NNMD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNMD;
            }
        }
        
        internal static string Relationships_NNXA {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNXA;
            }
        }
        
        internal static string Relationships_NNXD {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.Relationships_NNXD;
            }
        }
        
        internal static string SpousePartner {
            get {
                return global::Telvozo.MyFamilyTreeLocalization.Properties.Resources.SpousePartner;
            }
        }
    }
}
