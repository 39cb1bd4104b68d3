// Stand-in for NGUI's UIDragDropItem and UIDragDropContainer: an item dragged with the pointer
// (OnDragStart, OnDrag, OnDragEnd, as the interface sends them) and dropped on the object under
// the pointer; a drop in a container moves the item into it, a drop elsewhere sends it back.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mParent;
	protected bool mDragging = false;

	void OnDragStart ()
	{
		if (!enabled || mDragging) return;
		StartDragging();
	}

	void OnDrag (Vector2 delta)
	{
		if (mDragging && enabled) OnDragDropMove(delta);
	}

	void OnDragEnd ()
	{
		if (mDragging && enabled) OnDragDropRelease(UICamera.hoveredObject);
	}

	/// <summary>
	/// Begins a drag: the item's place is kept so that it can come back.
	/// </summary>
	protected virtual void StartDragging ()
	{
		mDragging = true;
		mParent = transform.parent;
		OnDragDropStart();
	}

	protected virtual void OnDragDropStart () { }

	protected virtual void OnDragDropMove (Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	/// <summary>
	/// Ends the drag on the surface: into the container there (its reparentTarget if set), else back
	/// to the old parent; the grid or table that holds it lays out again.
	/// </summary>
	protected virtual void OnDragDropRelease (GameObject surface)
	{
		mDragging = false;
		UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		if (container != null)
			transform.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
		else
			transform.parent = mParent;

		Transform parent = transform.parent;
		if (parent != null)
		{
			UIGrid grid = parent.GetComponent<UIGrid>();
			if (grid != null) grid.repositionNow = true;
			UITable table = parent.GetComponent<UITable>();
			if (table != null) table.repositionNow = true;
		}
	}
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}
