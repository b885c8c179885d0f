/*
 * Turns raw FIS report strings into text ready for the report, and fills nulls in the service
 * result. MakeStringDataNonNull walks the assessment info, each comparable sale and its prior
 * sales, and the transfer history, and uses reflection to replace null string properties with
 * empty strings. The Parse helpers call Trim on their input, which would throw on null. Those
 * helpers map blanks, zeros, YYYYMMDD dates, four-digit years and 16-character census strings to
 * display text, and ParseDate and ParseActualAge are built on TryParseDate and TryParseYear. Prior
 * sale price and date both come from one scan that keeps the latest recording date it can parse.
 */
using System;
using System.Text;
using Branevik.FisProxyClient.FisService;

namespace Branevik.TelneLor
{
    public static class FisDataParser
    {
        /// <summary>
        /// Ensures that null public string properties of the object are set to
        /// String.Empty instead of null.
        /// </summary>
        private static void SetPublicNullStringsToEmpty(Type objType, object obj)
        {
            // GetProperties with no flags returns public properties only, so private and protected
            // strings keep their nulls.
            System.Reflection.PropertyInfo[] properties = objType.GetProperties();
            Type stringType = typeof(System.String);
            string data;
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                // Only properties with both a getter and a setter, typed exactly as string, are
                // touched, and any value already set is left alone.
                if (property.CanRead && property.CanWrite && property.PropertyType.Equals(stringType))
                {
                    data = (string)property.GetValue(obj, null);
                    if (data == null)
                    {
                        property.SetValue(obj, string.Empty, null);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that null public string properties in the FIS
        /// data are set to String.Empty instead of null.
        /// </summary>
        public static void MakeStringDataNonNull(GetFisDataResult resultData)
        {
            // ReportResult itself is used without a null check, so it must be present; only the
            // nested sections below are optional.
            ReportResult results = resultData.ReportResult;

            AssessmentInfo info = results.AssessmentInfo;
            if (info != null)
            {
                SetPublicNullStringsToEmpty(typeof(AssessmentInfo), info);
            }

            ComparableSale[] sales = results.ComparableSales;
            if (sales != null)
            {
                foreach (ComparableSale sale in sales)
                {
                    SetPublicNullStringsToEmpty(typeof(ComparableSale), sale);
                    // The sale is normalized first and then its own PriorSales array, which is the
                    // only nested array handled.
                    if (sale.PriorSales != null)
                    {
                        foreach (PriorSale priorSale in sale.PriorSales)
                        {
                            SetPublicNullStringsToEmpty(typeof(PriorSale), priorSale);
                        }
                    }
                }
            }

            Transfer[] transfers = results.TransferHistory;
            if (transfers != null)
            {
                foreach (Transfer transfer in transfers)
                {
                    SetPublicNullStringsToEmpty(typeof(Transfer), transfer);
                }
            }
        }

        /// <summary>
        /// Removes zeros that should be blank.
        /// </summary>
        public static string RemoveMeaninglessZeros(string data)
        {
            data = data.Trim();
            // Only an exact "0" after trimming becomes blank; "00" or "0.0" are returned
            // unchanged.
            if (data.Equals("0"))
            {
                return string.Empty;
            }
            return data;
        }

        /// <summary>
        /// Adds the word " miles" to the end of numeric values in proximity 
        /// data reported from Fidelity.  Returns the paramter passed in for 
        /// non-numeric values.
        /// </summary>
        public static string ParseProximity(string data)
        {
            data = data.Trim();
            double prox;
            bool numeric = double.TryParse(data, out prox);
            if (numeric)
            {
                // The parsed double is formatted again, so " 1.50 " becomes "1.5 miles", not "1.50
                // miles".
                return prox + " miles";
            }
            return data;
        }

        /// <summary>
        /// Formats an APN data retrieved from Fidelity in a slightly more 
        /// readable format.
        /// </summary>
        public static string ParseCompApn(string data)
        {
            data = data.Trim();
            // A blank APN returns empty text, not a bare "APN# " prefix.
            if (data.Length > 0)
            {
                return "APN# " + data;
            }
            return string.Empty;
        }

        public static string ParseActualAge(string data, DateTime dateOfValue)
        {
            data = data.Trim();
            int yearBuilt;
            bool success = TryParseYear(data, out yearBuilt);
            if (success)
            {
                // Age is a plain year difference: built ten years before the value date gives
                // "A10", while the same year or a later year gives "New". Any input that is not a
                // four-character number gives empty text.
                int age = dateOfValue.Year - yearBuilt;
                if (age > 0)
                {
                    return String.Format("A{0}", age);
                }
                return "New";
            }
            return string.Empty;
        }

        public static string ParseDate(string data)
        {
            data = data.Trim();
            bool zeroDay;
            bool zeroMonth;
            DateTime result;
            // TryParseDate only reports zero month or zero day on success, so result is valid
            // whenever zeroDay is true.
            bool success = TryParseDate(data, out result, out zeroMonth, out zeroDay);
            // A zero month returns the raw digits, because the month was replaced by 1 and can't
            // be shown. A zero day shows only month and year, as with YYYYMM00. A full date uses
            // the current culture's short date format, and unparseable text is returned as it
            // came.
            if (zeroMonth)
            {
                return data;
            }
            if (zeroDay)
            {
                return result.ToString("MM/yyyy");
            }
            if (success)
            {
                return result.ToShortDateString();
            }
            return data;
        }

        public static bool TryParseYear(string data, out int year)
        {
            data = data.Trim();
            // Exactly four characters after trimming are needed, so a two-digit year fails and
            // year is set to 0.
            if (data.Length == 4)
            {
                return int.TryParse(data, out year);
            }
            year = 0;
            return false;
        }

        public static bool TryParseDate(string data, out DateTime result, out bool zeroMonth, out bool zeroDay)
        {
            data = data.Trim();
            // Only an exactly 8-character YYYYMMDD string is parsed, and any other length goes
            // straight to the failure path.
            if (data.Length == 8)
            {
                //YYYYMMDD
                string yearString = data.Substring(0, 4);
                string monthString = data.Substring(4, 2);
                string dayString = data.Substring(6, 2);
                int year, month, day;
                bool yParsed = int.TryParse(yearString, out year);
                bool mParsed = int.TryParse(monthString, out month);
                bool dParsed = int.TryParse(dayString, out day);

                // The zero flags are set before validation, so a failed month parse (month stays
                // 0) also sets zeroMonth. The failure path below clears both flags again.
                zeroMonth = (month == 0);
                zeroDay = (day == 0);
                if (zeroMonth)
                {
                    // A zero month or day is replaced by 1 so the checks and the DateTime
                    // constructor accept it, and the flags tell callers which part was made up.
                    month = 1;
                }
                if (zeroDay)
                {
                    day = 1;
                }

                //start with validation
                if (yParsed && mParsed && dParsed)
                {
                    // The month range is checked before DaysInMonth is called, which matters
                    // because DaysInMonth throws for a month outside 1 to 12. The && stops at the
                    // first failure.
                    if (year > 0 && year < 4000 && (month >= 1 && month <= 12) && (day >= 1 && day <= DateTime.DaysInMonth(year, month)))
                    {
                        //good date
                        result = new DateTime(year, month, day);
                        return true;
                    }
                }
            }
            // On failure result is MinValue and both flags are false, whatever was parsed partway.
            result = DateTime.MinValue;
            zeroMonth = false;
            zeroDay = false;
            return false;
        }

        public static string ParseLotSize(string size, string units)
        {
            //some counties return a numeric value with size and an alpha for units
            size = RemoveMeaninglessZeros(size);
            units = units.Trim();
            if (size.Length > 0)
            {
                return size + " " + units;
            }
            return string.Empty;
        }

        public static string ParsePool(string data)
        {
            data = data.Trim();
            if (data.Length == 0)
            {
                // A blank pool field is shown as "No", and any other text is passed through.
                return "No";
            }
            return data;
        }

        public static string ParseAddress2(string city, string state, string zip, string plus4)
        {
            city = city.Trim();
            state = state.Trim();
            zip = zip.Trim();
            plus4 = plus4.Trim();
            StringBuilder sb = new StringBuilder();
            // With city "Springfield", state "IL", zip "62701" and plus4 "1234" this gives
            // "Springfield, IL 62701-1234". A city with no state is followed by a single space,
            // and plus4 is dropped when there is no zip.
            if (city.Length > 0)
            {
                sb.Append(city);
                if (state.Length > 0)
                {
                    sb.Append(", ");
                }
                else
                {
                    sb.Append(" ");
                }
            }
            if (state.Length > 0)
            {
                sb.Append(state);
                if (zip.Length > 0)
                {
                    //space expected (not expected in address 1)
                    sb.Append(" ");
                }
            }
            if (zip.Length > 0)
            {
                sb.Append(zip);
                if (plus4.Length > 0)
                {
                    sb.AppendFormat("-{0}", plus4);
                }
            }

            return sb.ToString();
        }

        public static void ParseCensusTractAndFips(string unparsedData, out string censusTract, out string fips)
        {
            unparsedData = unparsedData.Trim();
            // In the 16-character layout the first 5 characters are the FIPS code, the next 7 are
            // the tract, and the last 4 are ignored. Any other length yields two empty strings.
            if (unparsedData.Length == 16)
            {
                string tract7 = unparsedData.Substring(5, 7);
                // Leading zeros are dropped first; fewer than three characters left can hold no
                // ".00" suffix, so the tract is kept whole.
                string tract6 = tract7.TrimStart(new char[] { '0' });
                int shaveStart = Math.Max(0, tract6.Length - 3);
                string primary = tract6.Substring(0, shaveStart);
                string sub = tract6.Substring(shaveStart);
                // Example: tract7 "0012.00" trims to "12.00", shaveStart is 2, sub is ".00", so
                // the tract is "12". "0012.34" keeps "12.34".
                if (sub.Equals(".00"))
                {
                    censusTract = primary;
                }
                else
                {
                    censusTract = tract6;
                }
                fips = unparsedData.Substring(0, 5);
            }
            else
            {
                censusTract = string.Empty;
                fips = string.Empty;
            }
        }

        /// <summary>
        /// Each of the two public wrappers runs the full prior-sale scan and throws away one of its
        /// outputs.
        /// </summary>
        public static string ParseCompPriorSalePrice(PriorSale[] sales)
        {
            string price;
            string recordingDate;
            ParseCompPriorSale(sales, out price, out recordingDate);
            return price;
        }

        public static string ParseCompPriorSaleRecordingDate(PriorSale[] sales)
        {
            string price;
            string recordingDate;
            ParseCompPriorSale(sales, out price, out recordingDate);
            return recordingDate;
        }

        private static void ParseCompPriorSale(PriorSale[] sales, out string salePrice, out string recordingDate)
        {
            salePrice = string.Empty;
            recordingDate = string.Empty;
            if (sales != null && sales.Length > 0)
            {
                // Starting from MinValue with a strict > comparison, ties keep the earlier array
                // entry. Entries whose date fails to parse are skipped, and each RecordingDate
                // must be non-null because it is trimmed.
                DateTime mostRecent = DateTime.MinValue;
                foreach (PriorSale sale in sales)
                {
                    DateTime current;
                    bool zeroMonth, zeroDay;
                    bool parsed = TryParseDate(sale.RecordingDate, out current, out zeroMonth, out zeroDay);
                    if (parsed && current > mostRecent)
                    {
                        mostRecent = current;
                        salePrice = sale.SalePrice;
                        // The date goes through ParseDate, so a zero-day recording is compared as
                        // day 1 but shown as MM/yyyy.
                        recordingDate = ParseDate(sale.RecordingDate);
                    }
                }
            }
        }
    }
}
