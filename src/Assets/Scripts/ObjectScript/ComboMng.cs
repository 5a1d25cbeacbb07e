/*
 * Shows a combo count on a UI_Number, either at once with SetCombo or later with SetComboDelay.
 * SetComboDelay queues values first in, first out, and each scheduled DelayUpdate shows the oldest
 * one. effectSounds needs at least two clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboMng : MonoBehaviour 
{
	public bool noDestroy;
	public float dealyTime = 1;
	public UI_Number uiNumber;
	public GameObject comboSprite;
	public TextMesh percentText;
	public AudioClip[] effectSounds;

	private List<int> combos = new List<int>();

	void LastShake()
	{
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(2,2,1), "time", 1));
		SharData.instance.PlayEffect(effectSounds[1], 0.5f);
	}

	void OnDisable()
	{
		uiNumber.number = 0;
	}

	/// <summary>
	/// Pops one queued value per call. An empty queue does nothing.
	/// </summary>
	void DelayUpdate()
	{
		if(combos.Count == 0) return;

		SharData.instance.PlayEffect(effectSounds[0], 0.25f);

		uiNumber.gameObject.SetActive(true);
		uiNumber.number = combos[0];
		combos.RemoveAt(0);

		iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBounce));
		comboSprite.SetActive(true);

		if(percentText != null)
		{
			// The number 3 gives 1 + 2 * 0.4 = 1.8, shown as "X 1.8%".
			percentText.text = "X " + (1f + (uiNumber.number - 1) * 0.4f).ToString() + "%";
		}
	}
	
	public void SetComboDelay(int c, float delay)
	{
		combos.Add(c);
		
		Invoke("DelayUpdate", delay);
	}
	
	public void SetCombo(int c)
	{
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(2,2,1), "time", 1));
		uiNumber.number = c;
		uiNumber.gameObject.SetActive(true);
		
		if(!noDestroy)
		{
			// Unless noDestroy is set, the object destroys itself dealyTime seconds after
			// SetCombo.
			Invoke("DelayDestroy", dealyTime);
		}
	}
	
	void DelayDestroy()
	{
		Destroy(gameObject);
	}
}
