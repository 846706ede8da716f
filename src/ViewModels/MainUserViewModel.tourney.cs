namespace BriteNo.ViewModels
{
    public partial class MainUserViewModel
    {
        bool _isBackBtnVisible;
        public bool isBackBtnVisible { get { return _isBackBtnVisible; } set { SetProperty(ref _isBackBtnVisible, value); } }
    }
}
