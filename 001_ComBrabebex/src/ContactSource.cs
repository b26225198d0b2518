/*
 * Names the two places a contact can come from: Facebook or the device's contacts.
 */
namespace Com.Brabebex
{
	 public enum ContactSource
	{
		Facebook,
		Contacts,
	}
}
