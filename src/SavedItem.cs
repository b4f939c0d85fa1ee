/*
 * A base saved item that records its runtime type name and returns default Stats.
 */
using System;

[Serializable]
public class SavedItem
{
    public string type;

    public SavedItem()
    {
        type = this.GetType().ToString();
    }

    public virtual Stats GetStats()
    {
        return new Stats();
    }

}
