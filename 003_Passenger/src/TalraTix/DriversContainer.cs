/*
 * Holds a list of nearby drivers and a list of "key=value" setting strings, and derives a GPS age,
 * a search radius and a network URL from those settings. Each property takes the first entry that
 * starts with its key constant from RidesMapActivity, ignoring case. If Settings is null or no
 * entry matches, the property returns its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvoDex;

namespace TalraTix
{
    public class DriversContainer
    {

        /// <summary>
        /// Last radius read from a matching entry, used when a later read finds a non-numeric
        /// value.
        /// </summary>
        decimal? mSearchRadius;


        public List<RideDriver> LocalDrivers {get; set;}
        public List<string>     Settings { get;set;}
        public int ErrorNo {get;set;}
        public string ErrorMsg {get;set;}

        public DriversContainer()
        {
        }

        public double GPSAge
        {
            get
            {
                double age = 10;


                if ( this.Settings != null )
                {
                    string asvc_settings = Settings.FirstOrDefault(p => p.StartsWith(RidesMapActivity.ASVC_CURRENT_DRIVER_GPS_AGE_SECS, StringComparison.CurrentCultureIgnoreCase));

                    if ( asvc_settings!= null)
                    {
                        // Takes the text between the first and second '=', so "KEY=15" yields
                        // "15".
                        string age_str = asvc_settings.Split(new char[] { '=' })[1];


                        if (StringUtils.IsNumeric(age_str))
                            age = Convert.ToDouble(age_str);
                    }

                }

                if (age == 0)
                    age = 10;

                return (Math.Abs(age));
            }
        }

        public decimal  SearchRadius
        {
            get
            {
                decimal DefSearchRadius = 1;


                if (this.Settings != null)
                {
                    string asvc_settings = Settings.FirstOrDefault(p => p.StartsWith(RidesMapActivity.ASVC_CURRENT_DRIVER_SEARCH_RADIUS, StringComparison.CurrentCultureIgnoreCase));

                    if (asvc_settings != null)
                    {
                        string radius_str = asvc_settings.Split(new char[] { '=' })[1];


                        // Non-numeric text falls back to the cached radius if one exists,
                        // otherwise stays at 1.
                        if (StringUtils.IsNumeric(radius_str))
                            DefSearchRadius = Convert.ToDecimal(radius_str);
                        else if (mSearchRadius.HasValue)
                            DefSearchRadius = mSearchRadius.Value;


                        // Cached only when an entry matched, so a later read can fall back to it.
                        mSearchRadius   = DefSearchRadius;
                    }

                }

                return (DefSearchRadius);
            }
        }


        public string NationalNetworkUrl
        {
            get
            {
                string network_url = "https://api.network.example/PeApi/getNextTaxiDriver";

               if ( Settings != null )
               {
                   string asvc_settings = Settings.FirstOrDefault(p => p.StartsWith(RidesMapActivity.ASVC_NATIONAL_SERVER_CALL_URL, StringComparison.CurrentCultureIgnoreCase));

                   if (asvc_settings != null)
                   {
                       // Split at the first '=' only, so a URL whose query string has '=' stays whole.
                       network_url = asvc_settings.Split(new char[] { '=' }, 2)[1];
                   }
               }

               return (network_url);
            }
        }
    }


}
