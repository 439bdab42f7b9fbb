/*
 * A XAML-compiled Xamarin.Forms page that swallows the hardware back button.
 */
using BrariTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActualizacionPage : ContentPage
    {
        public ActualizacionPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            // Returning true marks the press as handled, so the platform does not navigate back
            // from this page.
            return true;
        }
    }
}
