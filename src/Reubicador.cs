/*
 * Keeps this renderer's sorting order tied to its parent renderer's order, or pinned to a set
 * value. LoadReubicador applies one rule in priority order: behind the parent, two above it, a
 * fixed SortingOrder, or one above it by default. Update picks up a parent renderer that appears
 * later. It reapplies the rule when the parent's order differs from the last one recorded, or when
 * a pinned order has drifted.
 */
using UnityEngine;

public class Reubicador : MonoBehaviour
{
    public bool forceBehindFather;
    public bool forceSpaceForOutline;

    public bool ForceThisSortingOrder;
    public int SortingOrder;

    public int SortingLayerID;

    Renderer parentRenderer;
    Renderer thisRenderer;
    int oldParentSortingOrder;

    // Use this for initialization
    void Start()
    {
        thisRenderer = GetComponent<Renderer>();

        if (transform.parent != null)
        {
            parentRenderer = transform.parent.GetComponent<Renderer>();
        }
        
        LoadReubicador();
    }

    void LoadReubicador()
    {
        // With a parent at order 5, the child gets 4 here, 7 in the outline branch (leaving 6
        // free), and 6 by default.
        if (forceBehindFather && transform.parent != null && parentRenderer != null)
        {
            thisRenderer.sortingOrder = parentRenderer.sortingOrder - 1;
            // Recording the parent's order lets Update detect later changes to it.
            oldParentSortingOrder = parentRenderer.sortingOrder;
        }
        else
        {
            if (forceSpaceForOutline && transform.parent != null && parentRenderer != null)
            {
                thisRenderer.sortingOrder = parentRenderer.sortingOrder + 2;
                oldParentSortingOrder = parentRenderer.sortingOrder;
            }
            else {
                // A fixed SortingOrder is used only when neither parent-relative option applies.
                if (!ForceThisSortingOrder)
                {
                    if (transform.parent != null && parentRenderer != null)
                    {
                        if (thisRenderer.sortingOrder != parentRenderer.sortingOrder + 1)
                        {
                            thisRenderer.sortingOrder = parentRenderer.sortingOrder + 1;
                            oldParentSortingOrder = parentRenderer.sortingOrder;
                        }
                    }
                }
                else
                {
                    if (thisRenderer.sortingOrder != SortingOrder)
                    {
                        thisRenderer.sortingOrder = SortingOrder;

                    }
                }
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // A parent renderer missing at Start, or a parent assigned later, is looked up again each
        // frame until found.
        if (parentRenderer == null && transform.parent != null)
        {
            parentRenderer = transform.parent.GetComponent<Renderer>();
        }

        if (!ForceThisSortingOrder)
        {
            if (parentRenderer != null)
            {
                if (parentRenderer.sortingOrder != oldParentSortingOrder)
                {
                    LoadReubicador();
                }
            }
        }
        else
        {
            // In pinned mode, any outside change to this renderer's order is undone on the next
            // frame.
            if (thisRenderer != null)
            {
                if (thisRenderer.sortingOrder != SortingOrder)
                {
                    if (ForceThisSortingOrder)
                    {
                        LoadReubicador();
                    }
                }
            }
        }
    }
}
