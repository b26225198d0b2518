/*
 * Lists the places in the app from which registration can start.
 */
namespace Com.Brabebex.Gui.Panels
{
	public enum RegFromType
	{
		RegFromRecord,
		RegFromStartChat,
		RegFromMyProfile,
		RegFromPrivateChats,
		RegFromProfileStartChat,
		RegFromProfileBlockUser
	}
}
