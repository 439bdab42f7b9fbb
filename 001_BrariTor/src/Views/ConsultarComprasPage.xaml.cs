/*
 * Xamarin.Forms page built from compiled XAML that stays open when the hardware back button is
 * pressed.
 */
using BrariTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarComprasPage : ContentPage
    {
        public ConsultarComprasPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so it never pops this page; the base
            // call's result is ignored.
            return true;
        }
    }
}
