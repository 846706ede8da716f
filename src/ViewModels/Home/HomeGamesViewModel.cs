/*
 * Holds the state behind a home-game screen. The constructor fills three fixed option lists for
 * blinds, table limits and total time, and sets the slider bounds from them. The view binds to the
 * properties. The two API methods then copy the current property values and the signed-in user's
 * skin and user ids into a PlayNowFilter, send it to a named web service call and deserialize the
 * JSON reply. TbleName, Blinds, MinLimit, MaxLimit and Tableshowtime must be set before
 * GetHomeGamesData, and JoinTableId before GetJoinPrivateTableData. Failures are logged rather
 * than thrown.
 */
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace BriteNo.ViewModels.Home
{
	class HomeGamesViewModel : ChangePropertyClass
	{
		#region VariableCreation
		/// <summary>
		/// Last home-table result; it is replaced at the start of every GetHomeGamesData call.
		/// </summary>
		private HomeTable ObjHomeData;
		/// <summary>
		/// Last join result; it is left null after a failed GetJoinPrivateTableData call.
		/// </summary>
		private Table ObjJoinTableData;

		public Action GameTables;

		private string _FormTitle;
		private bool _IsBackVisible;
		public ArrayList ArrBlinds = new ArrayList();
		public ArrayList ArrMinMaxLimit = new ArrayList();
		public ArrayList ArrTotalTime = new ArrayList();

		public string _JoinTableId;
		public string _Blinds;
		private int _BlindMaxCount;
		public double _MinLimit;
		public double _MaxLimit;
		private int _BuyInLower;
		private int _BuyInUpper;
		public double rakepercent;
		public double maxrake;
		public string _ExistGameId;
		public bool _IsCreateTable;
		public bool _IsExistsTable;
		public DateTime _TimeLeft;
		public string _TimeLeftShow;
		private double _TempBinding;
		#endregion

		public HomeGamesViewModel()
		{
			_FormTitle = "Home Game";
			_IsBackVisible = true;
			// BlindValues must run before the next line, because BlindMaxCount is read from the
			// list's count; with 17 entries it becomes 16, the last valid index.
			BlindValues();
			_BlindMaxCount = ArrBlinds.Count - 1;
			TableMinMaxLimit();
			TotalTime();
			_BuyInLower = 0;
			// 11 is the last index of the 12-entry list built by TableMinMaxLimit.
			_BuyInUpper = 11;
		}

		#region DataBinding
		
		public string FormTitle
		{
			get { return _FormTitle; }
			set
			{
				_FormTitle = value;
			}
		}

		public bool IsBackVisible
		{
			get { return _IsBackVisible; }
			set { _IsBackVisible = value; }
		}

		public string JoinTableId
		{
			get { return _JoinTableId; }
			set { SetProperty(ref _JoinTableId, value); }
		}
		public int GameId { get; set; }
		public string TbleName { get; set; }
		public int MaxPlayer { get; set; }
		public int TimeToAct { get; set; }
		public double MinBlind { get; set; }
		public double MaxBlind { get; set; }
		public bool AuthorizedTobuyIn { get; set; }
		public bool Insurance { get; set; }
		public double Tableshowtime { get; set; }
		public string GameType { get; set; }

		public string Blinds
		{
			get { return _Blinds; }
			set { SetProperty(ref _Blinds, value); }
		}

		public int BlindMaxCount
		{
			get { return _BlindMaxCount; }
			set { _BlindMaxCount = value; }
		}

		public double MinLimit
		{
			get { return _MinLimit; }
			set { SetProperty(ref _MinLimit, value); }
		}

		public double MaxLimit
		{
			get { return _MaxLimit; }
			set { SetProperty(ref _MaxLimit, value); }
		}

		public int BuyInLower
		{
			get { return _BuyInLower; }
			set { _BuyInLower = value; }
		}

		public int BuyInUpper
		{
			get { return _BuyInUpper; }
			set { _BuyInUpper = value; }
		}

		public double Rakepercent
		{
			get { return rakepercent; }
			set { SetProperty(ref rakepercent, value); }
		}

		public double Maxrake
		{
			get { return maxrake; }
			set { SetProperty(ref maxrake, value); }
		}

		public string ExistGameId
		{
			get { return _ExistGameId; }
			set { SetProperty(ref _ExistGameId, value); }
		}

		public bool IsCreateTable
		{
			get { return _IsCreateTable; }
			set { SetProperty(ref _IsCreateTable, value); }
		}
		
		public bool IsExistsTable
		{
			get { return _IsExistsTable; }
			set { SetProperty(ref _IsExistsTable, value); }
		}
		
		public DateTime TimeLeft
		{
			get { return _TimeLeft; }
			set { SetProperty(ref _TimeLeft, value); }
		}

		public string TimeLeftShow
		{
			get { return _TimeLeftShow; }
			set { SetProperty(ref _TimeLeftShow, value); }
		}

		public double TempBinding
		{
			get { return _TempBinding; }
			set { SetProperty(ref _TempBinding, value); }
		}

		#endregion

		#region Validation
		/// <summary>
		/// Fails only when TbleName is null, empty or whitespace, and shows a translated toast in
		/// that case. If an exception occurs, it is logged and whatever IsSuccess holds at that
		/// point is returned.
		/// </summary>
		public Boolean CreateTableValid()
		{
			Boolean IsSuccess = true;

			try
			{
				if (String.IsNullOrWhiteSpace(TbleName))
				{
					IsSuccess = false;
					CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgEnterTableName"));
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error HomeGame-CreateTableValid " + ex.Message);
			}

			return IsSuccess;
		}

		/// <summary>
		/// For GameType "PL" or "BL", both blinds are doubled, so 0.5/1 becomes 1/2. The method
		/// does not guard against repeats, so a second call doubles the values again.
		/// </summary>
		public void CheckMinMaxBlinds()
		{
			if(GameType == "PL" || GameType == "BL")
			{
				MinBlind = MinBlind * 2;
				MaxBlind = MaxBlind * 2;
			}
		}
		#endregion

		#region API
		public async Task<HomeTable> GetHomeGamesData()
		{

			// A fresh empty HomeTable is created first, so a failed call returns an empty object
			// rather than the previous result.
			ObjHomeData = new HomeTable();

			try
			{
				PlayNowFilter ObjPlayNowFilter = new PlayNowFilter
				{
					SkinId = App.objMainUserViewModel.SkinID,
					UserId = App.objMainUserViewModel.UserId,
					TableName = TbleName,
					Blinds = Blinds,
					MinLimit = MinLimit,
					MaxLimit = MaxLimit,
					TotalTime = Tableshowtime
				};


				string response;
				response = await WebServiceCall.GetDataFromAPI("HomeGameTable", ObjPlayNowFilter);

				ObjHomeData = JsonConvert.DeserializeObject<HomeTable>(response);

			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error HomeGame-GetHomeGamesData " + ex.Message);
			}

			return ObjHomeData;

		}

		/// <summary>
		/// Unlike GetHomeGamesData, this method returns null when the call or deserialization
		/// throws, so callers must check for null.
		/// </summary>
		public async Task<Table> GetJoinPrivateTableData()
		{

			ObjJoinTableData = new Table();

			try
			{
				PlayNowFilter ObjPlayNowFilter = new PlayNowFilter
				{
					SkinId = App.objMainUserViewModel.SkinID,
					UserId = App.objMainUserViewModel.UserId,
					TableId = JoinTableId
				};

				string response;
				response = await WebServiceCall.GetDataFromAPI("JoinPrivateTable", ObjPlayNowFilter);

				ObjJoinTableData = JsonConvert.DeserializeObject<Table>(response);

			}
			catch (Exception ex)
			{
				ObjJoinTableData = null;
				ModCommon.TraceLog("Error HomeGame-GetHomeGamesData " + ex.Message);
			}

			return ObjJoinTableData;

		}
		#endregion

		#region TableValues
		public ArrayList BlindValues()
		{
			// The list is cleared first so that repeated calls do not append duplicate entries.
			ArrBlinds.Clear();

			// Each entry is a "small/big" string, and the entries run in ascending order.
			ArrBlinds.Add("0.1/0.2");
			ArrBlinds.Add("0.2/0.4");
			ArrBlinds.Add("0.3/0.6");
			ArrBlinds.Add("0.4/0.8");
			ArrBlinds.Add("0.5/1");
			ArrBlinds.Add("1/2");
			ArrBlinds.Add("2/4");
			ArrBlinds.Add("3/6");
			ArrBlinds.Add("4/8");
			ArrBlinds.Add("5/10");
			ArrBlinds.Add("10/20");
			ArrBlinds.Add("15/30");
			ArrBlinds.Add("25/50");
			ArrBlinds.Add("50/100");
			ArrBlinds.Add("100/200");
			ArrBlinds.Add("250/500");
			ArrBlinds.Add("500/1000");

			return ArrBlinds;
		}

		public ArrayList TableMinMaxLimit()
		{
			// The list is cleared before the same 12 ascending values are added again; the values
			// are stored as strings.
			ArrMinMaxLimit.Clear();
			ArrMinMaxLimit.Add("20");
			ArrMinMaxLimit.Add("50");
			ArrMinMaxLimit.Add("80");
			ArrMinMaxLimit.Add("100");
			ArrMinMaxLimit.Add("150");
			ArrMinMaxLimit.Add("200");
			ArrMinMaxLimit.Add("250");
			ArrMinMaxLimit.Add("300");
			ArrMinMaxLimit.Add("350");
			ArrMinMaxLimit.Add("400");
			ArrMinMaxLimit.Add("450");
			ArrMinMaxLimit.Add("500");

			return ArrMinMaxLimit;
		}

		public ArrayList TotalTime()
		{
			// The list is cleared before the same 7 ascending values are added again; the values
			// are stored as strings.
			ArrTotalTime.Clear();
			ArrTotalTime.Add("0.5");
			ArrTotalTime.Add("1");
			ArrTotalTime.Add("2");
			ArrTotalTime.Add("3");
			ArrTotalTime.Add("5");
			ArrTotalTime.Add("8");
			ArrTotalTime.Add("12");

			return ArrTotalTime;
		}
		#endregion

	}
}
