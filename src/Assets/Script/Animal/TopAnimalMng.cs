/*
 * A battle unit's attack, skill, buff and heal calls each store the incoming value and flags,
 * start an animator state, and schedule delayed callbacks by name with Invoke. Those callbacks
 * spawn effects and change shared state on SharData.instance: HP, buff counters and stun. isPlayer
 * picks which side's HP is reduced. Effects are placed along the frontAnimal chain. Because
 * attakDam, isCritical and isStun are read only when the callback fires, a second call before then
 * overwrites what the first one will apply.
 */
using UnityEngine;

public class TopAnimalMng : MonoBehaviour {
	public float Hp;
	public float atk;
	public float skillValue = 100;
	public float addHp;
	public float addAtk;
	public float addSkill;
	/// <summary>
	/// CreateBuffEffect treats 0 as the attack buff and any other value as the damage buff.
	/// </summary>
	public int buffKind;		//0 Atk 1 Skill
	public int buyGold = 200;
	public int UpgradeGold = 100;
	public int shapeNum = 0;
	public bool isPlayer;
	public bool isHelper;
	public Animator avartar;
	public float skillHeight;
	public Transform effectTrans;
	public GameObject effect;
	public UI_Number prefabNum;
	public UI_Number prefabNum2;
	public CriticalMng prefabNum3;
	public TopAnimalMng frontAnimal;
	public float skillCreateTime = 0.5f;
	public float skillHitTime = .5f;
	public float skillTime = 1f;
	/// <summary>
	/// Holds the value from the latest Set* call until its delayed callback reads it; for heals it
	/// is a fraction of max HP, not a flat amount.
	/// </summary>
	private float attakDam;
	public GameObject skillEffect;
	public GameObject skillEffect2;
	public GameObject trailEffect;
	public AudioClip[] effectSound;
	public GameObject stunEffect;
	public int skillColor = 1;
	public int leaderColor = 1;
	public int leaderType;
	public float leaderValue;
	bool isCritical;
	bool isStun;
	
	public void SetDieAction(){
		avartar.CrossFade("Die",0.25f);
	}

	void OnEnable() {
	
	
	}

	public void SetReScale(Vector3 sc) {
		transform.localScale = sc;
	}

	public void SetDisAction(Vector3 po) {
		GameObject go =Instantiate(trailEffect,transform.position,Quaternion.identity) as GameObject;
		go.SendMessage("SetColor", po, SendMessageOptions.DontRequireReceiver);
	}

	public void SetAttack(float c){
		SetAttack( c,  false,  false);
	}

	public void SetAttack(float c,bool b){
		SetAttack(  c,  b,  false);
	}

	/// <summary>
	/// SetDamage applies attakDam 0.5 s later; the two-argument overloads above pass false for any
	/// flag they omit.
	/// </summary>
	public void SetAttack(float c,bool b,bool b2){
		isCritical=b;
		isStun=b2;
		attakDam=c;
		avartar.CrossFade("Attack",0.25f);
		Invoke("SetDamage",0.5f);
	}


