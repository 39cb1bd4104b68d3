using UnityEngine;

/// <summary>
/// Keeps the cursor mode that clicks read: normal, selling, throwing away, choosing a target for a
/// car-fight weapon or crew member, or for a hero skill, and dragging. While a car-fight target is
/// being chosen, nowChooseCarFightTargetSource is the weapon or crew object choosing it; leaving
/// that mode clears it and closes the car fight's target menu.
/// </summary>
public class CursorManager : MonoBehaviour
{
	public CursorType cursorType = CursorType.normal;
	public GameObject nowChooseCarFightTargetSource;

	private static CursorManager _instance;
	public static CursorManager Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void ChangeCursorType(CursorType type)
	{
		cursorType = type;
		if (type != CursorType.chooseCarFightTarget && nowChooseCarFightTargetSource != null)
		{
			nowChooseCarFightTargetSource = null;
			if (CarFightController.Instance != null)
			{
				CarFightController.Instance.UnshowChooseTargetUI();
			}
		}
	}

	/// <summary>
	/// The number is the CursorType value, as the buttons named after it pass it.
	/// </summary>
	public void ChangeCursorType(int type)
	{
		ChangeCursorType((CursorType)type);
	}
}
