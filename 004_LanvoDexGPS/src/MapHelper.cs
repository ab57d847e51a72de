/*
 * Static helpers that fill a URL template constant, pass it through WebHost, download JSON over
 * HTTP and deserialize it with Newtonsoft. The reply is mapped into DrivingDistance,
 * ReverseGeoCodeDetail or GooglePlaceDetail objects. Google is asked first. When its status is
 * over_query_limit, single-trip distance and reverse geocoding fall back to the async Bing
 * methods, and the multi-destination distance falls back to a straight-line estimate from
 * Distance. The Bing methods read the shared static Bing_Key, so it has to be set before they run.
 * Exceptions raised inside try blocks are caught, and callers get whatever the result object held
 * at that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using System.Threading.Tasks;
using System.Net;
using Newtonsoft.Json;

namespace LanvoDex.GPS
{
    public class MapHelper
    {
        /// <summary>
        /// Each template is run through WebHost before string.Format fills it, so the placeholders
        /// sit in the path and query that WebHost leaves unchanged.
        /// </summary>
        public const string URL_REVERSE_GEOCODE = "https://maps.googleapis.com/maps/api/geocode/json?latlng={0},{1}&sensor=true";
        public const string URL_REVERSE_GEOCODE_BING = "http://dev.virtualearth.net/REST/v1/Locations/{0},{1}?o=json&key={2}";
        public const string URL_DRIVING_DISTANCE = "https://maps.googleapis.com/maps/api/distancematrix/json?origins={0}&destinations={1}&sensor=true";
        
        public const string URL_PLACE_AUTOCOMPLETE = "https://maps.googleapis.com/maps/api/place/autocomplete/json?input={0}&location={1},{2}&radius={3}&sensor=true&key={4}";
        public const string URL_PLACE_DETAIL = "https://maps.googleapis.com/maps/api/place/details/json?reference={0}&sensor=true&key={1}";

        public const string URL_DRIVING_DISTANCE_BING = "http://dev.virtualearth.net/REST/V1/Routes/Driving?o=json&wp.0={0}&wp.1={1}&key={2}";

        public static double MilesToKilometers = 1.609344;
        public static double MilesToNautical = 0.868976242;

        public static decimal MetersToMiles = 0.000621371m;
        public static double KilometersToMiles =0.621371;


        public static string Bing_Key = "";

        /// <summary>
        /// Where PASSENGER_WEB_HOST is set, it takes the place of the scheme and host of a web address.
        /// </summary>
        public static string WebHost(string pURL)
        {
            string lHost = Environment.GetEnvironmentVariable("PASSENGER_WEB_HOST");
            // The pattern matches from the start through the scheme's "//" and the host, up to the
            // next slash, so only the path and query of pURL survive. Trimming the trailing slash
            // from the variable keeps the joined address free of a double slash. The variable is
            // read on each call, so a change takes effect at once.
            return string.IsNullOrEmpty(lHost) ? pURL : System.Text.RegularExpressions.Regex.Replace(pURL, "^[^/]+//[^/]+", lHost.TrimEnd('/'));
        }
        
        public static double Distance(Coordinate coordinate1, Coordinate coordinate2, UnitsOfLength unitsOfLength)
        {
            double theta = coordinate1.LongitudeAsDouble - coordinate2.LongitudeAsDouble;
            // This is the spherical law of cosines, giving the cosine of the central angle between
            // the points. For two points on one meridian, one degree of latitude apart, theta is 0
            // and the sum is cos(1°).
            double dist = Math.Sin(coordinate1.LatitudeAsDouble.ToRadian()) * Math.Sin(coordinate2.LatitudeAsDouble.ToRadian()) + Math.Cos(coordinate1.LatitudeAsDouble.ToRadian()) * Math.Cos(coordinate2.LatitudeAsDouble.ToRadian()) * Math.Cos(theta.ToRadian());
            // Acos needs its argument within [-1, 1]; for identical points rounding can push the
            // sum slightly above 1, so it is clamped there rather than yield NaN.
            dist = Math.Acos(Math.Max(-1, Math.Min(1, dist)));
            dist = dist.ToDegree();
            // The angle in degrees times 60 gives nautical miles, one per minute of arc, and times
            // 1.1515 gives statute miles. The one-degree example gives 69.09 miles, or about
            // 111.19 km after the kilometer factor.
            dist = dist * 60 * 1.1515;
            // Any unit other than Kilometer or NauticalMiles returns the miles value unconverted.
            if (unitsOfLength == UnitsOfLength.Kilometer)
            {
                dist = dist * MilesToKilometers;
            }
            else if (unitsOfLength == UnitsOfLength.NauticalMiles)
            {
                dist = dist * MilesToNautical;
            }
            return dist;
        }

        public static DrivingDistance DrivingDistance(Coordinate pStart, Coordinate pEnd)
        {
            string lStart = string.Format("{0}, {1}", pStart.Latitude, pStart.Longitude);
            string lEnd = string.Format("{0},{1}", pEnd.Latitude, pEnd.Longitude);
            string lURL = string.Format(WebHost(URL_DRIVING_DISTANCE), lStart, lEnd);

            DrivingDistance lDistance = new DrivingDistance();
            
            try
            {
                string lResult = "";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(lURL);
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    lResult = reader.ReadToEnd();
                }

                
                {
                    DistanceMatrix lMatrix = JsonConvert.DeserializeObject<DistanceMatrix>(lResult);
                    // On over_query_limit, the object from DrivingDistanceBing replaces lDistance,
                    // so the result carries only Distance and TravelTime, with no addresses.
                    if (lMatrix.status.Equals("over_query_limit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Blocks on the async Bing call, run on the thread pool so that its
                        // continuation does not need this thread (e.g. the UI thread).
                        lDistance = Task.Run(() => DrivingDistanceBing(pStart,pEnd)).Result;                        
                    }
                    else
                    {
                     
                        // Only the text before the first comma of the origin address is kept, so
                        // "A, B, C" becomes "A"; the destination address is stored whole.
                        lDistance.PickUpAddress = lMatrix.origin_addresses[0].Split(',')[0];
                        // With no destination address, only PickUpAddress is set, and Distance and
                        // TravelTime stay 0.
                        if (lMatrix.destination_addresses.Count > 0)
                        {
                            lDistance.DropOffAddress = lMatrix.destination_addresses[0];
                            // Element 0 of row 0 is the single origin-destination pair. The
                            // duration in seconds divided by 60 gives minutes, and the distance in
                            // meters times MetersToMiles gives miles, so 16093 m becomes about
                            // 10.00 miles.
                            lDistance.TravelTime = lMatrix.Rows[0].elements[0].duration.value / 60;
                            lDistance.Distance = lMatrix.Rows[0].elements[0].distance.value * MetersToMiles;
                        }
                     }
                }
            }
            catch (Exception ex)
            {
            }

            return lDistance ;
        }

        /// <summary>
        /// Sums TravelDistance and TravelDuration over every resource set, resource and route leg
        /// of the Bing route reply. The download sits before the try block, so a network failure
        /// surfaces as a faulted task. Only parsing and summing errors are caught, and they leave
        /// both values at 0.
        /// </summary>
        public static async Task<DrivingDistance> DrivingDistanceBing(Coordinate pStart, Coordinate pEnd)
        {
            string lStart = string.Format("{0}, {1}", pStart.Latitude, pStart.Longitude);
            string lEnd = string.Format("{0}, {1}", pEnd.Latitude, pEnd.Longitude);
            string lURL = string.Format(WebHost(URL_DRIVING_DISTANCE_BING), lStart, lEnd, Bing_Key);

            using WebClient client = new WebClient();

            Uri uri = new Uri(lURL);
            string lResult = await client.DownloadStringTaskAsync(uri);

            DrivingDistance lDistance = new DrivingDistance();
            try
            {

                BingDistanceDetail lObj = JsonConvert.DeserializeObject<BingDistanceDetail>(lResult);

                // The distance sum is multiplied by KilometersToMiles, so legs of 10 and 6.09 km
                // give 16.09 × 0.621371 ≈ 10.00 miles. The duration sum is divided by 60, taking
                // seconds to minutes.
                lDistance.Distance = (decimal)((lObj.resourceSets.Select(p => p.resources.Sum(q => q.routeLegs.Sum(r => r.TravelDistance)))).ToList().Sum() * KilometersToMiles);
                lDistance.TravelTime = (decimal)((lObj.resourceSets.Select(p => p.resources.Sum(q => q.routeLegs.Sum(r => r.TravelDuration)))).ToList().Sum() / 60);                

            }
            catch (Exception ex)
            { 
            
            }



            return lDistance;
        }


        public static List<DrivingDistance> DrivingDistance(Coordinate pStart, List<Coordinate> pEndList)
        {
            string lStart = string.Format("{0}, {1}", pStart.Latitude, pStart.Longitude);
            // Destinations are joined with "|", so one request covers the whole list and reply
            // element i lines up with pEndList[i].
            List<string> lDestination = pEndList.Select(p => string.Format("{0}, {1}", p.Latitude, p.Longitude)).ToList();
            string lEnd = string.Join("|", lDestination.ToArray());
            string lURL = string.Format(WebHost(URL_DRIVING_DISTANCE), lStart, lEnd);

            List<DrivingDistance> lDistances = new List<DrivingDistance>(); 
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(lURL);
                string lResult = "";
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    lResult = reader.ReadToEnd();
                }

                
                {
                    DistanceMatrix lMatrix = JsonConvert.DeserializeObject<DistanceMatrix>(lResult);
                    // Over the query limit, each destination gets a straight-line distance in
                    // miles and a travel time that assumes 30 mph: 15 miles gives (15/30) × 60 =
                    // 30 minutes. No addresses are set.
                    if (lMatrix.status.Equals("over_query_limit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        foreach (var item in pEndList)
                        {
                            DrivingDistance lDistance = new DrivingDistance();
                            lDistance.Distance = (decimal)Distance(pStart, item, UnitsOfLength.Miles);
                            lDistance.TravelTime = (lDistance.Distance/30)*60;
                            lDistances.Add(lDistance);
                        }
                    }
                    else
                    {

                        for (int i = 0; i < pEndList.Count; i++)
                        {
                            DrivingDistance lDistance = new DrivingDistance();
                            // If the reply has no origin address, a zero-valued entry is still
                            // added, so the list keeps one entry per destination, in order.
                            if (lMatrix.origin_addresses.Count > 0)
                            {
                                lDistance.PickUpAddress = lMatrix.origin_addresses[0].Split(',')[0];
                                lDistance.DropOffAddress = lMatrix.destination_addresses[i];
                                lDistance.TravelTime = lMatrix.Rows[0].elements[i].duration.value / 60;
                                lDistance.Distance = lMatrix.Rows[0].elements[i].distance.value * MetersToMiles;
                            }

                            lDistances.Add(lDistance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // A failure before the loop gives an empty list; a failure partway through keeps the
            // entries already added.
            return lDistances;
        }

        public static ReverseGeoCodeDetail ReverseGeoCode(decimal pLat, decimal pLng)
        {
            ReverseGeoCodeDetail lCodeDetail = new ReverseGeoCodeDetail();
            try
            {
                Uri lURI = new Uri(string.Format(WebHost(URL_REVERSE_GEOCODE), pLat, pLng));
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(lURI);
                string lResult = "";
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    lResult = reader.ReadToEnd();
                }

                // The deserialized reply replaces the empty detail and is what comes back if the
                // status check below throws.
                lCodeDetail = JsonConvert.DeserializeObject<ReverseGeoCodeDetail>(lResult);

                if (lCodeDetail.status.Equals("over_query_limit", StringComparison.InvariantCultureIgnoreCase))
                {
                    lCodeDetail = Task.Run(() => ReverseGeoCodeUsingBing(pLat, pLng)).Result;
                }
            }
            catch (Exception ex)
            { 
            
            }
            return lCodeDetail;
        }

        /// <summary>
        /// Uses bing
        /// </summary>
        /// <param name="pLat"></param>
        /// <param name="pLng"></param>
        /// <returns></returns>
        public static async Task<ReverseGeoCodeDetail> ReverseGeoCodeUsingBing(decimal pLat, decimal pLng)
        {
            ReverseGeoCodeDetail lCodeDetail = new ReverseGeoCodeDetail();
            try
            {
                Uri lURI = new Uri(string.Format(WebHost(URL_REVERSE_GEOCODE_BING), pLat, pLng, Bing_Key));
                
                WebClient client = new WebClient();
                string lResult = await client.DownloadStringTaskAsync(lURI);

                BingReverseGeoCodeDetail lCodeDetailBing = JsonConvert.DeserializeObject<BingReverseGeoCodeDetail>(lResult);
                // Only the first resource of the first resource set is used. An empty set list, or
                // a null or empty resource list, leaves the detail without results.
                if (lCodeDetailBing != null && lCodeDetailBing.resourceSets.Count > 0 && lCodeDetailBing.resourceSets[0].resources != null && lCodeDetailBing.resourceSets[0].resources.Count > 0)
                {
                    // Bing's address is rebuilt as one Google-style result whose components carry
                    // Google type tags, so code reading that layout can use it unchanged. The
                    // whole addressLine goes into the route component, and no street_number is
                    // made.
                    ReverseGeoCodeDetail.Result lResGoogle = new ReverseGeoCodeDetail.Result();
                    lResGoogle.types.Add("street_address");
                    AddressComponents lA = new AddressComponents();
                    lA.long_name = lCodeDetailBing.resourceSets[0].resources[0].address.addressLine;
                    lA.types.Add("route");
                    lResGoogle.address_components.Add(lA);

                    lA = new AddressComponents();
                    lA.long_name = lCodeDetailBing.resourceSets[0].resources[0].address.locality;
                    lA.types.Add("locality");
                    lResGoogle.address_components.Add(lA);

                    lA = new AddressComponents();
                    // The region goes into short_name, the field GooglePlaceDetail.State reads for
                    // this tag.
                    lA.short_name = lCodeDetailBing.resourceSets[0].resources[0].address.adminDistrict;
                    lA.types.Add("administrative_area_level_1");
                    lResGoogle.address_components.Add(lA);

                    lA = new AddressComponents();
                    lA.long_name = lCodeDetailBing.resourceSets[0].resources[0].address.countryRegion;
                    // Only these three names get a short code; any other country leaves short_name
                    // unset. A missing countryRegion makes Equals throw, so the catch logs it and
                    // the detail returns without a result.
                    if (lA.long_name.Equals("United States", StringComparison.InvariantCultureIgnoreCase)) lA.short_name = "US";
                    if (lA.long_name.Equals("Canada", StringComparison.InvariantCultureIgnoreCase)) lA.short_name = "CA";
                    if (lA.long_name.Equals("Mexico", StringComparison.InvariantCultureIgnoreCase)) lA.short_name = "MX";                    
                    lA.types.Add("country");
                    lResGoogle.address_components.Add(lA);

                    lA = new AddressComponents();
                    lA.long_name = lCodeDetailBing.resourceSets[0].resources[0].address.postalCode;
                    lA.types.Add("postal_code");
                    lResGoogle.address_components.Add(lA);

                    lCodeDetail.results.Add(lResGoogle);
                }

            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one writes the failure message to the console.
                Console.WriteLine("Reverse GeoCode Bing: " + ex.Message);
            }
            return lCodeDetail;
        }


        /// <summary>
        /// To Place Detail - Pass Place refence no
        /// </summary>
        /// <param name="pReferenceNo"></param>
        /// <param name="pKey"></param>
        /// <returns></returns>
        public static async Task<GooglePlaceDetail> PlaceDetail(string pReferenceNo, string pKey)
        {
            // On failure this empty object is returned; its address getters then see a null result
            // and give empty strings.
            GooglePlaceDetail lCodeDetail = new GooglePlaceDetail();
            try
            {
                // The caller supplies the key here; Bing_Key is not used.
                Uri lURI = new Uri(string.Format(WebHost(URL_PLACE_DETAIL), pReferenceNo, pKey));

                WebClient client = new WebClient();
                string lResult = await client.DownloadStringTaskAsync(lURI);
                lCodeDetail = JsonConvert.DeserializeObject<GooglePlaceDetail>(lResult);
                
            }
            catch (Exception ex)
            { 
                
            }
            return lCodeDetail;
        }




    }
}
