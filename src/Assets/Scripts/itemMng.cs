/*
 * Shows a money amount on an item and ties its look and clickability to that amount. A positive
 * amount uses sprites[0] with the collider enabled, and zero or less uses sprites[1] with it
 * disabled.
 */
using UnityEngine;

public class itemMng : MonoBehaviour {

	public Sprite[] sprites;

	public SpriteRenderer spriteRenderer;
	public BoxCollider2D collider;
	public TextMesh textMEsh;


	int money;

	public void SetMoney(int value)
	{
		money = value;

		textMEsh.text = money.ToString ();

		if (money > 0) {
			spriteRenderer.sprite = sprites[0];
			collider.enabled = true;
		} else {
			spriteRenderer.sprite = sprites[1];
			collider.enabled = false;
		}
	}

	/// <summary>
	/// Reapplies the look for the stored amount, for example after SetOff, so an item that still
	/// holds money becomes clickable again.
	/// </summary>
	public void SetOn()
	{
		if (money > 0) {
			spriteRenderer.sprite = sprites[0];
			collider.enabled = true;
		} else {
			spriteRenderer.sprite = sprites[1];
			collider.enabled = false;
		}
	}

	/// <summary>
	/// Forces the inactive look whatever the amount, and leaves money unchanged.
	/// </summary>
	public void SetOff()
	{
		spriteRenderer.sprite = sprites[1];
		collider.enabled = false;
	}

	public int GetMoney()
	{
		return money;
	}
}
