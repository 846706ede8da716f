/*
 * Asks the web API's GetMyEmailID method for the player's address, keyed by SkinID and UserId, and
 * copies the reply's EmailID into UserEmailID; any failure is only traced.
 */
using System;
using Newtonsoft.Json.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;

namespace BriteNo.ViewModels
{
    public partial class MainUserViewModel
    {
        /// <summary>Fetches the player's e-mail address from the web API into UserEmailID.</summary>
        public async void GetMyEmailID()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetMyEmailID", new CommonFilter { SkinId = SkinID, UserId = UserId });
                // A missing or null EmailID casts to null, which leaves UserEmailID as it was.
                string email = (string)JObject.Parse(resultData)["EmailID"];
                if (email != null)
                    UserEmailID = email;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-GetMyEmailID " + ex.Message);
            }
        }
    }
}
