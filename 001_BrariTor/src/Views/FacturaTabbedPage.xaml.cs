/*
 * Tabbed invoice page, built from compiled XAML, that keeps the hardware back button from leaving
 * it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaTabbedPage : TabbedPage
    {
        public FacturaTabbedPage ()
		{
			InitializeComponent ();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press handled, so the base result is ignored and this page
            // is never popped.
            return true;
        }
    }
}
