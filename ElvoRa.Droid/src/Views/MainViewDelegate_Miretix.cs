using GarviDor.Droid.Views;

namespace ElvoRa.Droid.Views
{
    /// <summary>
    /// ElvoRa's main-screen header: the local government's header (title image, logo or title).
    /// </summary>
    public class MainViewDelegate_Miretix : IMainViewDelegate
    {
        public MainView MainView { get; set; }

        public void SetTitle()
        {
            MainView._toolbarHeader.ShowLGHeader(MainView.MainViewModel);
        }
    }
}
