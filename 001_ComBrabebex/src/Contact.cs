namespace Com.Brabebex
{
	/// <summary>
	/// A person from the address book: a name with one phone number or one e-mail address.
	/// </summary>
	public class Contact
	{
		public string Name { get; set; }

		public string Phone { get; set; }

		public string Email { get; set; }

		public ContactSource Source { get; set; }
	}
}
