using System;
using System.Collections.Generic;

namespace LanvoDex.GPS
{
    /// <summary>
    /// The distance matrix response: one row per origin, one element per destination.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DistanceMatrix
    {
        public List<string> destination_addresses { get; set; }
        public List<string> origin_addresses { get; set; }
        /// <summary>
        /// Rows follow origin_addresses order; each row's elements follow destination_addresses
        /// order.
        /// </summary>
        public List<Row> Rows { get; set; }
        public string status { get; set; }

        public class Row
        {
            public List<Element> elements { get; set; }
        }

        public class Element
        {
            public Value distance { get; set; }
            public Value duration { get; set; }
            /// <summary>
            /// Each element has its own status besides the top-level one.
            /// </summary>
            public string status { get; set; }
        }

        public class Value
        {
            public string text { get; set; }
            /// <summary>
            /// value holds the number, text the same quantity formatted for display.
            /// </summary>
            public int value { get; set; }
        }
    }

    /// <summary>
    /// The Bing route response: distances in kilometres, durations in seconds.
    /// </summary>
    public class BingDistanceDetail
    {
        /// <summary>
        /// Lists absent from the JSON stay null here; no constructor sets a default.
        /// </summary>
        public List<ResourceSet> resourceSets { get; set; }

        public class ResourceSet
        {
            public List<Resource> resources { get; set; }
        }

        public class Resource
        {
            public List<RouteLeg> routeLegs { get; set; }
        }

        /// <summary>
        /// One leg between each pair of waypoints, so one origin and one destination give one leg.
        /// </summary>
        public class RouteLeg
        {
            public double TravelDistance { get; set; }
            public double TravelDuration { get; set; }
        }
    }

    /// <summary>
    /// The Bing locations response.
    /// </summary>
    public class BingReverseGeoCodeDetail
    {
        /// <summary>
        /// Lists absent from the JSON stay null; no constructor sets a default.
        /// </summary>
        public List<ResourceSet> resourceSets { get; set; }

        public class ResourceSet
        {
            public List<Resource> resources { get; set; }
        }

        public class Resource
        {
            /// <summary>
            /// Fields the response omits stay null.
            /// </summary>
            public Address address { get; set; }
        }

        public class Address
        {
            public string addressLine { get; set; }
            public string adminDistrict { get; set; }
            public string countryRegion { get; set; }
            public string locality { get; set; }
            public string postalCode { get; set; }
        }
    }
}
