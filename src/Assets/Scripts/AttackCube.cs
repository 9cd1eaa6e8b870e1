/*
 * Computes the damage of a player hit when its trigger meets a collider on layer 9 or 28, after
 * calling acube on GameScript. Damage starts from final stat 1, gains a bonus chosen by the item
 * id in equipped slot 0, and may crit. It is then sent as a pair of damage and player x position
 * to the target's TD, directly on the server or by RPC to the server from a client.
 */
using UnityEngine;

public class AttackCube : UnityEngine.MonoBehaviour {

	public UnityEngine.GameObject crit;
	public UnityEngine.AudioClip critSound;

	public float finalATK = 5;
	
	private GameScript gameScript;
	
	void Awake () {
		gameScript = UnityEngine.Camera.main.gameObject.GetComponent("GameScript") as GameScript;
	}
	
	void OnEnable () {
		
	}
	
	void OnTriggerEnter (UnityEngine.Collider c) {
		if (c.gameObject.layer == 9 || c.gameObject.layer == 28) {
			gameScript.acube();
			SendDamage(c);
		}
	}
	
	private void SendDamage (UnityEngine.Collider c) {
	
		// Berserk adds final stat 1 a second time, doubling the base.
		int berserkBonus = 0;
		if (PlayerScript.berserkBool) {
			berserkBonus = gameScript.GetFinalStat(1);
		}
		
		float[] dmgx = new float[] {gameScript.GetFinalStat(1) + berserkBonus, MenuScript.player.transform.position.x};
		
		// Only the first matching id adds a bonus; for 370 and 376, failing the extra condition
		// means no bonus at all. Stat values are integers, so halves truncate: stat 7 gives 3.
		if (GameScript.equippedIDs[0] == 314) {
			dmgx[0] += gameScript.GetFinalStat(2);
		}
		else if (GameScript.equippedIDs[0] == 316) {
			dmgx[0] += gameScript.GetFinalStat(3);
		}
		else if (GameScript.equippedIDs[0] == 319) {
			dmgx[0] += gameScript.GetFinalStat(4) / 2;
		}
		else if (GameScript.equippedIDs[0] == 321) {
			// Three damage per missing mana point: maxmana 50 and mana 20 give +90.
			dmgx[0] += 3*(GameScript.maxmana - GameScript.mana);
		}
		else if (GameScript.equippedIDs[0] == 324) {
			dmgx[0] += gameScript.GetFinalStat(3) / 2;
		}
		else if (GameScript.equippedIDs[0] == 328) {
			dmgx[0] += gameScript.GetFinalStat(0);
		}
		else if (GameScript.equippedIDs[0] == 329) {
			dmgx[0] += gameScript.GetFinalStat(2) / 2;
		}
		else if (GameScript.equippedIDs[0] == 362) {
			dmgx[0] += gameScript.GetFinalStat(2) / 2;
		}
		else if (GameScript.equippedIDs[0] == 363) {
			dmgx[0] += gameScript.GetFinalStat(2) * 2;
		}
		else if (GameScript.equippedIDs[0] == 364) {
			dmgx[0] += gameScript.GetFinalStat(2);
		}
		else if (GameScript.equippedIDs[0] == 366) {
			dmgx[0] += 4*(GameScript.maxhp - GameScript.hp);
		}
		else if (GameScript.equippedIDs[0] == 367) {
			dmgx[0] += (gameScript.GetFinalStat(5) + gameScript.GetFinalStat(2)) / 2;
		}
		else if (GameScript.equippedIDs[0] == 369) {
			dmgx[0] += gameScript.GetFinalStat(4) / 2;
		}
		else if (GameScript.equippedIDs[0] == 370 && !PlayerScript.grounded) {
			dmgx[0] += gameScript.GetFinalStat(5) + gameScript.GetFinalStat(1);
		}
		else if (GameScript.equippedIDs[0] == 372) {
			dmgx[0] += gameScript.GetFinalStat(0) / 3;
		}
		else if (GameScript.equippedIDs[0] == 373) {
			dmgx[0] += gameScript.GetFinalStat(0) / 2;
		}
		else if (GameScript.equippedIDs[0] == 376 && GameScript.mana == GameScript.maxmana) {
			dmgx[0] += gameScript.GetFinalStat(4) + gameScript.GetFinalStat(5);
		}
		else if (GameScript.equippedIDs[0] == 377) {
			dmgx[0] += gameScript.GetFinalStat(2) / 2;
		}
		else if (GameScript.equippedIDs[0] == 378) {
			dmgx[0] += gameScript.GetFinalStat(2) / 2;
		}
		else if (GameScript.equippedIDs[0] == 379) {
			// With 10 or more mana this totals three times final stat 2.
			dmgx[0] += gameScript.GetFinalStat(2) * 2;
			if (GameScript.mana >= 10) {
				dmgx[0] += gameScript.GetFinalStat(2);
			}
		}
		
		int critChance = 0;
		
		if (GameScript.equippedIDs[0] == 369) {
			critChance = 10;
		}
		else if (GameScript.equippedIDs[0] == 372) {
			critChance = 20;
		}
		
		if (Menuu.curUniform == 1) {
			critChance += 5;
		}
		
		// A roll of 0 to 99 plus bonuses must reach 95, so the base chance is 5%. With MODS[11] at
		// 0, critChance 20 plus the uniform's 5 needs a roll of 70 or more, a 30% chance.
		if (Random.Range(0,100) + GameScript.MODS[11]*0.9f + critChance >= 95) {
			if (GameScript.equippedIDs[0] == 373) {
				gameScript.RecoverHP(5);
			}
			else if (GameScript.equippedIDs[0] == 378) {
				GameScript.mana = GameScript.maxmana;
				gameScript.UpdateMana();
			}
			GetComponent<AudioSource>().PlayOneShot(critSound, Menuu.soundLevel/10f);
			Instantiate(crit, transform.position, UnityEngine.Quaternion.identity);
			float critMultiplierBonus = 0;
			if (GameScript.equippedIDs[0] == 372) {
				critMultiplierBonus = 0.50f;
			}
			// For example, id 372 with MODS[12] at 2 multiplies by 1.5 + 0.1 + 0.5 = 2.1.
			dmgx[0] *= 1.5f + GameScript.MODS[12]*0.05f + critMultiplierBonus;
		}
		
		// Debug mode overrides every bonus and the crit multiplier.
		if (GameScript.debugMode) {
			dmgx[0] = 99999;
		}
		
		if (Network.isServer) {
			c.gameObject.SendMessage("TD", dmgx);
		}
		else {
			c.gameObject.GetComponent<NetworkView>().RPC("TD", RPCMode.Server, dmgx);
		}
	}
	
}
