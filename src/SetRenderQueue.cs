/*
 * Each frame, forces render queue values: outside UI mode on the shared material of this object's
 * renderer and of its direct children's renderers, in UI mode on the NGUI draw calls of this
 * sprite and its child sprites. With runOnlyOnce the component disables itself after its first
 * pass in play mode.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public bool isUI;

	public bool runOnlyOnce;

	public int renderQueue = 3000;

	private void Update()
	{
		if (!isUI)
		{
			if (base.GetComponent<Renderer>() != null && base.GetComponent<Renderer>().sharedMaterial != null)
			{
				// A renderQueue of -1 means following the parent sprite's draw call, two steps
				// above it; a parent draw call at 3000 gives 3002.
				if (renderQueue != -1)
				{
					base.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
				}
				else if (base.transform.parent.GetComponent<UISprite>().drawCall != null)
				{
					base.GetComponent<Renderer>().sharedMaterial.renderQueue = base.transform.parent.GetComponent<UISprite>().drawCall.renderQueue + 2;
				}
			}
			foreach (Transform child in base.transform)
			{
				// Children carrying their own SetRenderQueue are skipped, so their own setting
				// wins. Writing sharedMaterial changes every renderer that shares that material.
				if (child.GetComponent<Renderer>() != null && child.GetComponent<Renderer>().sharedMaterial != null && child.GetComponent<SetRenderQueue>() == null)
				{
					if (renderQueue != -1)
					{
						child.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
					}
					else if (base.transform.parent.GetComponent<UISprite>().drawCall != null)
					{
						child.GetComponent<Renderer>().sharedMaterial.renderQueue = base.transform.parent.GetComponent<UISprite>().drawCall.renderQueue + 2;
					}
				}
			}
		}
		else
		{
			if (base.GetComponent<UISprite>().drawCall != null)
			{
				base.GetComponent<UISprite>().drawCall.renderQueue = renderQueue;
			}
			foreach (Transform child in base.transform)
			{
				if (child.GetComponent<UISprite>().drawCall != null)
				{
					child.GetComponent<UISprite>().drawCall.renderQueue = renderQueue;
				}
			}
		}
		// The Application.isPlaying check keeps the component enabled outside play mode.
		if (runOnlyOnce && Application.isPlaying)
		{
			base.enabled = false;
		}
	}
}
