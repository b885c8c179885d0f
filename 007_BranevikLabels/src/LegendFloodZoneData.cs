/*
 * Holds the eleven text fields of one flood zone determination, each set once in the constructor
 * and read-only afterwards. Instances are compared and hashed by the values of those fields, so
 * two separately built objects with the same strings count as equal.
 */
using System;

namespace Branevik.Labels
{
    /// <summary> Immutable object holding the flood zone data for rendering a map. </summary>
    public class LegendFloodZoneData
    {
        /// <summary>
        /// Each field is a readonly string taken as passed to the constructor, with no checking, so
        /// any of them may be empty or null.
        /// </summary>
        public readonly string CommunityName;
        public readonly string Community;
        public readonly string Sfha;
        public readonly string Within250Feet;
        public readonly string Zone;
        public readonly string PanelNumber;
        public readonly string PanelDate;
        public readonly string Fips;
        public readonly string CensusTract;
        public readonly string Longitude;
        public readonly string Latitude;

        /// <summary> required default override, since Equals was overridden </summary>
        public override int GetHashCode()
        {
            // Hashes the fields that Equals compares, so equal-by-value instances hash alike.
            int hash = 0;
            foreach (string field in new string[] { CommunityName, Community, Sfha, Within250Feet, Zone, PanelNumber, PanelDate, Fips, CensusTract, Longitude, Latitude })
            {
                // Multiplies the running hash by 31 before adding each field's hash, so field
                // order matters. A null field adds 0, and overflow wraps in the default unchecked
                // context.
                hash = hash * 31 + (field == null ? 0 : field.GetHashCode());
            }
            return hash;
        }

        /// <summary> Compares this object to another for equality by value </summary>
        public override bool Equals(object obj)
        {
            LegendFloodZoneData compareTo = obj as LegendFloodZoneData;
            // Returns false for null or for an object of another type, and true for the same
            // reference; otherwise all eleven fields must match. PanelDate is compared with static
            // String.Equals, which accepts null on either side.
            return compareTo == null ? false :
                object.ReferenceEquals(this, compareTo) ? true :
                this.CommunityName.Equals(compareTo.CommunityName) &&
                this.Community.Equals(compareTo.Community) &&
                this.Sfha.Equals(compareTo.Sfha) &&
                this.Within250Feet.Equals(compareTo.Within250Feet) &&
                this.Zone.Equals(compareTo.Zone) &&
                this.PanelNumber.Equals(compareTo.PanelNumber) &&
                String.Equals(this.PanelDate, compareTo.PanelDate) &&
                this.Fips.Equals(compareTo.Fips) &&
                this.CensusTract.Equals(compareTo.CensusTract) &&
                this.Longitude.Equals(compareTo.Longitude) &&
                this.Latitude.Equals(compareTo.Latitude);
        }

        public LegendFloodZoneData(string communityName, 
            string community, 
            string sfha, 
            string within250Feet, 
            string zone, 
            string panelNumber, 
            string panelDate, 
            string fips, 
            string censusTract, 
            string longitude, 
            string latitude)
        {
	        CommunityName = communityName; 
	        Community = community; 
	        Sfha = sfha;
	        Within250Feet = within250Feet; 
	        Zone = zone; 
	        PanelNumber = panelNumber; 
	        PanelDate = panelDate;
	        Fips = fips; 
	        CensusTract = censusTract; 
	        Longitude = longitude; 
	        Latitude = latitude;
        }
    }
}
