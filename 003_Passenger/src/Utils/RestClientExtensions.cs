/*
 * Turns RestSharp's callback-style ExecuteAsync into an awaitable Task<string> that yields the
 * response body text.
 */
using System;
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.Telephony;
using RestSharp;
using Newtonsoft.Json;
using Java.Net;
using System.Threading.Tasks;
using Android.Net;
using Android;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using RestSharp.Deserializers;
using Exception = System.Exception;

namespace Passenger.Utils
{
    public static class RestClientExtensions
    {
        public static Task<string> GetResponseContentAsync(this RestClient pClient, RestRequest pRequest)
        {
            var tcs = new TaskCompletionSource<string>();

            pClient.ExecuteAsync(pRequest, response =>
                                           {
                                               // The task completes only when this callback runs,
                                               // and it carries only the raw content string, so the
                                               // status code and headers are not passed to the
                                               // caller.
                                               tcs.SetResult(response.Content);
                                           });

            // This returns at once, before the request finishes; awaiting it waits for the
            // callback above.
            return tcs.Task;
        }
    }
}
