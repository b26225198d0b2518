namespace FlurrySdk
{
	/// <summary>
	/// The gender codes that FlurryAgent.SetGender takes.
	/// </summary>
	public enum FlurryGender
	{
		Female = 0,
		Male = 1
	}
}
