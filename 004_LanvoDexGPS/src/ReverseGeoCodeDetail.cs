using System;
using System.Collections.Generic;
using System.Linq;

namespace LanvoDex.GPS
{
    /// <summary>
    /// The reverse geocoding response; members are bound by name to the JSON fields.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReverseGeoCodeDetail
    {
        public List<Result> results { get; set; }
        public string status { get; set; }

        /// <summary>
        /// Results start empty, and Component also checks for null, because JSON may set null.
        /// </summary>
        public ReverseGeoCodeDetail()
        {
            results = new List<Result>();
        }

        public class Result
        {
            public List<AddressComponents> address_components { get; set; }
            public string formatted_address { get; set; }
            public Geometry geometry { get; set; }
            public List<string> types { get; set; }

            public Result()
            {
                types = new List<string>();
                address_components = new List<AddressComponents>();
            }
        }

        /// <summary>
        /// Reads only the first result and the first component listing pType. Anything missing
        /// gives "", and the text is trimmed.
        /// </summary>
        private string Component(string pType, bool pShortName)
        {
            if (results == null || results.Count == 0 || results[0].address_components == null)
                return "";
            var lComponent = results[0].address_components.FirstOrDefault(p => p.types.Contains(pType));
            return ((lComponent == null ? null : (pShortName ? lComponent.short_name : lComponent.long_name)) ?? "").Trim();
        }

        public string Street
        {
            // Outer Trim drops the space when a part is missing: "12 Main St", "Main St" or "".
            get { return (Component("street_number", false) + " " + Component("route", false)).Trim(); }
        }

        public string City
        {
            get { return Component("locality", false); }
        }

        public string State
        {
            // State takes the short name; the other parts take the long name.
            get { return Component("administrative_area_level_1", true); }
        }

        public string ZipCode
        {
            get { return Component("postal_code", false); }
        }
    }

    public class AddressComponents
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }

        public AddressComponents()
        {
            types = new List<string>();
        }
    }

    public class Geometry
    {
        public Location location { get; set; }

        public class Location
        {
            public decimal lat { get; set; }
            public decimal lng { get; set; }
        }
    }

    public enum UnitsOfLength
    {
        Miles,
        Kilometer,
        NauticalMiles
    }
}
