/*
 * Drives a settings panel with two toggles. A tap is raycast in 2D against clickLayer, the tagged
 * button flips sound or effects in shared data, and the two sprites are redrawn to show each flag.
 */
using UnityEngine;

public class PahseMng : MonoBehaviour
{
	public SpriteRenderer[] spRenderers;
	public LayerMask clickLayer;
	public AudioClip buttonClickSound;

	void OnEnable()
	{
		SetButtons();
	}

	void SetButtons()
	{
		// OnEnable calls this, so reopening the panel shows the current flags.
		spRenderers[0].enabled = SharData.instance.soundEnable;
		spRenderers[1].enabled = SharData.instance.effectEnable;
	}


	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(camRay.origin, camRay.direction, 1000, clickLayer);

			if (hit.collider != null)
			{
				if (hit.collider.CompareTag("button3"))
				{
					SharData.instance.ChangeSound(!SharData.instance.soundEnable);
					SetButtons();
					SharData.instance.PlayEffect(buttonClickSound);
				}

				if (hit.collider.CompareTag("button4"))
				{
					SharData.instance.effectEnable = !SharData.instance.effectEnable;
					SetButtons();
					SharData.instance.PlayEffect(buttonClickSound);
				}
			}

		}
	}

}
