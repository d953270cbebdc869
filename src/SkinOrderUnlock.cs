using System;

/// <summary>
/// Walks a fixed unlock order of skin ids.
/// </summary>
public class SkinOrderUnlock
{
    private string[] _order;

    public SkinOrderUnlock(string[] order)
    {
        _order = order;
    }

    /// <summary>
    /// The first id of the order that is not in unlocked, or null once all are unlocked.
    /// </summary>
    public string GetNextUnlock(string[] unlocked)
    {
        foreach (string id in _order)
        {
            if (unlocked == null || Array.IndexOf(unlocked, id) < 0)
            {
                return id;
            }
        }
        return null;
    }
}
