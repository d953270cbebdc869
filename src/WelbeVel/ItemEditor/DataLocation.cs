namespace WelbeVel.ItemEditor {
    /// <summary>
    /// Where a field's value lives; new fields are written with location 0.
    /// </summary>
    public enum DataLocation {
        Local = 0,
    }
}
