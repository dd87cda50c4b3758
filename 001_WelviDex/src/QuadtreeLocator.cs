/*
 * Keeps one QuadTree per owner type in a static table, so other code can look a tree up by type.
 */
using System;
using System.Collections.Generic;

public static class QuadTreeLocator
{
    static Dictionary<Type, object> quadTrees = new Dictionary<Type, object>();


    public static void Register<T>(Type ownerType, QuadTree<T> quadTree) where T: IQuadTreeObject
    {
        if (quadTrees.ContainsKey(ownerType))
        {
            // Registering the same type again replaces the earlier tree.
            quadTrees [ownerType] = quadTree;
        }
        else
        {
            quadTrees.Add(ownerType, quadTree);
        }
    }

    public static QuadTree<T> Find<T>(Type ownerType) where T: IQuadTreeObject
    {
        object o;
        if (quadTrees.TryGetValue(ownerType, out o))
        {
            // Yields null when the stored tree was registered with a different T.
            return o as QuadTree<T>;
        }
        else
        {
            return null;
        }

    }
}
