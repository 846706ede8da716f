using System;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    public class CSTGameTableBetBarControl : ContentView
    {
    }
}
