/*
 * Xamarin.Forms page whose layout comes from compiled XAML and which keeps the hardware back
 * button from leaving it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarDocSinEnviarPage : ContentPage
    {
        public ConsultarDocSinEnviarPage()
        {
            InitializeComponent ();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so the page stays open; the base call's
            // result is ignored.
            return true;
        }
    }
}
