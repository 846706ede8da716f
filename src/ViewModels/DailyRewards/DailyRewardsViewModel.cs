/*
 * Drives the daily login reward. SetConsecutiveDay works out today's reward day from the login day
 * stored on App.objMainUserViewModel. ShowDailyRewardsList then fetches the reward table and
 * caches it in ObjRewards. GetDayChips and GetChipsImage pick the entry for that day, and
 * SaveDailyLoginChips posts the credit and asks the socket connection for fresh credit info.
 * ShowDailyRewardsList must run first: before it, ObjRewards is null, so the lookups throw, log
 * the error and leave nothing chosen. Change notification is implemented here directly through
 * INotifyPropertyChanged and a local SetProperty.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace BriteNo.ViewModels.DailyRewards
{
    class DailyRewardsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The cached reward table; it is null until ShowDailyRewardsList succeeds and is read by
        /// every lookup method.
        /// </summary>
        DailyLoginRewards ObjRewards;
        public int consecutiveLoginDay;
        public string _Chips;
        public string _CollectedChips;
        /// <summary>
        /// Fields that are null in the JSON are skipped, so they keep the default values their
        /// types give them.
        /// </summary>
        JsonSerializerSettings JSonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        public int ConsecutiveLoginDay
        {
            get => consecutiveLoginDay;
            set => SetProperty(ref consecutiveLoginDay, value);
        }
        public string Chips
        {
            get => _Chips;
            set => SetProperty(ref _Chips, value);
        }
        public string CollectedChips
        {
            get => _CollectedChips;
            set => SetProperty(ref _CollectedChips, value);
        }
        /// <summary>
        /// A plain auto-property, so setting it in GetChipsImage raises no change notification.
        /// </summary>
        public string ChipsImage { get; set; }
        public DailyRewardsViewModel()
        {
        }

        public async Task<DailyLoginRewards> ShowDailyRewardsList()
        {
            try
            {
                
                // Runs before the filter is built, so the request carries the updated day number.
                SetConsecutiveDay();
                CommonFilter ObjFilter = new CommonFilter
                {
                    SkinId = App.objMainUserViewModel.SkinID,
                    UserId = ConsecutiveLoginDay
                };
                string result =await WebServiceCall.GetDataFromAPI("GetDailyLoginRewardsList", ObjFilter);
               
                 ObjRewards = JsonConvert.DeserializeObject<DailyLoginRewards>(result, JSonSettings);


            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Rewards-ShowDailyRewardsList Update " + e.Message.ToString());
            }
            // After a failure this returns whatever was cached before, or null.
            return ObjRewards;
        }
        public async Task<object> SaveDailyLoginChips()
        {
            // An empty string is returned when the day has no chips or when any step throws.
            object Result = "";
            try
            {

                Chips = GetDayChips();
                // An empty value means no table entry matched the day or the lookup failed, and
                // then nothing is sent.
                if (Chips != "")
                {
                    SaveDailyLoginRewards ObjRewards = new SaveDailyLoginRewards
                    {
                        SkinId = App.objMainUserViewModel.SkinID,
                        FromType = "ADMIN",
                        ToType = "PLAYER",
                        ToID = App.objMainUserViewModel.UserId,
                        TransType = "S",
                        CreditAmount = Convert.ToDouble(Chips),
                        Details = "Daily rewards from Admin",
                        IP = ModCommon.MyIPAddress,
                        ToCurrentCredit = App.objMainUserViewModel.PlayerChip,
                        LoginDay = ConsecutiveLoginDay.ToString()
                    };
                    string result = await WebServiceCall.GetDataFromAPI("SaveDailyRewardsChips", ObjRewards);
                    
                    // Without a target type, Newtonsoft returns a loosely typed token, so callers
                    // must inspect the result themselves.
                    Result = JsonConvert.DeserializeObject(result);
                    // Asks the socket connection for fresh credit info. This runs only when the
                    // save call returned without throwing.
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                }

            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Rewards-SaveDailyLoginChips Update " + e.Message.ToString());
            }
            return Result;
        }

        public void SetConsecutiveDay()
        {
            try
            {
                // For example, a stored LoginDay of -1 gives day 1, and a stored 3 gives day 4. A
                // stored 0, or anything below -1, leaves ConsecutiveLoginDay unchanged, which is 0
                // on a new instance.
                if (App.objMainUserViewModel.LoginDay == -1)
                {
                    ConsecutiveLoginDay = 1;
                }
                else if (App.objMainUserViewModel.LoginDay > 0)
                {
                    ConsecutiveLoginDay = App.objMainUserViewModel.LoginDay + 1;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Rewards-SetConsecutiveDay Update " + e.Message.ToString());
            }
        }
        public string GetDayChips()
        {
            string Chip = "";
            try
            {
                // Matching uses a substring test on the Day text, so the first entry in list order
                // whose Day contains the number wins. For day 1, for example, both "1" and "10"
                // match. A null Day throws, and the method then returns an empty string.
                List<string> ChipTotal = ObjRewards.ObjRewardsList.Where(x => x.Day.Contains(ConsecutiveLoginDay.ToString())).Select(x => x.Chips).ToList();
                if (ChipTotal.Count > 0)
                {
                    Chip = ChipTotal[0];
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Rewards-GetDayChips Update " + e.Message.ToString());
            }
            return Chip;

        }
        public void GetChipsImage()
        {
            try
            {
                // Uses the same substring match as GetDayChips. When nothing matches, ChipsImage
                // keeps its earlier value.
                List<string> ImageResource = ObjRewards.ObjRewardsList.Where(x => x.Day.Contains(ConsecutiveLoginDay.ToString())).Select(x => x.ChipImage).ToList();
                if (ImageResource.Count > 0)
                {
                    ChipsImage = ImageResource[0];
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Rewards-GetChipsImage Update " + e.Message.ToString());
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When the new value equals the stored one, nothing is raised and the method returns
        /// false. Otherwise it stores the value, runs onChanged and then raises PropertyChanged for
        /// the calling property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
               [System.Runtime.CompilerServices.CallerMemberName]string propertyName = "",
               Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Copies the handler to a local first, so an unsubscribe between the null check and
            // the invoke cannot cause a null call.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
