using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Passenger;
using Passenger.Utils;
using RestSharp;

namespace TalraTix
{
	/// <summary>
	/// Sends a TalraTix object as JSON to the ride server through AppInfo's helpers and reads the
	/// answer back as a TalraTix object.
	/// </summary>
	internal static class RideService
	{
		internal const string NoAnswer = "The ride server did not answer. Please try again.";

		static readonly object mLock = new object();
		static readonly JsonSerializerSettings mSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

		/// <summary>
		/// Synchronous post. AppInfo's RestClient is shared, so one call at a time sets its address
		/// and runs.
		/// </summary>
		internal static IRestResponse Post(string pService, string pRequest, object pData)
		{
			RestRequest request = new RestRequest(Method.POST);
			request.AddParameter("application/json", JsonConvert.SerializeObject(pData), ParameterType.RequestBody);

			lock (mLock)
			{
				return AppInfo.TeldaTiaWebService(pService, pRequest).Execute(request);
			}
		}

		/// <summary>
		/// Synchronous post for callers that read the response; Data is read from the answer.
		/// </summary>
		internal static IRestResponse<T> Execute<T>(string pService, string pRequest, object pData) where T : class, new()
		{
			RestRequest request = new RestRequest(Method.POST);
			request.AddParameter("application/json", JsonConvert.SerializeObject(pData), ParameterType.RequestBody);

			IRestResponse<T> response;
			lock (mLock)
			{
				response = AppInfo.TeldaTiaWebService(pService, pRequest).Execute<T>(request);
			}
			response.Data = Read<T>(response.Content);
			return response;
		}

		internal static T Post<T>(string pService, string pRequest, object pData) where T : class
		{
			return Read<T>(Post(pService, pRequest, pData).Content);
		}

		internal static async Task<T> PostAsync<T>(string pService, string pRequest, object pData) where T : class
		{
			try
			{
				return Read<T>(await AppInfo.TeldaTiaWebRequestAsync(pService, pRequest, JsonConvert.SerializeObject(pData)));
			}
			catch (Exception e)
			{
				Application.LogIt(e.Message);
				return null;
			}
		}

		/// <summary>
		/// Null when there is no answer or it is not the expected object.
		/// </summary>
		internal static T Read<T>(string pContent) where T : class
		{
			try
			{
				return string.IsNullOrEmpty(pContent) ? null : JsonConvert.DeserializeObject<T>(pContent, mSettings);
			}
			catch (Exception e)
			{
				Application.LogIt(e.Message);
				return null;
			}
		}

		internal static void Populate(string pContent, object pTarget)
		{
			JsonConvert.PopulateObject(pContent, pTarget, mSettings);
		}

		/// <summary>
		/// On the UI thread: hides the wait notice, then shows the server's error (or that no answer
		/// came), or else runs what the caller waits for.
		/// </summary>
		internal static void OnUiThread(object pAnswer, string pErrorMsg, Action pDone)
		{
			Application.MyApplication.RunOnUiThread(() =>
			{
				Application.HidePleaseWait();

				if (pAnswer == null)
					pErrorMsg = NoAnswer;

				if (!string.IsNullOrEmpty(pErrorMsg))
					Application.DisplayAlertMessage("There was a problem", pErrorMsg);
				else if (pDone != null)
					pDone();
			});
		}
	}
}
