/*
 * Master-detail shell whose OnAppearing stores its Navigator and itself on App, which the menu
 * uses to push pages and close the side panel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        public MasterPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // El menú navega con estas referencias.
            App.Navigator = Navigator;
            App.Master = this;
        }
    }
}
