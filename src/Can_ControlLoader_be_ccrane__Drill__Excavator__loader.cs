/// <summary>
/// Plain enum with two input action values, Single and Double.
/// </summary>
public enum TwoInputAction{Single, Double}
