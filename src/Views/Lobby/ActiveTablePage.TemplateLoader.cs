namespace BriteNo.Views.Lobby
{
    public partial class ActiveTablePage
    {
        /// <summary>
        /// The loader of the list's row template that InitializeComponent hangs on the DataTemplate:
        /// every row is a new tile from LoadActiveTableItem of the page (root).
        /// </summary>
        sealed class ActiveTableTemplateLoader
        {
            public ActiveTablePage root;
            public object[] parentValues;

            public object LoadDataTemplate()
            {
                return root.LoadActiveTableItem();
            }
        }
    }
}