	/// <summary>
	/// A helper also tweens to a fixed spot, starting 1.25 s later and taking 1 s. The hit and the
	/// visual effect are timed separately by skillHitTime and skillCreateTime. Clip index 2 plays
	/// only when at least three clips exist.
	/// </summary>
	public void SetAttackSkillAction(float c,bool b,bool b2){
		isCritical=b;
		isStun=b2;
		if(isHelper){
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-400, -350, -10),"time",1,"delay",1.25f));
		}
		
		avartar.CrossFade("Skill",0);
		attakDam=c;
		Invoke("SetDamageSkillEffect",skillHitTime);
		Invoke("CreateSkillEffect",skillCreateTime);
		if(effectSound.Length>2){
			SharData.instance.PlayEffect(effectSound[2]);
		}

	}

	public void SetAttackSkillAction(float c,bool b){
		SetAttackSkillAction( c,b, false);
	}
	
	public void SetAttackSkillAction(float c){
		SetAttackSkillAction( c,false, false);
	}

	/// <summary>
	/// Expects effectSound to hold at least two clips, since index 1 is read without a length
	/// check.
	/// </summary>
	public void SetBuffSkillAction(float c){
		if(isHelper){
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-400, -350, -10),"time",1,"delay",1.25f));
		}
		avartar.CrossFade("Skill",0);
		attakDam=c;
		Invoke("CreateBuffEffect",skillCreateTime);
		SharData.instance.PlayEffect(effectSound[1]);
	}
	
	/// <summary>
	/// c is a share of playerMaxHp: 0.2 with a max of 500 restores 100.
	/// </summary>
	public void SetHillSkillAction(float c){
		if(isHelper){
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-400, -350, -10),"time",1,"delay",1.25f));
		}
		avartar.CrossFade("Skill",0);
		attakDam=c;
		Invoke("SetHillEffect",skillHitTime);
		Invoke("CreateHealEffect",skillCreateTime);
		if(effectSound.Length>1){
			SharData.instance.PlayEffect(effectSound[1]);
		}
	}

	void CreateSkillEffect() {
		// Reaches three links down the chain, so all three frontAnimal references must be set.
		Vector3 v=frontAnimal.frontAnimal.frontAnimal.transform.position;
		v.z-=30;
		// When skillEffect2 is set, non-player units use it and player units use skillEffect;
		// otherwise both use skillEffect.
		if (skillEffect2 != null) {
			if(!isPlayer){
				Instantiate(skillEffect2,v,Quaternion.identity);
			}else{
				Instantiate(skillEffect,v,Quaternion.identity);
			}
		} else {
			Instantiate(skillEffect,v,Quaternion.identity);
		}
		
	}

	void CreateBuffEffect(){
		Vector3 v=frontAnimal.frontAnimal.transform.position;
		v.z-=30;
		Instantiate(skillEffect,v,Quaternion.identity);
		
		// Arms the chosen buff with a count of 3 and the stored value.
		if(buffKind==0){
			SharData.instance.buffAtkCount=3;
			SharData.instance.buffAtkValue=attakDam;
		}else{
			SharData.instance.buffDamCount=3;
			SharData.instance.buffDamValue=attakDam;
		}
		
	}

	void CreateHealEffect(){
		Vector3 v=frontAnimal.frontAnimal.transform.position;
		v.z-=50;
		Instantiate(skillEffect,v,Quaternion.identity);
	}

	void SetHillEffect(){
		float dam=0;
		dam=attakDam*SharData.instance.playerMaxHp;
		SharData.instance.playerHp+=dam;
		// Clamps so healing never lifts HP above its maximum.
		if(SharData.instance.playerHp>SharData.instance.playerMaxHp){
			SharData.instance.playerHp=SharData.instance.playerMaxHp;
		}
		Vector3 v=frontAnimal.frontAnimal.effectTrans.position;
		v.z-=10;
		UI_Number num=Instantiate(prefabNum2,v,Quaternion.identity) as UI_Number;
		// The cast truncates, so 99.7 healed shows as 99.
		num.number=(int)dam;
	}

	/// <summary>
	/// Damage hits the direct front unit, while CreateSkillEffect places its visual three links
	/// ahead.
	/// </summary>
	void SetDamageSkillEffect(){
		if(frontAnimal==null){
			return ;
		}
		
		Vector3 v=frontAnimal.effectTrans.position;
		v.z-=10;

		float dam=0;
		if(isPlayer){
			dam=attakDam;

			SharData.instance.enemyHp-=dam;
		}else{
			dam=attakDam;

			SharData.instance.playerHp-=dam;
		}
		if(isCritical){
			CriticalMng num=Instantiate(prefabNum3,v,Quaternion.identity) as CriticalMng;
			num.ui_num.number=(int)dam;
		}else{
			UI_Number num=Instantiate(prefabNum,v,Quaternion.identity) as UI_Number;
			num.number=(int)dam;
		}
		// Stores the spawned stun object on SharData and sets stunCount to 1.
		if(isStun){
			SharData.instance.stunEffectObject=Instantiate(stunEffect,v,Quaternion.identity) as GameObject;
			SharData.instance.stunCount=1;
		}

		frontAnimal.avartar.Play("Damage");
		// With two or more clips both index 1 and 0 play; otherwise only index 0, so the array
		// must not be empty.
		if(effectSound.Length>1){
			SharData.instance.PlayEffect(effectSound[1]);
			SharData.instance.PlayEffect(effectSound[0]);
		}else{
			SharData.instance.PlayEffect(effectSound[0]);
		}
	}

	/// <summary>
	/// Public, and also called by name through Invoke from SetAttack.
	/// </summary>
	public void SetDamage(){
		if(frontAnimal==null){
			return ;
		}
		SharData.instance.PlayEffect(effectSound[0]);
		Vector3 v=frontAnimal.effectTrans.position;
		v.z-=10;
		Instantiate(effect,v,Quaternion.identity);
		
		if(isPlayer){
			SharData.instance.enemyHp-=attakDam;
		}else{
			SharData.instance.playerHp-=attakDam;
		}
		if(isCritical){
			CriticalMng num=Instantiate(prefabNum3,v,Quaternion.identity) as CriticalMng;
			num.ui_num.number=(int)attakDam;
		}else{
			// Moves the plain number one more unit in z; in this branch the stun effect below also
			// spawns at the shifted point.
			v.z--;
			UI_Number num=Instantiate(prefabNum,v,Quaternion.identity) as UI_Number;
			num.number=(int)attakDam;
		}
		if(isStun){
			SharData.instance.stunEffectObject=Instantiate(stunEffect,v,Quaternion.identity) as GameObject;
			SharData.instance.stunCount=1;
		}

		frontAnimal.avartar.Play("Damage");
	}

	
}
