namespace WelbeVel.Tools {
	/// <summary>
	/// How Query.Where compares a stored number with the given value.
	/// </summary>
	public enum Condition {
		Equal,
		LessThan,
		LessOrEqual,
		GreaterThan,
		GreaterOrEqual,
		NotEqual,
		Proximity,
	}
}
