using GarviDor.Droid.Views;

namespace BribeVio.Droid.Views
{
    /// <summary>
    /// BribeVio's main-screen header: the local government's header (title image, logo or title).
    /// </summary>
    public class MainViewDelegate_BribeVio : IMainViewDelegate
    {
        public MainView MainView { get; set; }

        public void SetTitle()
        {
            MainView._toolbarHeader.ShowLGHeader(MainView.MainViewModel);
        }
    }
}
