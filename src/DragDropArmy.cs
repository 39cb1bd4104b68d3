/*
 * Lets an army icon be dragged onto another formation slot, swaps the two icons, and has RePlayer
 * exchange the formation positions.
 */
using UnityEngine;

public class DragDropArmy : UIDragDropItem {

    public Transform exParent;

    protected override void StartDragging()
    {
        // Recorded before the base class reparents the item, so the original slot is known at
        // release.
        exParent = transform.parent;
        base.StartDragging();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        RePlayer myPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<RePlayer>();
        UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
        GameObject oldChild = null;
        int heroIndex = int.Parse(exParent.parent.name);
        int newIndex = -1;

        if (surface != null && container != null)
        {
            newIndex = int.Parse(container.name);
            if (container.reparentTarget.childCount > 0)
            {
                // The target's occupant is captured before the base release drops the dragged item
                // there, then moved back into the vacated slot.
                oldChild = container.reparentTarget.GetChild(0).gameObject;
            }
        }

        base.OnDragDropRelease(surface);

        if (oldChild != null)
        {
            oldChild.transform.parent = exParent;
            NGUITools.MarkParentAsChanged(oldChild);
            NGUITools.FindInParents<UIGrid>(oldChild).repositionNow = true;
        }

        // A drop outside any container leaves newIndex at -1 and skips the exchange.
        if (newIndex != -1)
        {
            myPlayer.ExchangeFormation(heroIndex,newIndex);
        }
    }
}
