namespace SqlTools
{
	/// <summary>
	/// The version the activation check leaves the program in.
	/// </summary>
	public class Constant
	{
		public enum enVersion { Trial, Full }
		public static enVersion Version;
	}
}
