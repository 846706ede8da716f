/*
 * Builds a slide-up settings panel for a game table as a two-row Grid: a transparent tap area on
 * top and, below it, a background image under a grid of eight check boxes. The constructor calls
 * AddParentGrid, which creates the layout and calls AddControlsToGrid to create and place the
 * boxes. It then shows, hides or greys boxes according to IsRITTable and IsToureny. A box's
 * checked change goes by its CheckID to one bool property. Each setter runs SetProperty, which
 * stores the value, pushes it back to the matching box and raises PropertyChanged. Callers later
 * adjust the panel through EnableDealOption, SetDealCount and ADDONREBUY_Validations, and listen
 * to OnCloseSlideUp to close it.
 */
using Newtonsoft.Json;
using BriteNo.UtilityClasses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
	internal class CSTGameTableSlideUpPanel : Grid, System.ComponentModel.INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// BGImage and TableSettingsGrid are created in AddParentGrid and placed together in row 1,
		/// the panel row.
		/// </summary>
		private Image BGImage;
		Grid TableSettingsGrid;
		/// <summary>
		/// Fills row 0 and carries the tap recognizer that raises OnCloseSlideUp.
		/// </summary>
		BoxView BottomMenuBG;

		CSTCheckBox chkStraddle;
		CSTCheckBox chkRebuy1;
		CSTCheckBox chkFoldToAnyBet;
		CSTCheckBox chkRunTwice;
		CSTCheckBox chkRebuy2;
		CSTCheckBox chkSitoutInNextHand;
		CSTCheckBox chkAutoAddOn;
		CSTCheckBox chkReadytodeal;


		/// <summary>
		/// Raised only from a tap on BottomMenuBG; the panel does not hide itself, so a subscriber
		/// must do it.
		/// </summary>
		public event SlideUpMenuCloseEvent OnCloseSlideUp;

		private TapGestureRecognizer BottomMenuBGRecognizer = new TapGestureRecognizer();
		public int RebuyChips;
		/// <summary>
		/// Starts true and is set false only by ADDONREBUY_Validations; no shown code sets it back
		/// to true.
		/// </summary>
		public bool IsRebuyEnable = true;

		public int AddonChips;
		public bool IsAddOnEnable = true;

		private bool isStraddle;
		private bool isRunItTwice;
		private bool isSitoutInNextHand;
		private bool isFoldToAnyBet;
		private bool _IsRebuy1;
		private bool _IsRebuy2;
		private bool _IsAutoAddOn;
		private bool _IsReadyToDeal;
		private bool _IsDealEnable;
		/// <summary>
		/// Set true by SetProperty each time IsReadyToDeal actually changes and never cleared here,
		/// so a caller that polls it must reset it.
		/// </summary>
		public bool DealPropertyChanged = false;
		/// <summary>
		/// All eight check box properties share this pattern, and setting one from code also ticks
		/// or unticks its box.
		/// </summary>
		public bool IsStraddle
		{
			get
			{
				return isStraddle;
			}
			set
			{
				SetProperty(ref isStraddle, value);
			}
		}
		public bool IsRunItTwice
		{
			get
			{
				return isRunItTwice;
			}
			set
			{
				SetProperty(ref isRunItTwice, value);
			}
		}

		public bool IsSitoutInNextHand
		{
			get
			{
				return isSitoutInNextHand;
			}
			set
			{
				SetProperty(ref isSitoutInNextHand, value);
			}
		}

		public bool IsFoldToAnyBet
		{
			get
			{
				return isFoldToAnyBet;
			}
			set
			{
				SetProperty(ref isFoldToAnyBet, value);
			}
		}

		public bool IsRebuy1
		{
			get
			{
				return _IsRebuy1;
			}
			set
			{
				SetProperty(ref _IsRebuy1, value);
			}
		}

		public bool IsRebuy2
		{
			get
			{
				return _IsRebuy2;
			}
			set
			{
				SetProperty(ref _IsRebuy2, value);
			}
		}

		public bool IsAutoAddOn
		{
			get
			{
				return _IsAutoAddOn;
			}
			set
			{
				SetProperty(ref _IsAutoAddOn, value);
			}
		}

		public bool IsReadyToDeal
		{
			get
			{
				return _IsReadyToDeal;
			}
			set
			{
				SetProperty(ref _IsReadyToDeal, value);
			}
		}

		/// <summary>
		/// Has no check box, so SetProperty only stores it and raises PropertyChanged.
		/// </summary>
		public bool IsDealEnable
		{
			get
			{
				return _IsDealEnable;
			}
			set
			{
				SetProperty(ref _IsDealEnable, value);
			}
		}

		System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
		/// <summary>
		/// AddParentGrid must run first because it creates BGImage, TableSettingsGrid and every
		/// check box that the lines below use.
		/// </summary>
		public CSTGameTableSlideUpPanel(bool IsRITTable,bool IsToureny)
		{
			AddParentGrid();
			BottomMenuBGRecognizer.Tapped += (s, e) =>
			{
				OnBottomMenuBGTapped();
			};

			BottomMenuBG = new BoxView() { IsVisible = true, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Transparent};
			Grid.SetRow(BottomMenuBG, 0);
			Grid.SetColumn(BottomMenuBG, 0);
			// BottomMenuBG sits only in row 0, so it never overlaps the settings in row 1.
			Children.Add(BottomMenuBG);
			BottomMenuBG.GestureRecognizers.Add(BottomMenuBGRecognizer);

			// Children.Add(view, column, row) puts the image in column 0 of row 1; it is added
			// before TableSettingsGrid so it draws underneath.
			Children.Add(BGImage, 0, 1);
			Children.Add(TableSettingsGrid, 0, 1);
			BackgroundColor = Color.FromHex("#9907080A");
			HorizontalOptions = LayoutOptions.FillAndExpand;
			VerticalOptions = LayoutOptions.FillAndExpand;
			// IsRITTable only enables or greys Run It Twice, pairing the full text colour with
			// enabled and the "#88" variant with disabled as elsewhere in this class.
			if (IsRITTable)
			{
				chkRunTwice.IsEnabled = true;
				chkRunTwice.CheckTextColor = "#f5f5f5";
			}
			else
			{
				chkRunTwice.IsEnabled = false;
				chkRunTwice.CheckTextColor = "#88f5f5f5";
			}
			// Tournament layout: Straddle and Run It Twice give up their shared cells to the rebuy
			// boxes. Make a Deal starts disabled until EnableDealOption runs, and all three option
			// rows are 28 high.
			if (IsToureny)
			{
				chkStraddle.IsVisible = false;
				chkRunTwice.IsVisible = false;
				chkRebuy1.IsVisible = true;
				chkRebuy2.IsVisible = true;
				chkAutoAddOn.IsVisible = true;
				chkReadytodeal.IsVisible = true;
				chkReadytodeal.IsEnabled = false;
				IsDealEnable = false;
				chkReadytodeal.CheckTextColor = "#88f5f5f5";
				TableSettingsGrid.RowDefinitions[1].Height = new GridLength(28.0);
				TableSettingsGrid.RowDefinitions[2].Height = new GridLength(28.0);
				TableSettingsGrid.RowDefinitions[3].Height = new GridLength(28.0);
			}
			else
			{
				chkStraddle.IsVisible = true;
				chkRunTwice.IsVisible = true;
				chkRebuy1.IsVisible = false;
				chkRebuy2.IsVisible = false;
				chkAutoAddOn.IsVisible = false;
				// Non-tournament rows 1 and 2 grow to 40, and row 3 gets height 0, which collapses
				// Auto Addon and Make a Deal without hiding them.
				TableSettingsGrid.RowDefinitions[1].Height = new GridLength(40.0);
				TableSettingsGrid.RowDefinitions[2].Height = new GridLength(40.0);
				TableSettingsGrid.RowDefinitions[3].Height = new GridLength(0.0);
			}
		}
		/// <summary>
		/// Uses Insert at indexes 0 and 1, which assumes the outer grid has no rows yet; a second
		/// call would push earlier rows down.
		/// </summary>
		public void AddParentGrid()
		{
			// Heights are proportional star sizes. Row 0 (80) is the tap-to-close area above
			// the 20-share panel row.
			RowDefinitions.Insert(0, new RowDefinition { Height = new GridLength(80.0, GridUnitType.Star) });
			// With stars 80 and 20, the tap area gets 80% of the height and the panel row 20%; for
			// example, 600 units gives 480 and 120.
			RowDefinitions.Insert(1, new RowDefinition { Height = new GridLength(20.0, GridUnitType.Star) });
			ColumnDefinitions.Insert(0, new ColumnDefinition { Width = new GridLength(100.0, GridUnitType.Star) });

			BGImage = new Image()
			{
				Source = "slider_panel_bg.png",
				Aspect = Aspect.Fill
			};

			// In the tournament layout, rows of 8+28+28+28+8 plus four gaps of 5 come to 120,
			// which fits both the 125 iOS request and the 150 request on other platforms.
			TableSettingsGrid = new Grid()
			{
				RowSpacing = 5,
				ColumnSpacing = 0,
				HeightRequest = Device.RuntimePlatform == Device.iOS ? 125 : 150,
				Padding = new Thickness(0, 0)
			};

			TableSettingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8.0) });
			TableSettingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(28.0) });
			TableSettingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(28.0) });
			TableSettingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(28.0) });
			TableSettingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8.0) });

			// Columns 5/45/45/5 leave thin side margins, and the options use columns 1 and 2.
			TableSettingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5.0, GridUnitType.Star) });
			TableSettingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45.0, GridUnitType.Star) });
			TableSettingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45.0, GridUnitType.Star) });
			TableSettingsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5.0, GridUnitType.Star) });

			AddControlsToGrid();
		}
		/// <summary>
		/// Each CheckID must match a case in CSTCheckBox_OnCheckedChanged, or the box's changes are
		/// ignored. A Lang of "es" picks the Spanish label and any other value the English one. If
		/// an exception occurs here, it is only logged, and any box not yet created stays null.
		/// </summary>
		private void AddControlsToGrid()
		{
			try
			{
				chkStraddle = new CSTCheckBox()
				{
					CheckID = "Straddle",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = "Straddle",
				};
				chkRebuy1 = new CSTCheckBox()
				{
					CheckID = "REBUY1",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Recompra X1" : "1x Rebuy",
				};
				chkFoldToAnyBet = new CSTCheckBox()
				{
					CheckID = "FoldToAnyBet",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Pasar/No ir" : "Fold/Check To Any Bet",
				};
				chkRunTwice = new CSTCheckBox()
				{
					CheckID = "RunItTwice",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Jugar 2 veces" : "Run It Twice",
				};
				chkRebuy2 = new CSTCheckBox()
				{
					CheckID = "REBUY2",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Recompra X2" : "2x Rebuy",
				};
				chkSitoutInNextHand = new CSTCheckBox()
				{
					CheckID = "SitoutInNextHand",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Salir sig. mano" : "Sitout In Next Hand",
				};
				chkAutoAddOn = new CSTCheckBox()
				{
					CheckID = "AUTOADDON",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Addon automático" : "Auto Addon",
				};
				chkReadytodeal = new CSTCheckBox()
				{
					CheckID = "READYTODEAL",
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					CheckText = SettingsImplementationChanges.Lang == "es" ? "Hacer un trato" : "Make a Deal",
				};
				// Every box forwards its CheckID and new checked state to one shared handler.
				chkStraddle.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkRebuy1.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkFoldToAnyBet.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkRunTwice.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkRebuy2.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkSitoutInNextHand.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkAutoAddOn.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				chkReadytodeal.OnCheckedChanged += (obj, obj2) =>
				{
					CSTCheckBox_OnCheckedChanged(obj, obj2);
				};
				TableSettingsGrid.Children.Add(chkStraddle, 1, 1);
				// Straddle and 1x Rebuy share cell (1,1), and Run It Twice and 2x Rebuy share
				// (1,2); the constructor's visibility settings decide which one of each pair
				// shows.
				TableSettingsGrid.Children.Add(chkRebuy1, 1, 1);

				TableSettingsGrid.Children.Add(chkFoldToAnyBet, 2, 1);

				TableSettingsGrid.Children.Add(chkRunTwice, 1, 2);
				TableSettingsGrid.Children.Add(chkRebuy2, 1, 2);

				TableSettingsGrid.Children.Add(chkSitoutInNextHand, 2, 2);
				// Spanning 2 from column 2 also covers the narrow spacer column, which gives the
				// longer label more room.
				SetColumnSpan(chkSitoutInNextHand, 2);

				TableSettingsGrid.Children.Add(chkAutoAddOn, 1, 3);
				TableSettingsGrid.Children.Add(chkReadytodeal, 2, 3);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel AddControlsToGrid" + ex.Message + ex.StackTrace);
			}
		}
		/// <summary>
		/// Does nothing if no one subscribed to OnCloseSlideUp.
		/// </summary>
		private void OnBottomMenuBGTapped()
		{
			try
			{
				OnCloseSlideUp?.Invoke();
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel OnBottomMenuBGTapped " + ex.Message.ToString() + ex.StackTrace);
			}
		}
		/// <summary>
		/// Queues the change on the UI thread and returns before it is applied. The outer catch
		/// covers only the queuing, and the inner catch covers the UI updates.
		/// </summary>
		public void EnableDealOption()
		{
			try
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					try
					{
						IsDealEnable = true;
						chkReadytodeal.IsEnabled = true;
						chkReadytodeal.CheckTextColor = "#f5f5f5";

					}
					catch (Exception ex)
					{
						ModCommon.TraceLog("Error CSTGameTableSlideUpPanel EnableDealOption[INNER] " + ex.Message + ex.StackTrace);
					}

				});

			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel EnableDealOption " + ex.Message + ex.StackTrace);
			}
		}
		/// <summary>
		/// To set deal count
		/// </summary>
		/// <param name="ObjData">1st index is max deal count, second index gets the current deal count</param>
		public void SetDealCount(string[] ObjData)
		{
			try
			{
				chkReadytodeal.CheckText = string.Format(SettingsImplementationChanges.Lang == "es"?"Hacer un trato": "Make a deal {0}", ObjData[1]);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel SetDealCount" + ex.Message + ex.StackTrace);
			}
		}
		/// <summary>
		/// This method will check for Addon and Rebuy chips values, if values are Zero then it will disable Rebuy and Addon Option
		/// </summary>
		public void ADDONREBUY_Validations(int ReBuyChips, int AddonChips)
		{
			try
			{
				if (ReBuyChips <= 0)
				{
					chkRebuy1.IsEnabled = false;
					chkRebuy2.IsEnabled = false;
					chkRebuy1.CheckTextColor = "#88f5f5f5";
					chkRebuy2.CheckTextColor = "#88f5f5f5";
					IsRebuyEnable = false;
				}
				if (AddonChips <= 0)
				{
					chkAutoAddOn.IsEnabled = false;
					chkAutoAddOn.CheckTextColor = "#88f5f5f5";
					IsAddOnEnable = false;
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel ADDONREBUY_Validations" + ex.Message + ex.StackTrace);
			}
		}
		/// <summary>
		/// arg1 is the box's CheckID and arg2 its checked state; an unknown ID is ignored.
		/// </summary>
		private void CSTCheckBox_OnCheckedChanged(string arg1, bool arg2)
		{
			try
			{
				switch (arg1)
				{
					case "Straddle":
						IsStraddle = arg2;
						break;
					case "FoldToAnyBet":
						IsFoldToAnyBet = arg2;
						break;
					case "RunItTwice":
						IsRunItTwice = arg2;
						break;
					case "SitoutInNextHand":
						IsSitoutInNextHand = arg2;
						break;
					case "REBUY1":
						IsRebuy1 = arg2;
						break;
					case "REBUY2":
						IsRebuy2 = arg2;
						break;
					case "AUTOADDON":
						IsAutoAddOn = arg2;
						break;
					case "READYTODEAL":
						IsReadyToDeal = arg2;
						break;
					default: break;
				}
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel CSTCheckBox_OnCheckedChanged" + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Stops at the equality check when the value is unchanged. If setting IsChecked below
		/// raises OnCheckedChanged again, the handler sets the same value and this check ends the
		/// round trip. propertyName comes from the calling setter through CallerMemberName.
		/// </summary>
		protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
		{
			try
			{
				if (EqualityComparer<T>.Default.Equals(backingStore, value))
					return false;

				// The field is written before the box is synced, so the getter used below already
				// returns the new value.
				backingStore = value;
				onChanged?.Invoke();
				// IsDealEnable matches no branch, so it only raises PropertyChanged.
				if (propertyName == "IsFoldToAnyBet")
					chkFoldToAnyBet.IsChecked = IsFoldToAnyBet;
				else if (propertyName == "IsSitoutInNextHand")
					chkSitoutInNextHand.IsChecked = IsSitoutInNextHand;
				else if (propertyName == "IsRunItTwice")
					chkRunTwice.IsChecked = IsRunItTwice;
				else if (propertyName == "IsStraddle")
					chkStraddle.IsChecked = IsStraddle;
				else if (propertyName == "IsRebuy1")
					chkRebuy1.IsChecked = IsRebuy1;
				else if (propertyName == "IsRebuy2")
					chkRebuy2.IsChecked = IsRebuy2;
				else if (propertyName == "IsAutoAddOn")
					chkAutoAddOn.IsChecked = IsAutoAddOn;
				else if (propertyName == "IsReadyToDeal")
				{
					chkReadytodeal.IsChecked = IsReadyToDeal;
					DealPropertyChanged = true;
				}
				OnPropertyChanged(propertyName);
				return true;
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel SetProperty" + ex.Message + ex.StackTrace);
				// On an exception the field may already hold the new value even though the method
				// returns false.
				return false;
			}
		}
		/// <summary>
		/// Raised by OnPropertyChanged for every actual change made through SetProperty.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			try
			{
				PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error CSTGameTableSlideUpPanel OnPropertyChanged" + ex.Message + ex.StackTrace);
			}
		}
		/// <summary>
		/// The finalizer calls the same Dispose as callers, which only sets the disposed flag.
		/// </summary>
		~CSTGameTableSlideUpPanel()
		{
			Dispose();
		}
		bool disposed = false;
		public void Dispose()
		{
			// Call the virtual method  
			Dispose(true);
			// Stop GC from coming to the object now since we have torn down it ourselves 
			GC.SuppressFinalize(this);

		}
		/// <summary>  
		/// Virtual method for dispose method, extended by inherited classes  
		/// </summary>  
		/// <param name="disposing"></param>  
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls return here, so Dispose can run more than once.
			if (disposed)
			{
				return;
			}

			disposed = true;

		}
	}
}
