namespace SqlTools
{
	/// <summary>
	/// Levels of tablesView: DSN 0, Tables/Views/Procedures/Triggers 1, object 2, its details 3.
	/// </summary>
	public enum TreeDepthLevel
	{
		DsnNodeLevel = 0,
		FieldsNodeLevel = 2,
		DetailNodeLevel = 3
	}
}
