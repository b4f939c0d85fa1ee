/*
 * A serializable slot that pairs an index with an optional item; hasItem is set true only when the
 * constructor gets a non-null item.
 */
using System;

[Serializable]
public class SavedInventorySlot<T>
{
    public int index;
    public bool hasItem;

    public T savedItem;

    public SavedInventorySlot()
    {
        hasItem = false;
    }

    public SavedInventorySlot(int index)
    {
        this.index = index;
        this.hasItem = false;
    }

    /// <summary>
    /// For a value-type T the null check always passes, so hasItem becomes true.
    /// </summary>
    public SavedInventorySlot(int index, T savedItem)
    {
        this.index = index;

        if (savedItem != null)
        {
            this.hasItem = true;
            this.savedItem = savedItem;
        }
        else
        {
            this.hasItem = false;
        }

    }

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }

    public bool HasItem()
    {
        return hasItem;
    }

    public T GetSavedItem()
    {
        return savedItem;
    }

}
