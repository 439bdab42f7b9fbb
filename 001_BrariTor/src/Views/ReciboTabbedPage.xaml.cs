/*
 * Tabbed page built from compiled XAML that handles the device back button itself instead of
 * letting it leave the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboTabbedPage : TabbedPage
    {
        public ReciboTabbedPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
