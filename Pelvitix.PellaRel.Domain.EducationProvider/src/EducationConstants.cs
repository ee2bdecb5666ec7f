/*
 * Holds fixed string values in nested static classes: product tag lists, region names,
 * installation types and content output labels. It also holds a read-only table that turns a
 * two-letter country code into an ordered list of region names. The region constants feed that
 * table, so its values are the same strings callers can reference directly. There are no methods;
 * the only runtime work is building the product arrays and the country table during type
 * initialization. A lookup in the table returns region names from the widest grouping down to the
 * most specific.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.EducationProvider.Education
{
    /// <summary>
    /// Static container only: it cannot be instantiated, and every value is reached through a
    /// nested class path such as EducationConstants.Tags.Regions.Brazil.
    /// </summary>
    public static class EducationConstants
    {
        /// <summary>
        /// Groups tag values into products, regions and installation types. Only Products and
        /// Regions hold static readonly fields built when their type is initialized;
        /// InstallationType holds constants only.
        /// </summary>
        public static class Tags
        {
            /// <summary>
            /// Product entries are arrays rather than single strings, so one product can carry
            /// several tag spellings. They are static readonly, not const, because C# arrays cannot
            /// be constants. The field reference is fixed, but the array elements can still be
            /// written, and any such write is seen by every reader.
            /// </summary>
            public static class Products
            {
                //Device types
                public static readonly string[] Pacemaker = new string[] { "Pacing Systems" };
                /// <summary>
                /// One-element array; keeping the array shape even for a single tag lets code that
                /// iterates a product's tags handle every entry the same way.
                /// </summary>
                public static readonly string[] ICD = new string[] { "ICDs" };
                public static readonly string[] LinqII = new string[] { "LINQ II" };
                public static readonly string[] CRT = new string[] { "CRT-Ds" };
                /// <summary>
                /// The only product entry with two elements: both strings are alternative tag
                /// values for the same product, so code iterating this array sees both spellings.
                /// </summary>
                public static readonly string[] HVAD = new string[] { "HeartWare HVAD system", "HVAD system" };
            }

            /// <summary>
            /// Region names plus CountryCodeMappings, a table keyed by two-letter uppercase country
            /// code whose value lists the regions that code belongs to, widest first. Every value
            /// array starts with one of Americas, AsiaPacific, China or EMEA and may add narrower
            /// names; lengths run from one to three. Example: "BR" yields {"Americas", "Latin
            /// America", "Brazil"}, while "CN" yields only {"China"}. No other reference to the
            /// inner Dictionary is kept, so once the ReadOnlyDictionary wrapper is built, entries
            /// cannot be added or removed.
            /// </summary>
            public static class Regions
            {
                /// <summary>
                /// First element of every entry for CA, the Latin America codes and the United
                /// States codes. Because these are const fields, their text is copied into any
                /// assembly that references them at compile time, so changing a value needs those
                /// callers rebuilt.
                /// </summary>
                public const string Americas = "Americas";
                /// <summary>
                /// Top-level grouping for the Australia/New Zealand, India and Southeast Asia
                /// blocks of the table, including single-country entries such as JP and TH.
                /// </summary>
                public const string AsiaPacific = "Asia Pacific";
                /// <summary>
                /// Used both as a top-level grouping and as a complete result: CN and MO map to an
                /// array holding just this value, while HK and TW add "Hong Kong" or "Taiwan" after
                /// it. Unlike the other top-level names, no grouping sits above it.
                /// </summary>
                public const string China = "China";
                /// <summary>
                /// Opens every array mapped under Africa, the European country blocks, Gulf,
                /// Levant, Kazakhstan and Pakistan.
                /// </summary>
                public const string EMEA = "EMEA";
                /// <summary>
                /// Only CA maps here, giving {"Americas", "Canada"}.
                /// </summary>
                public const string Canada = "Canada";
                /// <summary>
                /// Shared by US and by AS, GU, MH, MP, VI and UM. All of these resolve to
                /// {"Americas", "United States"}, so a lookup result cannot tell those codes apart.
                /// </summary>
                public const string UnitedStates = "United States";
                /// <summary>
                /// Middle level for the Latin America block. Six codes (BZ, DO, SV, GT, HN, NI)
                /// stop at this level with two elements; the rest add a third element, either a
                /// country or "Caribbean".
                /// </summary>
                public const string LatinAmerica = "Latin America";
                /// <summary>
                /// The stored text has no space, so only the exact string "CostaRica" matches it;
                /// CR maps to {"Americas", "Latin America", "CostaRica"}.
                /// </summary>
                public const string CostaRica = "CostaRica";
                public const string Mexico = "Mexico";
                public const string PuertoRico = "Puerto Rico";
                public const string Chile = "Chile";
                public const string Venezuela = "Venezuela";
                public const string Panama = "Panama";
                /// <summary>
                /// CO maps here as the third element. The table refers to the constant, not a copy
                /// of its text, so editing the string here changes what CO resolves to without
                /// touching the table.
                /// </summary>
                public const string Colombia = "Columbia";
                public const string Brazil = "Brazil";
                public const string Peru = "Peru";
                public const string Uruguay = "Uruguay";
                public const string Bolivia = "Bolivia";
                public const string Paraguay = "Paraguay";
                /// <summary>
                /// Reached from both AR and FK, so both codes yield the same three-element array.
                /// </summary>
                public const string Argentina = "Argentina";
                /// <summary>
                /// Third element for the largest group of Latin America codes, from AI through TC;
                /// all of them resolve to {"Americas", "Latin America", "Caribbean"}.
                /// </summary>
                public const string Caribbean = "Caribbean";
                public const string Ecuador = "Ecuador";
                public const string Philippines = "Philippines";
                public const string Singapore = "Singapore";
                /// <summary>
                /// Second element for AU, CX, CC, CK, NZ, TK and TO; the slash is part of the
                /// stored text.
                /// </summary>
                public const string AustraliaNewZealand = "Australia/New Zealand";
                public const string Indonesia = "Indonesia";
                /// <summary>
                /// Only the codes in the innermost block (BT through WF) carry this value, giving
                /// {"Asia Pacific", "SoutheastAsia"}. The outer region directive also encloses
                /// Indonesia, Japan, Korea and others, but those entries do not include this
                /// element: JP yields {"Asia Pacific", "Japan"}.
                /// </summary>
                public const string SoutheastAsia = "SoutheastAsia";
                public const string Thailand = "Thailand";
                public const string Vietnam = "Vietnam";
                /// <summary>
                /// BD, IN and NP all resolve to {"Asia Pacific", "India"}.
                /// </summary>
                public const string India = "India";
                /// <summary>
                /// Both KP and KR map here.
                /// </summary>
                public const string Korea = "Korea";
                public const string Malaysia = "Malaysia";
                public const string SriLanka = "Sri Lanka";
                public const string Japan = "Japan";
                public const string Samoa = "Samoa";
                public const string Taiwan = "Taiwan";
                /// <summary>
                /// Only HK carries this as a second element; MO sits in the same source block but
                /// maps to {"China"} alone.
                /// </summary>
                public const string HongKong = "Hong Kong";
                /// <summary>
                /// Second element for AF, BH, KW, OM, PS, QA, AE and YE. SA is not in this group
                /// and maps to "Saudi Arabia" instead.
                /// </summary>
                public const string Gulf = "Gulf";
                public const string SpainPortugal = "Spain/Portugal";
                /// <summary>
                /// AX, DK, FO, FI, GL, NO, SJ and SE all map to {"EMEA", "Nordic"}.
                /// </summary>
                public const string Nordic = "Nordic";
                public const string SaudiArabia = "Saudi Arabia";
                public const string CzechRepublic = "Czech Republic";
                public const string Netherlands = "Netherlands";
                /// <summary>
                /// Appears in two arrays of different shape: KE gives {"EMEA", "Africa", "NE
                /// Africa"}, while MA gives {"EMEA", "NE Africa"}. A caller checking for "Africa"
                /// therefore matches KE but not MA.
                /// </summary>
                public const string NEAfrica = "NE Africa";
                public const string Iceland = "Iceland";
                public const string BosniaAndHerzegovina = "Bosnia and Herzegovina";
                public const string Malta = "Malta";
                public const string Montenegro = "Montenegro";
                public const string Albania = "Albania";
                public const string Egypt = "Egypt";
                public const string Cypress = "Cypress";
                public const string Kosovo = "Kosovo";
                public const string Slovenia = "Slovenia";
                /// <summary>
                /// GB resolves here, and so do GG, IM, JE, PN and SH.
                /// </summary>
                public const string UnitedKingdom = "United Kingdom";
                public const string SouthAfrica = "South Africa";
                /// <summary>
                /// VA and IT both resolve here.
                /// </summary>
                public const string Italy = "Italy";
                public const string Latvia = "Latvia";
                public const string SanMarino = "San Marino";
                /// <summary>
                /// AZ and GE both resolve to this value.
                /// </summary>
                public const string Azerbaijan = "Azerbaijan";
                public const string Romania = "Romania";
                /// <summary>
                /// Second element for the long African block from DZ to ZM. KE is the one code in
                /// that block that adds a third element.
                /// </summary>
                public const string Africa = "Africa";
                public const string Luxembourg = "Luxembourg";
                public const string Belgium = "Belgium";
                public const string Ukraine = "Ukraine";
                public const string Hungary = "Hungary";
                public const string Poland = "Poland";
                /// <summary>
                /// IQ, JO and SY map here; LB is kept apart under "Lebanon".
                /// </summary>
                public const string Levant = "Levant";
                public const string Germany = "Germany";
                public const string Monaco = "Monaco";
                public const string Moldova = "Moldova";
                public const string Russia = "Russia";
                public const string Greece = "Greece";
                public const string Slovakia = "Slovakia";
                /// <summary>
                /// Reached from FR and also from YT, NC, RE, BL and PM.
                /// </summary>
                public const string France = "France";
                public const string Israel = "Israel";
                public const string Andorra = "Andorra";
                public const string Turkey = "Turkey";
                /// <summary>
                /// Shared by KZ, KG, TJ, TM and UZ.
                /// </summary>
                public const string Kazakhstan = "Kazakhstan";
                public const string Serbia = "Serbia";
                public const string Switzerland = "Switzerland";
                public const string Lebanon = "Lebanon";
                public const string Macedonia = "Macedonia";
                public const string Liechtenstein = "Liechtenstein";
                public const string Belarus = "Belarus";
                public const string Pakistan = "Pakistan";
                public const string Ireland = "Ireland";
                public const string Estonia = "Estonia";
                public const string Croatia = "Croatia";
                public const string Austria = "Austria";
                public const string Armenia = "Armenia";
                public const string Bulgaria = "Bulgaria";
                public const string Lithuania = "Lithuania";
                /// <summary>
                /// The table below uses the default string comparer, so keys match
                /// case-sensitively: "US" is found but "us" is not. A missing key read through the
                /// indexer throws KeyNotFoundException, while TryGetValue returns false. Each key
                /// may appear only once; a repeated key would make Dictionary.Add throw while the
                /// type initializer runs, surfacing as TypeInitializationException on first access
                /// to the table. Callers receive the array instances stored here, so writing into
                /// one changes it for every later lookup.
                /// </summary>
                public const string Iran = "Iran";

                /// <summary>
                /// Mapping between the Country codes (key) to the ranges (value).
                /// </summary>
                public static readonly ReadOnlyDictionary<string, string[]> CountryCodeMappings = new ReadOnlyDictionary<string, string[]>(new Dictionary<string, string[]>
                {
                    //Americas
                    {"CA", new string[] {Americas,Canada} },

                    #region Latin America
                    {"BZ", new string[] {Americas,LatinAmerica} },
                    {"DO", new string[] {Americas,LatinAmerica} },
                    {"SV", new string[] {Americas,LatinAmerica} },
                    {"GT", new string[] {Americas,LatinAmerica} },
                    {"HN", new string[] {Americas,LatinAmerica} },
                    {"NI", new string[] {Americas,LatinAmerica} },

                    {"AR", new string[] { Americas, LatinAmerica, Argentina } },
                    {"FK", new string[] { Americas, LatinAmerica, Argentina } },

                    {"BO", new string[] { Americas, LatinAmerica, Bolivia } },
                    {"BR", new string[] { Americas, LatinAmerica, Brazil } },
                    {"GF", new string[] { Americas, LatinAmerica, Brazil } },

                    {"AI", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"AG", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"AW", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"BS", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"BB", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"BM", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"BQ", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"VG", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"KY", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"CU", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"CW", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"DM", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"GD", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"GP", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"GY", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"HT", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"JM", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"MQ", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"MS", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"KN", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"LC", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"MF", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"VC", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"SX", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"SR", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"TT", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"TC", new string[] { Americas, LatinAmerica, Caribbean } },
                    {"CL", new string[] { Americas, LatinAmerica, Chile } },
                    {"CO", new string[] { Americas, LatinAmerica, Colombia } },
                    {"CR", new string[] { Americas, LatinAmerica, CostaRica } },
                    {"EC", new string[] { Americas, LatinAmerica, Ecuador } },
                    {"MX", new string[] { Americas, LatinAmerica, Mexico } },
                    {"PA", new string[] { Americas, LatinAmerica, Panama } },
                    {"PY", new string[] { Americas, LatinAmerica, Paraguay } },
                    {"PE", new string[] { Americas, LatinAmerica, Peru } },
                    {"PR", new string[] { Americas, LatinAmerica, PuertoRico } },
                    {"UY", new string[] { Americas, LatinAmerica, Uruguay } },
                    {"VE", new string[] { Americas, LatinAmerica, Venezuela } },
                    
                    #endregion

                    #region United States
                    {"AS", new string[] {Americas,UnitedStates} },
                    {"GU", new string[] {Americas,UnitedStates} },
                    {"MH", new string[] {Americas,UnitedStates} },
                    {"MP", new string[] {Americas,UnitedStates} },
                    {"VI", new string[] {Americas,UnitedStates} },
                    {"UM", new string[] {Americas,UnitedStates} },
                    {"US", new string[] {Americas,UnitedStates} },
                    #endregion

                    //Asia	
                    #region Australia/New Zealand
                    {"AU", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"CX", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"CC", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"CK", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"NZ", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"TK", new string[] {AsiaPacific,AustraliaNewZealand} },
                    {"TO", new string[] {AsiaPacific,AustraliaNewZealand} },
                    #endregion


                    #region India
                    {"BD", new string[] {AsiaPacific,India} },
                    {"IN", new string[] {AsiaPacific,India} },
                    {"NP", new string[] {AsiaPacific,India} },
                    #endregion



                    #region Southeast Asia
                    #region Indonesia
                    {"ID", new string[] {AsiaPacific,Indonesia} },
                    {"PG", new string[] {AsiaPacific,Indonesia} },
                    #endregion

                    #region Japan
                    {"JP", new string[] {AsiaPacific,Japan} },
                    #endregion

                    #region Korea
                    {"KP", new string[] {AsiaPacific,Korea} },
                    {"KR", new string[] {AsiaPacific,Korea} },
                    #endregion

                    #region Malaysia
                    {"MY", new string[] {AsiaPacific,Malaysia} },
                    #endregion

                    #region Philippines
                    {"PH", new string[] {AsiaPacific,Philippines} },
                    #endregion

                    #region Singapore
                    {"SG", new string[] {AsiaPacific,Singapore} },
                    #endregion

                    #region Samoa
                    {"WS", new string[] {AsiaPacific,Samoa} },
                    #endregion

                    #region SoutheastAsia
                    {"BT", new string[] {AsiaPacific,SoutheastAsia} },
                    {"IO", new string[] {AsiaPacific,SoutheastAsia} },
                    {"BN", new string[] {AsiaPacific,SoutheastAsia} },
                    {"KH", new string[] {AsiaPacific,SoutheastAsia} },
                    {"FJ", new string[] {AsiaPacific,SoutheastAsia} },
                    {"PF", new string[] {AsiaPacific,SoutheastAsia} },
                    {"KI", new string[] {AsiaPacific,SoutheastAsia} },
                    {"LA", new string[] {AsiaPacific,SoutheastAsia} },
                    {"MV", new string[] {AsiaPacific,SoutheastAsia} },
                    {"FM", new string[] {AsiaPacific,SoutheastAsia} },
                    {"MN", new string[] {AsiaPacific,SoutheastAsia} },
                    {"MM", new string[] {AsiaPacific,SoutheastAsia} },
                    {"NR", new string[] {AsiaPacific,SoutheastAsia} },
                    {"NU", new string[] {AsiaPacific,SoutheastAsia} },
                    {"NF", new string[] {AsiaPacific,SoutheastAsia} },
                    {"PW", new string[] {AsiaPacific,SoutheastAsia} },
                    {"SB", new string[] {AsiaPacific,SoutheastAsia} },
                    {"TL", new string[] {AsiaPacific,SoutheastAsia} },
                    {"TV", new string[] {AsiaPacific,SoutheastAsia} },
                    {"VU", new string[] {AsiaPacific,SoutheastAsia} },
                    {"WF", new string[] {AsiaPacific,SoutheastAsia} },
                    #endregion

                    #region Sri Lanka
                    {"LK", new string[] {AsiaPacific,SriLanka} },
                    #endregion

                    #region Thailand
                    {"TH", new string[] {AsiaPacific,Thailand} },
                    #endregion

                    #region Vietnam
                    {"VN", new string[] {AsiaPacific,Vietnam} },
                    #endregion
                    #endregion

                    #region Greater China
                    {"CN", new string[] {China} },
                    #region Hong Kong
                    {"MO", new string[] { China } },
                    {"HK", new string[] {China,HongKong} },
                    #endregion
                    #region Taiwan
                    {"TW", new string[] {China,Taiwan} },
                    #endregion
                    #endregion


                    //Europe
                    #region Africa
                    {"DZ", new string[] {EMEA,Africa} },
                    {"AO", new string[] {EMEA,Africa} },
                    {"BJ", new string[] {EMEA,Africa} },
                    {"BW", new string[] {EMEA,Africa} },
                    {"BF", new string[] {EMEA,Africa} },
                    {"BI", new string[] {EMEA,Africa} },
                    {"CV", new string[] {EMEA,Africa} },
                    {"CM", new string[] {EMEA,Africa} },
                    {"CF", new string[] {EMEA,Africa} },
                    {"TD", new string[] {EMEA,Africa} },
                    {"KM", new string[] {EMEA,Africa} },
                    {"CG", new string[] {EMEA,Africa} },
                    {"CD", new string[] {EMEA,Africa} },
                    {"CI", new string[] {EMEA,Africa} },
                    {"DJ", new string[] {EMEA,Africa} },
                    {"GQ", new string[] {EMEA,Africa} },
                    {"ER", new string[] {EMEA,Africa} },
                    {"ET", new string[] {EMEA,Africa} },
                    {"GA", new string[] {EMEA,Africa} },
                    {"GM", new string[] {EMEA,Africa} },
                    {"GH", new string[] {EMEA,Africa} },
                    {"GI", new string[] {EMEA,Africa} },
                    {"GN", new string[] {EMEA,Africa} },
                    {"GW", new string[] {EMEA,Africa} },
                    {"LS", new string[] {EMEA,Africa} },
                    {"LR", new string[] {EMEA,Africa} },
                    {"LY", new string[] {EMEA,Africa} },
                    {"MG", new string[] {EMEA,Africa} },
                    {"MW", new string[] {EMEA,Africa} },
                    {"ML", new string[] {EMEA,Africa} },
                    {"MR", new string[] {EMEA,Africa} },
                    {"MU", new string[] {EMEA,Africa} },
                    {"MZ", new string[] {EMEA,Africa} },
                    {"NA", new string[] {EMEA,Africa} },
                    {"NE", new string[] {EMEA,Africa} },
                    {"NG", new string[] {EMEA,Africa} },
                    {"RW", new string[] {EMEA,Africa} },
                    {"ST", new string[] {EMEA,Africa} },
                    {"SN", new string[] {EMEA,Africa} },
                    {"SC", new string[] {EMEA,Africa} },
                    {"SL", new string[] {EMEA,Africa} },
                    {"SO", new string[] {EMEA,Africa} },
                    {"SS", new string[] {EMEA,Africa} },
                    {"SD", new string[] {EMEA,Africa} },
                    {"SZ", new string[] {EMEA,Africa} },
                    {"TZ", new string[] {EMEA,Africa} },
                    {"TG", new string[] {EMEA,Africa} },
                    {"TN", new string[] {EMEA,Africa} },
                    {"UG", new string[] {EMEA,Africa} },
                    {"EH", new string[] {EMEA,Africa} },
                    {"ZM", new string[] {EMEA,Africa} },
                    {"KE", new string[] { EMEA, Africa, NEAfrica } },
                    
                    #endregion

                    #region Albania
                    {"AL", new string[] {EMEA,Albania} },
                    #endregion

                    #region Andorra
                    {"AD", new string[] { EMEA, Andorra } },
                    #endregion

                    #region Armenia
                    {"AM", new string[] { EMEA, Armenia } },
                    #endregion

                    #region Austria
                    {"AT", new string[] {EMEA,Austria} },
                    #endregion

                    #region Azerbaijan
                    {"AZ", new string[] {EMEA,Azerbaijan} },
                    {"GE", new string[] {EMEA,Azerbaijan} },
                    #endregion

                    #region Belarus
                    {"BY", new string[] {EMEA,Belarus} },
                    #endregion

                    #region Belgium
                    {"BE", new string[] {EMEA,Belgium} },
                    #endregion

                    #region Bosnia and Herzegovina
                    {"BA", new string[] {EMEA,BosniaAndHerzegovina} },
                    #endregion

                    #region Bulgaria
                    {"BG", new string[] {EMEA,Bulgaria} },
                    #endregion

                    #region Croatia
                    {"HR", new string[] {EMEA,Croatia} },
                    #endregion

                    #region Cypress
                    {"CY", new string[] { EMEA, Cypress } },
                    #endregion

                    #region Czech Republic
                    {"CZ", new string[] {EMEA,CzechRepublic} },
                    #endregion

                    #region Egypt
                    {"EG", new string[] {EMEA,Egypt} },
                    #endregion

                    #region Estonia
                    {"EE", new string[] {EMEA,Estonia} },
                    #endregion

                    #region France
                    {"FR", new string[] {EMEA,France} },
                    {"YT", new string[] {EMEA,France} },
                    {"NC", new string[] {EMEA,France} },
                    {"RE", new string[] {EMEA,France} },
                    {"BL", new string[] {EMEA,France} },
                    {"PM", new string[] {EMEA,France} },
                    #endregion

                    #region Germany
                    {"DE", new string[] {EMEA,Germany} },
                    #endregion

                    #region Greece
                    {"GR", new string[] { EMEA, Greece } },
                    #endregion

                    #region Gulf
                    {"AF", new string[] {EMEA,Gulf} },
                    {"BH", new string[] {EMEA,Gulf} },
                    {"KW", new string[] {EMEA,Gulf} },
                    {"OM", new string[] {EMEA,Gulf} },
                    {"PS", new string[] {EMEA,Gulf} },
                    {"QA", new string[] {EMEA,Gulf} },
                    {"AE", new string[] {EMEA,Gulf} },
                    {"YE", new string[] {EMEA,Gulf} },
                    #endregion

                    #region Hungary
                    {"HU", new string[] {EMEA,Hungary} },
                    #endregion

                    #region Iceland
                    {"IS", new string[] {EMEA,Iceland} },
                    #endregion

                    #region Iran
                    {"IR", new string[] {EMEA,Iran} },
                    #endregion

                    #region Ireland
                    {"IE", new string[] {EMEA,Ireland} },
                    #endregion

                    #region Israel
                    {"IL", new string[] {EMEA,Israel} },
                    #endregion

                    #region Italy
                    {"VA", new string[] {EMEA,Italy} },
                    {"IT", new string[] {EMEA,Italy} },
                    #endregion

                    #region Kazakhstan
                    {"KZ", new string[] {EMEA,Kazakhstan} },
                    {"KG", new string[] {EMEA,Kazakhstan} },
                    {"TJ", new string[] {EMEA,Kazakhstan} },
                    {"TM", new string[] {EMEA,Kazakhstan} },
                    {"UZ", new string[] {EMEA,Kazakhstan} },
                    #endregion

                    #region Kosovo
                    {"XK", new string[] {EMEA,Kosovo} },
                    #endregion

                    #region Latvia
                    {"LV", new string[] {EMEA,Latvia} },
                    #endregion

                    #region Lebanon
                    {"LB", new string[] {EMEA,Lebanon} },
                    #endregion

                    #region Levant
                    {"IQ", new string[] {EMEA,Levant} },
                    {"JO", new string[] {EMEA,Levant} },
                    {"SY", new string[] {EMEA,Levant} },
                    #endregion

                    #region Liechtenstein
                    {"LI", new string[] { EMEA, Liechtenstein } },
                    #endregion

                    #region Lithuania
                    {"LT", new string[] {EMEA,Lithuania} },
                    #endregion

                    #region Luxembourg
                    {"LU", new string[] {EMEA,Luxembourg} },
                    #endregion

                    #region Macedonia
                    {"MK", new string[] { EMEA, Macedonia } },
                    #endregion

                    #region Malta
                    {"MT", new string[] {EMEA,Malta} },
                    #endregion

                    #region Moldova
                    {"MD", new string[] {EMEA,Moldova} },
                    #endregion

                    #region Monaco
                    {"MC", new string[] {EMEA,Monaco} },
                    #endregion

                    #region Montenegro
                    {"ME", new string[] {EMEA,Montenegro} },
                    #endregion

                    #region NE Africa/Morocco
                    {"MA", new string[] {EMEA, NEAfrica} },
                    #endregion

                    #region Netherlands
                    {"NL", new string[] {EMEA,Netherlands} },
                    #endregion

                    #region Nordic
                    {"AX", new string[] {EMEA,Nordic} },
                    {"DK", new string[] {EMEA,Nordic} },
                    {"FO", new string[] {EMEA,Nordic} },
                    {"FI", new string[] {EMEA,Nordic} },
                    {"GL", new string[] {EMEA,Nordic} },
                    {"NO", new string[] {EMEA,Nordic} },
                    {"SJ", new string[] {EMEA,Nordic} },
                    {"SE", new string[] {EMEA,Nordic} },
                    #endregion

                    #region Pakistan
                    {"PK", new string[] {EMEA, Pakistan} },
                    #endregion

                    #region Poland
                    {"PL", new string[] {EMEA,Poland} },
                    #endregion

                    #region Romania
                    {"RO", new string[] {EMEA,Romania} },
                    #endregion

                    #region Russia
                    {"RU", new string[] {EMEA,Russia} },
                    #endregion

                    #region San Marino
                    {"SM", new string[] {EMEA,SanMarino} },
                    #endregion

                    #region Saudi Arabia
                    {"SA", new string[] {EMEA,SaudiArabia} },
                    #endregion

                    #region Serbia
                    {"RS", new string[] {EMEA,Serbia} },
                    #endregion

                    #region Slovakia
                    {"SK", new string[] {EMEA,Slovakia} },
                    #endregion

                    #region Slovenia
                    {"SI", new string[] {EMEA,Slovenia} },
                    #endregion

                    #region South Africa
                    {"ZA", new string[] {EMEA,SouthAfrica} },
                    #endregion

                    #region Spain/Portugal
                    {"PT", new string[] {EMEA,SpainPortugal} },
                    {"ES", new string[] {EMEA,SpainPortugal} },
                    #endregion

                    #region Switzerland
                    {"CH", new string[] { EMEA, Switzerland } },
                    #endregion

                    #region Turkey
                    {"TR", new string[] {EMEA,Turkey} },
                    #endregion

                    #region Ukraine
                    {"UA", new string[] {EMEA,Ukraine} },
                    #endregion

                    #region United Kingdom
                    {"GG", new string[] {EMEA,UnitedKingdom} },
                    {"IM", new string[] {EMEA,UnitedKingdom} },
                    {"JE", new string[] {EMEA,UnitedKingdom} },
                    {"PN", new string[] {EMEA,UnitedKingdom} },
                    {"SH", new string[] {EMEA,UnitedKingdom} },
                    {"GB", new string[] {EMEA,UnitedKingdom} },
                    #endregion
                });
            }

            /// <summary>
            /// Two installation type values held as const fields. Renaming a member breaks callers
            /// at compile time, but a changed string reaches already-compiled callers only after
            /// they are rebuilt.
            /// </summary>
            public static class InstallationType
            {
                public const string BYOD = "BYOD";
                public const string MMP = "MMP";
            }
        }

        /// <summary>
        /// Labels kept outside Tags. Like the region names they are const, so their text is fixed
        /// at compile time in each referencing assembly.
        /// </summary>
        public static class ContentOutput
        {
            /// <summary>
            /// The member name says category, but the stored text is "software"; code comparing
            /// against this constant sees only that text.
            /// </summary>
            public const string ContentOutputCategory = "software";
            /// <summary>
            /// Likewise, the article label stores "webpage".
            /// </summary>
            public const string ContentOutputArticle = "webpage";
        }
    }
}
