/*
 * Keeps a flat table of US state names and their two-letter codes. Helpers turn the table into
 * objects, reduce a state entry to its code, and split a zip into its five-digit part and its
 * plus-4. Each helper reads the table two entries at a time as name/code pairs. The two zip
 * helpers apply the same trimming and dash rules, so their results together cover one input.
 */
using System;
using System.Collections.Generic;

namespace Branevik.Util
{
    public static class AddressUtility
    {
        /// <summary>
        /// An immutable pair of a state's full name and code, built from two consecutive table
        /// entries.
        /// </summary>
        public class USState
        {
            private readonly string longName;
            private readonly string shortName;

            public USState(string longName, string shortName)
            {
                this.longName = longName;
                this.shortName = shortName;
            }

            public string LongName
            {
                get { return longName; }
            }

            public string ShortName
            {
                get { return shortName; }
            }
        }

        /// <summary>
        /// Entries alternate: an even index holds a name and the next odd index holds its code. The
        /// length must stay even, or the i + 1 reads in the loops below run past the end. The
        /// District of Columbia is included, giving 51 pairs.
        /// </summary>
        private static readonly string[] states =
        {
            "Alabama", "AL", "Alaska", "AK", "Arizona", "AZ", "Arkansas", "AR", "California", "CA", "Colorado", "CO",
            "Connecticut", "CT", "Delaware", "DE", "District of Columbia", "DC", "Florida", "FL", "Georgia", "GA",
            "Hawaii", "HI", "Idaho", "ID", "Illinois", "IL", "Indiana", "IN", "Iowa", "IA", "Kansas", "KS",
            "Kentucky", "KY", "Louisiana", "LA", "Maine", "ME", "Maryland", "MD", "Massachusetts", "MA",
            "Michigan", "MI", "Minnesota", "MN", "Mississippi", "MS", "Missouri", "MO", "Montana", "MT",
            "Nebraska", "NE", "Nevada", "NV", "New Hampshire", "NH", "New Jersey", "NJ", "New Mexico", "NM",
            "New York", "NY", "North Carolina", "NC", "North Dakota", "ND", "Ohio", "OH", "Oklahoma", "OK",
            "Oregon", "OR", "Pennsylvania", "PA", "Rhode Island", "RI", "South Carolina", "SC", "South Dakota", "SD",
            "Tennessee", "TN", "Texas", "TX", "Utah", "UT", "Vermont", "VT", "Virginia", "VA", "Washington", "WA",
            "West Virginia", "WV", "Wisconsin", "WI", "Wyoming", "WY"
        };

        /// <summary>
        /// Builds a new list on each call, in table order, so callers may change it without
        /// touching the table.
        /// </summary>
        public static List<USState> GetStatesList()
        {
            List<USState> list = new List<USState>();
            for (int i = 0; i < states.Length; i += 2)
                list.Add(new USState(states[i], states[i + 1]));
            return list;
        }

        /// <summary>
        /// The two-letter code of a state given by name or code, any case; other text is returned trimmed.
        /// </summary>
        public static string GetStateValue(string state)
        {
            // Trim throws on a null state. Both name and code are compared ordinally, ignoring
            // case, so " new york " and "ny" both give "NY"; the first match in table order wins.
            state = state.Trim();
            for (int i = 0; i < states.Length; i += 2)
                if (string.Equals(states[i], state, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(states[i + 1], state, StringComparison.OrdinalIgnoreCase))
                    return states[i + 1];
            return state;
        }

        /// <summary>
        /// The five-digit zip of "12345-6789" or "123456789"; the text before any dash otherwise.
        /// </summary>
        public static string ParseZip(string zip)
        {
            // With a dash, the result is the text before it, trimmed: " 12345 - 6789" gives
            // "12345". Without a dash, exactly nine characters are cut to the first five. Any
            // other length, including five, is returned as it is, and digits are never checked.
            zip = zip.Trim();
            int dash = zip.IndexOf('-');
            if (dash >= 0)
                return zip.Substring(0, dash).Trim();
            return zip.Length == 9 ? zip.Substring(0, 5) : zip;
        }

        /// <summary>
        /// The plus-4 of "12345-6789" or "123456789"; empty otherwise.
        /// </summary>
        public static string ParsePlus4(string zip)
        {
            // Mirrors ParseZip. With a dash, the result is the trimmed text after it ("12345-6789"
            // gives "6789"). Nine characters without a dash give the last four. Any other text
            // gives empty, for example "12345" or an eight-character entry.
            zip = zip.Trim();
            int dash = zip.IndexOf('-');
            if (dash >= 0)
                return zip.Substring(dash + 1).Trim();
            return zip.Length == 9 ? zip.Substring(5) : string.Empty;
        }
    }
}
