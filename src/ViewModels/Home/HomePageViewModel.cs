/*
 * Backs the home screen. It has three commands, and each one invokes an Action delegate that the
 * view assigns, along with a quick-play request that fetches a table for the current user.
 * Property changes are raised through the INotifyPropertyChanged helpers at the end.
 */
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BriteNo.ViewModels.Home
{
	class HomePageViewModel : INotifyPropertyChanged
	{
		private Table ObjPlayNow;
		public ICommand OpenLobby { get; protected set; }
		public ICommand CreateClub { get; protected set; }
		public ICommand SearchClub { get; protected set; }
		public Action OpenGameLobby;
		public Action OpenCreateClub;
		public Action OpenSearchClub;
		private bool _IsBackVisible;

		public HomePageViewModel()
		{
			OpenLobby = new Command(OnOpenLobby);
			_IsBackVisible = false;
			CreateClub = new Command(OnCreateClub);
			SearchClub = new Command(OnSearchClub);
		}

		public bool IsBackVisible
		{
			get { return _IsBackVisible; }
			set { _IsBackVisible = value; }
		}

		/// <summary>
		/// The delegate is invoked without a null check, so OpenGameLobby must be assigned before
		/// the command fires. The same holds for the other two handlers.
		/// </summary>
		public void OnOpenLobby()
		{
			OpenGameLobby();
		}

		public void OnCreateClub()
		{
			OpenCreateClub();
		}

		public void OnSearchClub()
		{
			OpenSearchClub();
		}

		/// <summary>
		/// Sends the user's skin id, chip count and user id to "QuickPlayNow". On an exception, it
		/// logs the error and returns the empty Table created at the start.
		/// </summary>
		public async Task<Table> GetPlayNowData()
		{

			ObjPlayNow = new Table();

			try
			{
				PlayNowFilter ObjPlayNowFilter = new PlayNowFilter
				{
					SkinId = App.objMainUserViewModel.SkinID,
					PlayerChips = App.objMainUserViewModel.PlayerChip,
					UserId = App.objMainUserViewModel.UserId
				};


				string response;
				response = await WebServiceCall.GetDataFromAPI("QuickPlayNow", ObjPlayNowFilter);

				ObjPlayNow = JsonConvert.DeserializeObject<Table>(response);

			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error Home-GetPlayNowData " + ex.Message);
			}

			return ObjPlayNow;

		}

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Returns false and does nothing when the new value equals the stored one. Otherwise it
		/// stores the value, runs onChanged, raises PropertyChanged, and returns true.
		/// </summary>
		protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
		{
			if (EqualityComparer<T>.Default.Equals(backingStore, value))
				return false;

			backingStore = value;
			onChanged?.Invoke();
			OnPropertyChanged(propertyName);
			return true;
		}
		protected void OnPropertyChanged([CallerMemberName]string propertyName = "")
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the invoke cannot cause a null reference.
			var changed = PropertyChanged;
			if (changed == null)
				return;

			changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

	}
}
