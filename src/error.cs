namespace SqlTools
{
	/// <summary>
	/// Result codes of the activation check (getInfo); MainForm_Load switches on their values.
	/// </summary>
	public enum error : byte
	{
		error_0 = 0,
		error_1002 = 1,
		error_0002 = 2,
		error_0003 = 3,
		error_0004 = 4,
		error_0005 = 5,
		error_1005 = 6,
		error_1004 = 7,
		error_1001 = 8,
		error_0009 = 9
	}
}
