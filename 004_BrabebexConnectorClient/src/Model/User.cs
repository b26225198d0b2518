/*
 * Data contracts for a user profile and an address-book contact, plus the REST route templates for
 * user resources. Enum-like profile fields are stored as wire strings and converted with the
 * extensions in Serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	[DataContract]
	public sealed class User
	{
		[DataMember (Name = "id")]
		public string ID { get; set; }

		/// <summary>
		/// Sent as "origin"; holds a Domain wire string such as "BRABEBEX".
		/// </summary>
		[DataMember (Name = "origin")]
		public string Domain { get; set; }

		[DataMember (Name = "login")]
		public string Login { get; set; }

		/// <summary>
		/// Filled only when registering; BrabebexServiceClient sends it in clear in the model.
		/// </summary>
		[DataMember (Name = "password")]
		public string Password { get; set; }

		[DataMember (Name = "email")]
		public string EMail { get; set; }

		[DataMember (Name = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Holds a gender wire string such as "FEMALE"; null means no gender was given.
		/// </summary>
		[DataMember (Name = "gender")]
		public string Gender { get; set; }

		/// <summary>
		/// Stored as DateTime ticks when registering through BrabebexServiceClient, and null when
		/// no birth date was given.
		/// </summary>
		[DataMember (Name = "birthDate")]
		public long? BirthDate { get; set; }

		[DataMember (Name = "orientation")]
		public string Orientation { get; set; }

		[DataMember (Name = "relationshipStatus")]
		public string RelationshipStatus { get; set; }

		[DataMember (Name = "phone")]
		public string Phone { get; set; }

		[DataMember (Name = "aboutMe")]
		public string AboutMe { get; set; }

		/// <summary>
		/// Wire field "status", holding a string handled by DeserializeOnlineStatus.
		/// </summary>
		[DataMember (Name = "status")]
		public string OnlineStatus { get; set; }

		/// <summary>
		/// AvatarClient.SetDefault replaces this locally once the server call returns.
		/// </summary>
		[DataMember (Name = "avatar")]
		public Avatar Avatar { get; set; }

		[DataMember (Name = "bitsCount")]
		public int BitsCount { get; set; }

		public const string Register = "users";

		public const string UserProfile = "users/{0}";

		public const string UserAvatars = "users/{0}/avatars";

		public const string UserAvatar = "users/{0}/avatar";

		public const string UserAvatarId = "users/{0}/avatars/{1}";

		/// <summary>
		/// Route templates with {0} and {1} need their arguments supplied in placeholder order
		/// before use.
		/// </summary>
		public const string SetUserCurrentAvatar = "users/{0}/avatars/{1}/current";

		public const string UserContacts = "users/{0}/contacts";

		public const string UserBlock = "users/block/{0}";

		public const string UsersBlockedList = "users/block";

		public const string UserReport = "users/reported";
	}

	/// <summary>
	/// Holds a name plus lists of email addresses and phone numbers taken from an address book.
	/// </summary>
	[DataContract]
	public sealed class Contact
	{
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember (Name = "emails")]
		public IList<string> EMails { get; set; }

		[DataMember (Name = "phones")]
		public IList<string> Phones { get; set; }
	}
}
