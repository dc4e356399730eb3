/*
 * Posts JSON to fixed LORVOLIX endpoints through an injected HttpClient. Every public call goes
 * through PostInternal. PostInternal builds the body with MakeContent, which adds a token from
 * ApiService for the current ClientId, and throws when the status is not a success. ClientId comes
 * from the user's claims at construction and must be non-empty before the first call.
 * ListContainers and GetLabelsForSample also deserialize the response body into a caller-chosen
 * type.
 */
using System.IO;
using System.Net.Http;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Security.Claims;
using System.Net.Sockets;

using WebPortal.Types;

using Newtonsoft.Json;

namespace WebPortal.Services
{
    /// <summary>
    /// Can be used to issue HTTP API calls against LORVOLIX
    /// </summary>
    /// <remarks>HttpClient handling</remarks>
	/// The extra optimization here are done...:
	///	HttpClient is intended to be instantiated once and re-used throughout the life of an application.
	///	http://www.aspnetmonsters.com/2016/07/2016-07-17-httpclientwrong/
	///	Do not re-organise the pattern if you don't understand the consequences
    public class LorvolixHttpClient
    {
        private readonly ApiService api;
        private readonly HttpClient http;

        public string ClientId { get; set; }

        public LorvolixHttpClient( ApiService api_, HttpClient http_, ClaimsPrincipal user_ )
        {
            api = api_;
            http = http_;

            // ClientId has no initializer, so this is effectively a plain assignment. A null user
            // or a missing claim leaves it null, and it must then be set through the setter before
            // any request, because MakeContent reads it on every call.
            ClientId ??= user_?.GetClientId();
        }

        /// <summary>
        /// The endpoint strings are relative, so HttpClient resolves them against its BaseAddress;
        /// without one, PostAsync throws.
        /// </summary>
        public async Task NotifyAboutNewPatient ( object payload_ ) => await PostInternal ( "patients/create", payload_ );
        public async Task NotifyAboutModifyPatient ( object payload_ ) => await PostInternal ( "patients/update", payload_ );
        public async Task CancelOrder ( object payload_ ) => await PostInternal( "patients/order/cancel", payload_ );
        public async Task UpdateContainers<T> ( object payload_ ) => await PostInternal ( "sample/containers/update", payload_ );
        public async Task NotifyAboutNewInsuranceCompany ( object payload_ ) 
        {
            var resp = await PostInternal( "insurance/create", payload_ );

            // No further processing is required at the moment...
        }

        public async Task <T> ListContainers <T> ( object payload_ )
        {
            var resp = await PostInternal( "sample/containers/list", payload_ );
			// Deserializes straight from the response stream with a default JsonSerializer rather
			// than first reading the whole body into a string.
			using var stm = await resp.Content.ReadAsStreamAsync ();		
			using var sr = new StreamReader ( stm );
			using var jtr = new JsonTextReader ( sr );
            var js = new JsonSerializer();
            return js.Deserialize <T> ( jtr );
        }

        public async Task <T> GetLabelsForSample <T> ( object payload_ )
        {
            var resp = await this.PostInternal ( "sample/labels/list", payload_ );
			using var stm = await resp.Content.ReadAsStreamAsync ();		
			using var sr = new StreamReader ( stm );
			using var jtr = new JsonTextReader ( sr );
            var js = new JsonSerializer();
            return js.Deserialize <T> ( jtr );
        }

        private async Task <StringContent> MakeContent ( object payload_ )
        {
            // Debug.Assert runs only in debug builds. In release builds an empty or null ClientId
            // passes through to GenerateLorvolixAuthToken unchecked.
            Debug.Assert ( !string.IsNullOrEmpty ( ClientId ) );

            var json = string.Empty;

			// A string payload is sent unchanged as the JSON body, so "{\"a\":1}" goes out as-is
			// rather than being quoted again. Null gives an empty body, and any other object is
			// serialized.
			if ( payload_ is string )
				json = ( string ) payload_;
            else if ( payload_ != null )
				json = JsonConvert.SerializeObject ( payload_ );

			var content = new StringContent ( json, System.Text.Encoding.UTF8, "application/json" );
			// The token is generated afresh for each request and travels as a content header next
			// to the UTF-8 JSON content type.
			content.Headers.Add ( "X-LORVOLIX-TOKEN", await api.GenerateLorvolixAuthToken ( ClientId ) );

            return content;
        }

        private async Task <HttpResponseMessage> PostInternal ( string endpoint_, object payload_)
        {
            try
            {
                var content = await MakeContent ( payload_ );
				var resp = await http.PostAsync ( endpoint_, content );
                // IsSuccessStatusCode is true for 200–299. Any other status throws a plain
                // Exception that names only the endpoint, not the status. That exception is not an
                // HttpRequestException, so the catch below lets it pass unchanged.
                if ( !resp.IsSuccessStatusCode )
                    throw new System.Exception("Error calling LORVOLIX: " + endpoint_);

                return resp;
            }
            catch ( HttpRequestException ex ) when ( ex.InnerException is SocketException sx )
            {
                // Only socket-level failures are converted. A refused connection gets a fixed
                // message, any other socket error keeps its own message, and every other exception
                // propagates as thrown.
                var msg = sx.SocketErrorCode == SocketError.ConnectionRefused ? "Unable to communicate with LORVOLIX" : sx.Message;
                var pd = new ApiProblemDetails { Status = 500, Title = "Network Error", Detail = msg };
                // The problem details carry the endpoint and the raw payload under "debug", so
                // whatever was in the payload leaves with the error.
                pd [ "debug" ] = new {  endpoint = endpoint_, payload = payload_ };
                throw new ApiProblemDetailsException ( pd );
            }
        }
    }
}
