/*
 * Sets up one stage tile on a selection screen from its number, star byte and boss count. Stages
 * 15 and 16 use the boss sprite and show a counter against thresholds of 30 and 32. They unlock
 * only when the star byte is nonzero and the count reaches the threshold. Other stages unlock
 * whenever the star byte is nonzero. An unlocked tile shows its number and three star icons, each
 * filled or empty according to a bit of the star byte.
 */
using UnityEngine;

public class stageBoxMng : MonoBehaviour {

	public SpriteRenderer renderer;
	public Sprite bossSprite;

	public Sprite[] startImages;
	public SpriteRenderer[] startRenderer;

	public TextMesh stageNum;
	
	public GameObject lockImage;

	public TextMesh bossmapText;
	
	public int stageNumber;
	/// <summary>
	/// Queried through SharData.GetBitData at positions 1 to 3, one position per star icon.
	/// </summary>
	public byte star;
	
	/// <summary>
	/// startRenderer needs at least three entries and startImages at least two, with index 0 as the
	/// filled icon and index 1 as the empty one.
	/// </summary>
	public void SetStageNum(int num, byte stars, int bossCount)
	{
		stageNumber = num;
		star = stars;

		// A zero star byte locks the tile whatever the stage type.
		if (stars > 0) {
			if (num == 15) {

				renderer.sprite = bossSprite;
				bossmapText.gameObject.SetActive(true);
				bossmapText.text = bossCount.ToString() + "/30";

				// Example: a bossCount of 29 shows 29/30 and keeps the tile locked, while 30 or
				// more unlocks it.
				if(bossCount >= 30)
				{

					lockImage.SetActive (false);
					stageNum.gameObject.SetActive(true);
					for (int i = 0; i < 3; i++) {
						startRenderer[i].gameObject.SetActive(true);
						// Icon i reflects position i + 1, so the three icons map to positions 1, 2
						// and 3.
						if( SharData.instance.GetBitData (star, i + 1))
						{
							startRenderer[i].sprite = startImages[0];
						}
						else
						{
							startRenderer[i].sprite = startImages[1];
						}
					}
				}
				else
				{
					lockImage.SetActive (true);
					stageNum.gameObject.SetActive(false);
					
					for (int i = 0; i < 3; i++) {
						startRenderer[i].gameObject.SetActive(false);
					}
				}

				stageNum.text = num.ToString ();
			} else if (num == 16) {
				
				renderer.sprite = bossSprite;
				bossmapText.gameObject.SetActive(true);
				bossmapText.text = bossCount.ToString() + "/32";
				
				// Same unlock rule as stage 15, with a threshold of 32 instead of 30.
				if(bossCount >= 32)
				{
					lockImage.SetActive (false);
					stageNum.gameObject.SetActive(true);
					for (int i = 0; i < 3; i++) {
						startRenderer[i].gameObject.SetActive(true);
						if( SharData.instance.GetBitData (star, i + 1))
						{
							startRenderer[i].sprite = startImages[0];
						}
						else
						{
							startRenderer[i].sprite = startImages[1];
						}
					}
				}
				else
				{
					lockImage.SetActive (true);
					stageNum.gameObject.SetActive(false);
					
					for (int i = 0; i < 3; i++) {
						startRenderer[i].gameObject.SetActive(false);
					}
				}
				stageNum.text = num.ToString ();
			} else {
				// Ordinary stages unlock without any boss count check.
				lockImage.SetActive (false);
				stageNum.gameObject.SetActive(true);
				for (int i = 0; i < 3; i++) {
					startRenderer[i].gameObject.SetActive(true);
					if( SharData.instance.GetBitData (star, i + 1))
					{
						startRenderer[i].sprite = startImages[0];
					}
					else
					{
						startRenderer[i].sprite = startImages[1];
					}
				}
				stageNum.text = num.ToString ();
			}
		} else {
			// A locked tile shows the lock image and hides the number and all three star icons.
			lockImage.SetActive(true);
			stageNum.gameObject.SetActive(false);

			for (int i = 0; i < 3; i++) {
				startRenderer[i].gameObject.SetActive(false);
			}

			// Boss stages still show their progress counter while locked, even when the count
			// already meets the threshold.
			if (num == 15) {
				
				renderer.sprite = bossSprite;
				bossmapText.gameObject.SetActive(true);

				bossmapText.text = bossCount.ToString() + "/30";
			} else if (num == 16) {
				
				renderer.sprite = bossSprite;
				bossmapText.gameObject.SetActive(true);
				bossmapText.text = bossCount.ToString() + "/32";
			}
		}
	}
}
