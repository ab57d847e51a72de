/*
 * Plain data classes: a status string plus a list of predictions, each carrying text, identifiers,
 * type strings, and lists of matched spans and terms positioned by integer offsets.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;



namespace Passenger.Utils
{
	public class GooglePlaces
	{
		public string status { get; set; }
		
		
		
		public List<Predictions> predictions {get;set;}


		public class Predictions
		{
			public string description { get; set; }
			public string id { get; set; }
			public string reference { get; set; }
			public List<MatchedSubStrings> matched_substrings { get; set; }
			public List<Terms> terms { get; set; }
			public List<string> types { get; set; }

		}

		/// <summary>
		/// A span given by start offset and length; offset 3 with length 4 covers characters 3 to
		/// 6.
		/// </summary>
		public class MatchedSubStrings
		{
			public int length { get; set; }
			public int offset { get; set; }
		}

		public class Terms
		{
			public string value { get; set; }
			public int offset { get; set; }
		}
	}
}
