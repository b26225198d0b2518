/*
 * Lets the sliding menu switch panels and read the name, icon and notification count of each
 * panel.
 */
using Com.Brabebex.Gui.Panels;

namespace Com.Brabebex.Gui.Panels
{
	public interface ISlidingMenuPanelObserver
	{
		void SwitchToPanelFromSlidingMenu (PanelId panelId);
		PanelInfo GetPanelInfo (PanelId panelId);
		void OnActivityCreated ();
	};

}
