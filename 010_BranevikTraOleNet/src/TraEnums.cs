namespace Branevik.TraOleNet
{
    /// <summary>
    /// The parts of an address in a report.
    /// </summary>
    public enum TraAddressPart
    {
        Street,
        City,
        State,
        Zip
    }

    /// <summary>
    /// A column of the comparable grid: the subject's or a comparable's.
    /// </summary>
    public enum TraAddressType
    {
        Subject,
        Comp
    }

    /// <summary>
    /// The kinds of comparable a report's grids hold.
    /// </summary>
    public enum TraComparableType
    {
        Sale,
        Rental,
        Listing
    }

    /// <summary>
    /// The kinds of comparable a map label names; Comparable is one of no particular kind.
    /// </summary>
    public enum ComparableType
    {
        Comparable,
        Foreclosure,
        Listing,
        Rental,
        Sale
    }

    /// <summary>
    /// The rows of the comparable grid.
    /// </summary>
    public enum CompDataItem
    {
        Address1,
        Address2,
        Proximity,
        SalePrice,
        DataSource,
        VerificationSource,
        DateOfSale,
        ActualAge,
        LotSize,
        Gla,
        TotalRoomCount,
        AboveGradeRoomCount,
        BedroomCount,
        BathCount,
        PriorSalePrice,
        PriorSaleRecordingDate,
        PriorSaleDataSource,
        PriorSaleEffectiveDate
    }

    public static class TraAddressHelper
    {
        public static string GetAddressTypeLabelString(TraAddressType type)
        {
            return type == TraAddressType.Subject ? "Subject" : "Comparable";
        }

        /// <summary>
        /// The heading TRA gives a comparable of that kind, e.g. "Comparable Sale".
        /// </summary>
        public static string GetTraComparableTypeLabelString(TraComparableType type)
        {
            return "Comparable " + type;
        }

        /// <summary>
        /// A label's heading for a comparable of that kind, e.g. "Comparable Sale"; "Comparable" alone for no kind.
        /// </summary>
        public static string GetComparableTypeLabelString(ComparableType type)
        {
            return type == ComparableType.Comparable ? "Comparable" : "Comparable " + type;
        }

        public static TraComparableType[] GetAllTraComparableTypes()
        {
            return (TraComparableType[])System.Enum.GetValues(typeof(TraComparableType));
        }
    }
}
