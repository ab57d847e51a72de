/*
 * Holds a Google Place Details JSON reply deserialized with Newtonsoft; the property names match
 * the JSON keys. Read-only getters pull address parts out of result.address_components. Each
 * getter picks the first component whose types list holds a given tag, reads long_name or
 * short_name, and returns a trimmed string. It returns an empty string when result or the
 * component list is null or no component matches. ZipCode also falls back to scanning the vicinity
 * text when no postal_code component has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;


namespace LanvoDex.GPS
{
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class GooglePlaceDetail
    {
        public Result result { get; set; }
        public string status { get; set; }
        public class Result
        {
            public List<AddressComponents> address_components { get; set; }
            public Geometry geometry { get; set; }
            public string formatted_address { get; set; }

            public string formatted_phone_number { get; set; }
            public string icon { get; set; }
            public string id { get; set; }
            public string international_phone_number { get; set; }
            public string name { get; set; }
            public decimal rating { get; set; }
            public string reference { get; set; }
            public List<string> types { get; set; }          
            public string url { get; set; }
            public int utc_offset { get; set; }
            public string vicinity { get; set; }
            public string website { get; set; }

            public List<Reviews> reviews { get; set; }


            public class Reviews
            {                
                public List<aspects> aspects { get; set; }
                public string author_name { get; set; }                                
                public string text { get; set; }
                public long time { get; set; }
            }

            public class aspects
            {
                public int rating { get; set; }
                public string type { get; set; }
            }
        }


        public string Street
        {
            get
            {
                string lStreet = "";
                if (result != null && result.address_components != null)
                {
                    // FirstOrDefault yields null when a tag is missing, and concatenation treats
                    // null as empty. With no street_number the value becomes a leading space plus
                    // the route, which the Trim below removes. With neither tag it becomes a
                    // single space, trimmed to "".
                    lStreet = result.address_components.Where(p => p.types.Contains("street_number")).Select(p => p.long_name).FirstOrDefault();
                    lStreet = lStreet + " " + result.address_components.Where(p => p.types.Contains("route")).Select(p => p.long_name).FirstOrDefault();
                }
                return lStreet.Trim();
            }            
        }

        public string City
        {
            get
            {
                string lCity = "";
                if (result != null && result.address_components != null)
                {
                    lCity = result.address_components.Where(p => p.types.Contains("locality")).Select(p => p.long_name).FirstOrDefault();                    
                }
                return (lCity ?? "").Trim();
            }
        }

        public string State
        {
            get
            {
                string lState = "";
                if (result != null && result.address_components != null)
                {
                    // State and Country read short_name, while Street, City and ZipCode read
                    // long_name.
                    lState = result.address_components.Where(p => p.types.Contains("administrative_area_level_1")).Select(p => p.short_name).FirstOrDefault();                
                }
                return (lState ?? "").Trim();
            }
        }

        public string Country
        {
            get
            {
                string lCountry = "";
                if (result != null && result.address_components != null)
                {
                    lCountry = result.address_components.Where(p => p.types.Contains("country")).Select(p => p.short_name).FirstOrDefault();                    
                }
                return (lCountry ?? "").Trim();
            }
        }

        public string ZipCode
        {
            get
            {
                string lZipCode = "";
                if (result != null && result.address_components != null)
                {
                    // Only the first postal_code entry is used; a null long_name there still
                    // counts as empty and sends the code to the vicinity fallback.
                    var lCodes = result.address_components.Where(p => p.types.Contains("postal_code")).Select(p => p.long_name).ToList();
                    if (lCodes != null && lCodes.Count > 0)
                    {
                        lZipCode = lCodes[0];
                    }

                    // The vicinity is split on spaces and walked from the right, so the last
                    // qualifying token wins. In "11111 X 22222" the scan meets 22222 first and
                    // never reaches 11111.
                    if ((StringUtils.IsNullOrEmpty(lZipCode)) && (!StringUtils.IsNullOrEmpty(result.vicinity)))
                    {
                        var lList = result.vicinity.Split(' ').Reverse().ToList();
                        foreach (var item in lList)
                        {
                            // A five-character token that passes StringUtils.IsNumeric is taken as
                            // the code.
                            if ((item.Length == 5) && (StringUtils.IsNumeric(item)))
                            {
                                lZipCode = item;
                                break;
                            }
                            else
                                if ((item.Length == 10) && (item.Substring(5, 1) == "-"))
                                {
                                    // This branch is reached for ten-character tokens with a
                                    // hyphen at index 5, such as 22222-3333. Only the part before
                                    // the hyphen is checked for digits, and the whole token is
                                    // kept.
                                    if (StringUtils.IsNumeric(item.Split('-')[0]))
                                    {
                                        lZipCode = item;
                                        break;
                                    }
                                }

                        }
                    }
                }
                return (lZipCode ?? "").Trim();
            }
        }
    }
}
