/*
 * Tabbed page built from compiled XAML that swallows back-button presses instead of navigating
 * away.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaTabbedPage : TabbedPage
    {
        public ProformaTabbedPage()
        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so the page stays open whatever the base
            // call returned.
            return true;
        }
    }
}
