using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.WebCall;
using Newtonsoft.Json;

namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>The hands of the replayer's last search; the replayer steps to the previous/next one in it.</summary>
        public static List<HandVisualizerDataList> ObjHandVisualizerList = new List<HandVisualizerDataList>();
        /// <summary>The game list from the web API, loaded once by GetGameList.</summary>
        public static GameTypeListData ObjGameTypeList;

        public static async Task GetGameList()
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetGameList", new { SkinID = App.objMainUserViewModel?.SkinID ?? 0 });
                ObjGameTypeList = JsonConvert.DeserializeObject<GameTypeListData>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ModCommon-GetGameList " + ex.Message);
            }
        }
    }
}
