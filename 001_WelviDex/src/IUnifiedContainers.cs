/*
 * Presents a list of containers as a plain IList of the interface they wrap. Every member fetches
 * the list anew through the delegate, so the view always reflects whatever list the delegate
 * returns at that moment. Reads unwrap each container's Result and give null for a null container.
 * Writes wrap the item in a new TContainer. Lookups compare by reference, and a null item matches
 * a null container or one whose Result is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.IUnified;

public class IUnifiedContainers<TContainer, TInterface> : IList<TInterface>
    where TContainer : IUnifiedContainer<TInterface>, new() where TInterface : class
{
    /// <summary>
    /// Called on every operation; nothing is cached between calls.
    /// </summary>
    private readonly Func<IList<TContainer>> _getList;

    public IUnifiedContainers(Func<IList<TContainer>> getList)
    {
        _getList = getList;
    }

    public int Count
    {
        get { return _getList().Count; }
    }

    public bool IsReadOnly
    {
        get { return _getList().IsReadOnly; }
    }

    public IEnumerator<TInterface> GetEnumerator()
    {
        var list = _getList();
        // Enumeration is lazy over the list returned at this call.
        return list.Select(c => c == null ? null : c.Result).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Add(TInterface item)
    {
        var list = _getList();
        list.Add(new TContainer { Result = item });
    }

    public void Clear()
    {
        _getList().Clear();
    }

    public bool Contains(TInterface item)
    {
        return IndexOf(_getList(), item) >= 0;
    }

    public void CopyTo(TInterface[] array, int arrayIndex)
    {
        var list = _getList();
        var interfaces = list
            .Select(c => c == null ? null : c.Result)
            .ToList();
        // Copies a snapshot of the unwrapped values; Array.Copy throws if the target cannot hold
        // them all from arrayIndex.
        Array.Copy(interfaces.ToArray(), 0, array, arrayIndex, interfaces.Count);
    }

    public bool Remove(TInterface item)
    {
        var list = _getList();
        var index = IndexOf(list, item);
        if (index < 0)
            return false;

        // Only the first match is removed; duplicates further on stay.
        list.RemoveAt(index);
        return true;
    }

    public int IndexOf(TInterface item)
    {
        return IndexOf(_getList(), item);
    }

    public void Insert(int index, TInterface item)
    {
        var list = _getList();
        list.Insert(index, new TContainer { Result = item });
    }

    public void RemoveAt(int index)
    {
        _getList().RemoveAt(index);
    }

    public TInterface this[int index]
    {
        get
        {
            var container = _getList()[index];
            return container == null ? null : container.Result;
        }
        set
        {
            var list = _getList();
            // The slot gets a new container instead of changing the Result of the old one.
            list[index] = new TContainer() { Result = value };
        }
    }

    private static int IndexOf(IList<TContainer> list, TInterface item)
    {
        return list.FirstIndexWhere(c =>
        {
            if (item == null)
                return c == null || c.Result == null;

            // With the class constraint, == here is reference equality, so equal but distinct
            // objects do not match.
            return c != null && c.Result == item;
        });
    }
}
