/*
 * Code-behind for a Rg.Plugins.Popup page whose layout comes from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FacturaProductoCarritoPopup : PopupPage
	{
		public FacturaProductoCarritoPopup()
		{
			// Loads the XAML layout, so named controls exist only after this call.
			InitializeComponent();
		}
	}
}
