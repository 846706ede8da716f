using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BriteNo.UtilityClasses;
using Newtonsoft.Json;

namespace BriteNo.WebCall
{
    /// <summary>
    /// Calls to the game's web API: the filter goes as JSON to ModCommon.BaseURL + the method, and the
    /// reply's body comes back. A failed call throws; the callers catch and log it.
    /// </summary>
    public static class WebServiceCall
    {
        static readonly HttpClient ObjHttpClient = new HttpClient();

        public static async Task<string> GetDataFromAPI(string MethodName, object Filter)
        {
            StringContent content = new StringContent(JsonConvert.SerializeObject(Filter), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await ObjHttpClient.PostAsync(ModCommon.BaseURL + MethodName, content);
            return await response.Content.ReadAsStringAsync();
        }
    }
}
