namespace FredCK
{
	/// <summary>
	/// Summary description for EnablePropertyValues.
	/// </summary>
	public enum EnablePropertyValues
	{
		/// <summary>
		/// Default is 0, so an unset field of this type holds Default.
		/// </summary>
		Default,
		True,
		False
	}
}
