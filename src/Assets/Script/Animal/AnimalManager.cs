/*
 * Builds the player's team stats. Each animal's prefab is chosen as normal or evolved from its
 * saved evolution value. The leader's and both helpers' stats are then summed and handed to
 * SharData.
 */
using UnityEngine;

public class AnimalManager : MonoBehaviour {

	//index = animal number
	public TopAnimalMng[] animals;
	public TopAnimalMng[] evolutionAnimals;

	public TopAnimalMng GetAnimals(int i)
	{
		return GetAnimals (i, SharData.instance.GetAnimalEvolution (i));
	}

	public TopAnimalMng GetAnimals(int i, int evolution)
	{
		// Any evolution above 0 selects evolutionAnimals. Both arrays are indexed by animal
		// number.
		if (evolution > 0)
			return evolutionAnimals [i];
		return animals [i];
	}

	public Sprite GetAnimalSprite(int i)
	{
		return GetAnimals (i).GetComponentInChildren<SpriteRenderer> ().sprite;
	}

	//leader and helpers stats
	public void ResetPlayerState()
	{
		int[] team = { SharData.instance.playerSelectAnaimal, SharData.instance.playerhelperAnimal1, SharData.instance.playerhelperAnimal2 };
		float atk = 0;
		float hp = 0;

		for (int i = 0; i < team.Length; i++) {
			// A negative slot is empty and adds nothing.
			if (team [i] < 0)
				continue;
			TopAnimalMng temp = GetAnimals (team [i]);
			int level = SharData.instance.GetAnimalData (team [i]);
			// Stats grow linearly with the value from GetAnimalData. For example, atk 10, addAtk 2
			// and level 3 give 16.
			atk += temp.atk + (temp.addAtk * level);
			hp += temp.Hp + (temp.addHp * level);
		}
		SharData.instance.SetPlayerStateAddAnimal (atk, hp);
	}
}
