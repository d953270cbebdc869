namespace WelbeVel.Tools
{
    /// <summary>
    /// One layer picked in the inspector, kept as its index (0-31), not as a mask.
    /// </summary>
    [System.Serializable]
    public struct SingleUnityLayer
    {
        public int LayerIndex;
    }
}
