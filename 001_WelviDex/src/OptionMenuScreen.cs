/*
 * A menu screen that collects its child Selectables once in Start and, when explicitNavigation is
 * set, links them into a straight chain along one axis. CacheChildren records each Selectable with
 * its RectTransform in hierarchy order. ConstructNavigation gives each one explicit links to its
 * neighbours, and GetSelectionForNavigatedTo falls back to the first cached child when no
 * selection is configured. That fallback reads the cached list, so it relies on Start having run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Interface;
using System;
using System.Collections.Generic;
using System.Linq;

public class OptionMenuScreen : MenuScreen
{
    [Header("Options")]
    [SerializeField]
    private Direction direction;

    [SerializeField]
    private bool explicitNavigation;

    private List<SelectableChild> selectableChildren;

    protected override void Start()
    {
        base.Start();

        // The children must be cached before navigation is built and before a default selection is
        // chosen.
        CacheChildren();

        ConstructNavigation(selectableChildren);
    }

    protected override GameObject GetSelectionForNavigatedTo()
    {
        if (SelectOnNavigatedTo == null)
        {
            int i = 0;
            Transform activeItem = null;

            // Takes the first child with a RectTransform. GetComponent returns null when a
            // Selectable has none, and such children are skipped.
            while (activeItem == null && i < selectableChildren.Count)
            {
                activeItem = selectableChildren[i].Transform;
                i++;
            }

            if (activeItem != null)
            {
                // The result is stored, so the search runs only on the first navigation to this
                // screen.
                SelectOnNavigatedTo = activeItem.gameObject;
            }
        }

        // If the key was set (from an Editor), or the key was just set right above from the previous statement with i.
        return base.GetSelectionForNavigatedTo();
    }

    private void CacheChildren()
    {
        selectableChildren = new List<SelectableChild>();
        // includeInactive is not passed, so only children active at Start are collected, and items
        // enabled later get no explicit links.
        foreach (Selectable selectable in GetComponentsInChildren<Selectable>())
        {
            RectTransform transform = selectable.GetComponent<RectTransform>();
            selectableChildren.Add(new SelectableChild(selectable, transform));
        }
    }

    private void ConstructNavigation(List<SelectableChild> children)
    {
        // Without explicitNavigation, the Selectables keep whatever navigation they were given in
        // the editor.
        if (!explicitNavigation) return;

        switch (direction)
        {
            case Direction.Vertical:
                // Explicit Top <-> Bottom.
                for (int i = 0; i < children.Count; i++)
                {
                    SelectableChild current = children[i];
                    // The ends stay null, so navigation does not wrap. For A, B and C in vertical
                    // order: A links up to nothing and down to B; B links up to A and down to C; C
                    // links up to B and down to nothing.
                    Selectable previous = i == 0 ? null : children[i - 1].Selectable;
                    Selectable next = i == children.Count - 1 ? null : children[i + 1].Selectable;
                    current.Selectable.navigation = VerticalNavigation(previous, next);
                }
                break;
            case Direction.Horizontal:
                // Explicit Left <-> Right.
                for (int i = 0; i < children.Count; i++)
                {
                    SelectableChild current = children[i];
                    Selectable previous = i == 0 ? null : children[i - 1].Selectable;
                    Selectable next = i == children.Count - 1 ? null : children[i + 1].Selectable;
                    current.Selectable.navigation = HorizontalNavigation(previous, next);
                }
                break;
        }
    }


    private Navigation HorizontalNavigation(Selectable previous, Selectable next)
    {
        Navigation navigation = new Navigation()
        {
            mode = Navigation.Mode.Explicit,
            selectOnLeft = previous,
            selectOnRight = next
        };

        return navigation;
    }

    /// <summary>
    /// Only the up and down links are set. Left and right stay null, so sideways input selects
    /// nothing from this element.
    /// </summary>
    private Navigation VerticalNavigation(Selectable previous, Selectable next)
    {
        Navigation navigation = new Navigation()
        {
            mode = Navigation.Mode.Explicit,
            selectOnUp = previous,
            selectOnDown = next
        };

        return navigation;
    }

    /// <summary>
    /// Pairs a Selectable with its RectTransform, which may be null.
    /// </summary>
    private class SelectableChild
    {
        private Selectable selectable;
        private RectTransform transform;

        public SelectableChild(Selectable selectable, RectTransform transform)
        {
            this.selectable = selectable;
            this.transform = transform;
        }

        public Selectable Selectable
        {
            get
            {
                return selectable;
            }
        }

        public RectTransform Transform
        {
            get
            {
                return transform;
            }
        }
    }

    public enum Direction
    {
        Horizontal,
        Vertical
    }
}
