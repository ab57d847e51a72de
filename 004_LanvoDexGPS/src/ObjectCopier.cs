using Newtonsoft.Json;

namespace LanvoDex
{
    public static class ObjectCopier
    {
        /// <summary>
        /// Deep copy made through a JSON round trip.
        /// </summary>
        public static T Clone<T>(T pSource)
        {
            if (pSource == null)
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(pSource), new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }
}
