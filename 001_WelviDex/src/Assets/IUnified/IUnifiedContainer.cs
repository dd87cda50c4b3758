/*
 * Wraps references typed by an interface so they can also sit in the inherited Unity object field,
 * and adds list helpers for such wrappers. Reading Result casts the inherited ObjectField to
 * TResult on first use and caches it in _result. Setting Result stores the value and mirrors it
 * into ObjectField. Object does the reverse, filling an empty ObjectField from _result.
 * ToContainerList builds one container per interface through the Result setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.IUnified
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Linear scan from the front that returns the first matching index, or -1 for an empty
        /// list or no match.
        /// </summary>
        public static int FirstIndexWhere<T>(this IList<T> list, Func<T, bool> predicate)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (predicate(list[i]))
                    return i;
            }

            return -1;
        }

        public static List<TContainer> ToContainerList<TContainer, TInterface>(this IEnumerable<TInterface> interfaces)
            where TContainer : IUnifiedContainer<TInterface>, new()
            where TInterface : class
        {
            // A null source gives null rather than an empty list.
            if (interfaces == null)
                return null;

            return interfaces
                .Select(i =>
                {
                    var container = new TContainer();
                    container.Result = i;
                    return container;
                })
                .ToList();
        }
    }
}

[Serializable]
public abstract partial class IUnifiedContainer<TResult> : IUnifiedContainerBase.IUnifiedContainerBase where TResult : class
{
    TResult _result;
    protected IUnifiedContainer() { }

    public TResult Result
    {
        // Once _result is non-null, later reads return it without looking at ObjectField again.
        get { return _result ?? (_result = ObjectField as TResult); }
        set
        {
            _result = value;
            // A value that is not a UnityEngine.Object leaves ObjectField null, so it is held only
            // in _result.
            ObjectField = _result as UnityEngine.Object;
        }
    }

    public UnityEngine.Object Object
    {
        get
        {
            return ObjectField != null
                ? ObjectField
                : ObjectField = _result as UnityEngine.Object;
        }
    }
}
