/*
 * Shows one of three child notices (prepare, enemy counter or boss), chosen from the shared stage
 * progress.
 */
using UnityEngine;

public class GameNoticeUi : MonoBehaviour
{
	public GameObject[] childs;
	public UI_Number[] nums;

	public void SetKind(int i)
	{
		if(i==1)
		{
			// With now at 4 and max at 5, 4+1 equals 5, so the last enemy gets the boss notice.
			if(SharData.instance.stageNowEnemy+1==SharData.instance.stageMaxEnemy)
			{
				//boss
				childs[2].SetActive(true);
				childs[1].SetActive(false);
				childs[0].SetActive(false);
			}
			else
			{
				childs[1].SetActive(true);
				childs[0].SetActive(false);
				childs[2].SetActive(false);
				
				nums[0].number = SharData.instance.stageNowEnemy+1;
				nums[1].number = SharData.instance.stageMaxEnemy;
			}
		}
		//prepare
		else
		{
			childs[0].SetActive(true);
			childs[1].SetActive(false);
			childs[2].SetActive(false);
		}
	}
}
