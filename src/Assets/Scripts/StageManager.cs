/*
 * On start, recomputes the team's stats, then places a copy of the selected animal's prefab under
 * playerAnimalTrans and shows its HP and attack. Later calls to SetPlayerAnimal swap the copy.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	public int tutoState;

	public AnimalManager animalMng;
	public Transform playerAnimalTrans;
	public TextMesh hpText;
	public TextMesh atkText;

	TopAnimalMng playerAnimal;

	void Start()
	{
		animalMng.ResetPlayerState ();
		SetPlayerAnimal ();
	}

	public void ClickTutoButton()
	{
		tutoState++;
	}

	public void SetPlayerAnimal()
	{
		// The previous copy is destroyed first, so only one animal stays on the stand.
		if (playerAnimal != null) {
			Destroy (playerAnimal.gameObject);
		}
		playerAnimal = Instantiate (animalMng.GetAnimals (SharData.instance.playerSelectAnaimal));
		playerAnimal.transform.parent = playerAnimalTrans;
		playerAnimal.transform.localPosition = Vector3.zero;

		SetPlayerAnimalStat ();
	}

	public void SetPlayerAnimalStat()
	{
		hpText.text = SharData.instance.playerMaxHp.ToString ();
		atkText.text = SharData.instance.playerAtk.ToString ();
	}
}
