/*
 * Maps integer ids to fixed display data through lookup switches: a chip id to its English name,
 * its cost and a Chinese-language description, and an enemy id to a Chinese-language name. Each
 * method is a pure function of its argument with no shared state, so the methods can be called in
 * any order. They do not cover the same set of ids, so a chip can have a name but no cost or
 * description. Ids with no matching case fall back to an empty string, or to -1 for cost.
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour {
/// <summary>
/// Returns the English display name for a chip id by direct switch lookup. Ids with cases are 1–37,
/// 51–57 and 101–107; any other id leaves the initial empty string in place.
/// </summary>
private string GetChipName(int id){
string returnValue = string.Empty;
switch (id) {
			case 1: // ALA
				returnValue = "Swiftness";
				break;
			// Stat chips come in three tiers that share one order (vitality, strength, dexterity,
			// tech, intelligence, faith) with an offset of 50 between tiers: 2–7, 52–57 and
			// 102–107. For example, ids 3, 53 and 103 give "Strength I", "Strength II" and
			// "Strength X".
			case 2: // VIT1
				returnValue = "Vitality I";
				break;
			case 3: // STR1
				returnValue = "Strength I";
				break;
			case 4: // DEX1
				returnValue = "Dexterity I";
				break;
			case 5: // TEC1
				returnValue = "Tech I";
				break;
			case 6: // INT1
				returnValue = "Intelligence I";
				break;
			case 7: // FAI1
				returnValue = "Faith I";
				break;
			case 8: // P1SHD
				returnValue = "Photon Blade";
				break;
			case 9: // P1AAA
				returnValue = "Dancing Slash";
				break;
			case 10: // P1SPF
				returnValue = "Triple Shot";
				break;
			case 11: // P1LAS
				returnValue = "Atalanta's Eye";
				break;
			case 12: // P1HND
				returnValue = "Plasma Grenade";
				break;
			case 13: // P1RIF
				returnValue = "Gadget Turret";
				break;
			case 14: // MAGFIR
				returnValue = "Blaze";
				break;
			case 15: // MAGTHU
				returnValue = "Shock";
				break;
			case 16: // MGAHL
				returnValue = "Healing Ward";
				break;
			case 17: // MAGSHL
				returnValue = "Bubble";
				break;
			case 18: // P1BRS
				returnValue = "Berserk";
				break;
			case 19: // P1EXS
				returnValue = "Megaslash";
				break;
			case 20: // P1BEA
				returnValue = "Hyperbeam";
				break;
			case 21: // P1TRK
				returnValue = "Trickster";
				break;
			case 22: // P1QCP
				returnValue = "Quadracopter";
				break;
			case 23: // P1BOM
				returnValue = "Cluster Bomber";
				break;
			case 24: // P1INF
				returnValue = "Inferno";
				break;
			case 25: // P1INT
				returnValue = "Enhanced Mind";
				break;
			case 26: // MAGANG
				returnValue = "Angelic Augur";
				break;
			case 27: // P1RSH
				returnValue = "Prism";
				break;
			// Ids 28–37 reuse the names of ids 8–17 in the same order, so id 28 and id 8 both give
			// "Photon Blade". A name therefore does not identify a chip, and callers must keep the
			// id to tell them apart.
			case 28: // P2SHD
				returnValue = "Photon Blade";
				break;
			case 29: // P2AAA
				returnValue = "Dancing Slash";
				break;
			case 30: // P2SPF
				returnValue = "Triple Shot";
				break;
			case 31: // P2LAS
				returnValue = "Atalanta's Eye";
				break;
			case 32: // P2HND
				returnValue = "Plasma Grenade";
				break;
			case 33: // P2RIF
				returnValue = "Gadget Turret";
				break;
			case 34: // MAGFI2
				returnValue = "Blaze";
				break;
			case 35: // MAGTH2
				returnValue = "Shock";
				break;
			case 36: // MGAHL2
				returnValue = "Healing Ward";
				break;
			case 37: // MAGSH2
				returnValue = "Bubble";
				break;
			case 51: // ALA2
				returnValue = "Alacrity";
				break;
			case 52: // VIT2
				returnValue = "Vitality II";
				break;
			case 53: // STR2
				returnValue = "Strength II";
				break;
			case 54: // DEX2
				returnValue = "Dexterity II";
				break;
			case 55: // TEC2
				returnValue = "Tech II";
				break;
			case 56: // INT2
				returnValue = "Intelligence II";
				break;
			case 57: // FAI2
				returnValue = "Faith II";
				break;
			// Id 101 gives the same name as id 51, and both differ from id 1's "Swiftness".
			case 101: // ALA3
				returnValue = "Alacrity";
				break;
			case 102: // VIT3
				returnValue = "Vitality X";
				break;
			case 103: // STR3
				returnValue = "Strength X";
				break;
			case 104: // DEX3
				returnValue = "Dexterity X";
				break;
			case 105: // TEC3
				returnValue = "Tech X";
				break;
			case 106: // INT3
				returnValue = "Intelligence X";
				break;
			case 107: // FAI3
				returnValue = "Faith X";
				break;
				
		}
		// An id between cases, such as 38, 50 or 58, reaches here with the empty string unchanged.
		return returnValue;
	}

	/// <summary>
	/// Returns a chip's cost by switch lookup. Only id 1 and ids 8–27 have a value, from 2 for id 9
	/// up to 75 for id 22. Every stat chip, ids 28–37 and the 50- and 100-range ids fall to the
	/// default.
	/// </summary>
	private int GetChipCost(int id){
		int returnValue = 0;
switch (id) {
				case 1:
					returnValue = 5;
				break;
				case 8:
					returnValue = 10;
				break;
				case 9:
					returnValue = 2;
				break;
				case 10:
					returnValue = 10;
				break;
				case 11:
					returnValue = 10;
				break;
				case 12:
					returnValue = 5;
				break;
				case 13:
					returnValue = 10;
				break;
				case 14:
					returnValue = 5;
				break;
				case 15:
					returnValue = 5;
				break;
				case 16:
					returnValue = 15;
				break;
				case 17:
					returnValue = 10;
				break;
				case 18:
					returnValue = 25;
				break;
				case 19:
					returnValue = 25;
				break;
				case 20:
					returnValue = 25;
				break;
				case 21:
					returnValue = 10;
				break;
				case 22:
					returnValue = 75;
				break;
				case 23:
					returnValue = 40;
				break;
				case 24:
					returnValue = 25;
				break;
				case 25:
					returnValue = 25;
				break;
				case 26:
					returnValue = 25;
				break;
				case 27:
					returnValue = 25;
				break;
				// Any id without a cost gives -1 rather than 0, so a caller can tell "no cost
				// entry" apart from a real price. Every listed cost is positive.
				default:
					returnValue = -1;
				break;
		}
		return returnValue;
	}

	/// <summary>
	/// Returns a chip's description text by switch lookup. Cases cover ids 1–27, 52–57 and 102–107,
	/// so some ids that have a name, such as 28–37, 51 and 101, get the empty string here.
	/// </summary>
	private string GetChipDesc(int id){
		string returnValue = string.Empty;
switch (id) {
				case 1: // ALA
					// The descriptions are Chinese-language strings, and longer ones contain
					// embedded "\n" breaks. Those breaks set the text's line wrapping as written,
					// so editing the text may also mean moving them.
					returnValue = "+7 移动速度持续20秒。";
				break;
				case 2: // VIT1
					// Stat chip descriptions follow the tier layout: +3 for ids 2–7, +7 for ids
					// 52–57 and +15 for ids 102–107. For example, id 54 gives "+7" dexterity,
					// matching the name "Dexterity II".
					returnValue = "+3 体力";
				break;
				case 3: // STR1
					returnValue = "+3 力量";
					break;
				case 4: // DEX1
					returnValue = "+3 敏捷";
					break;
				case 5: // TEC1
					returnValue = "+3 技巧";
					break;
				case 6: // INT1
					returnValue = "+3 智力";
					break;
				case 7: // FAI1
					returnValue = "+3 信仰";
					break;
				case 8: // P1SHD
					returnValue = "召唤一枚巨型能量之刃环绕在你的周围，\n持续20秒。所造成伤害取决于力量值。";
					break;
				case 9: // P1AAA
					returnValue = "朝光标所在方向冲刺，并于相反方向\n射出一颗能量球。所造成伤害取决于\n力量值。";
					break;
				case 10: // P1SPF
					returnValue = "枪或加农炮的下一次攻击将发射3枚\n弹药。";
					break;
				case 11: // P1LAS
					returnValue = "朝光标方向召唤一颗亚特兰特之眼。所有\n穿过的枪或加农炮的弹药将会得到\n伤害加成。所造成伤害取决于敏捷值。";
					break;
				case 12: // P1HND
					returnValue = "朝光标方向投掷一个小型等离子装置。\n短暂延迟后爆炸。所造成伤害取决于技巧值。";
					break;
				case 13: // P1RIF
					returnValue = "召唤一座小型炮台朝你的光标方向\n开火。所造成伤害取决于技巧值。";
					break;
				case 14: // MAGFIR
					returnValue = "朝光标方向发射一枚\n火球。所造成伤害取决于魔法值。";
					break;
				case 15: // MAGTHU
					returnValue = "垂直地落下一道闪电。所造成伤害取决于魔法值。";
					break;
				case 16: // MGAHL
					returnValue = "在你的所在位置召唤一个治愈空间，使你的盟友\n每秒恢复1HP。效果持续时间等同于你的信仰\n数值。";
					break;
				case 17: // MAGSHL
					returnValue = "所有附近的盟友获得一枚气泡盾，持续20秒，\n下一次所遭受攻击的伤害减少你信仰数值的1/4。\n最多减少25点伤害。";
					break;
				case 18: // P1BRS
					returnValue = "使你的力量翻倍，持续15秒。";
					break;
				case 19: // P1EXS
					returnValue = "召唤一枚巨型能量之刃环绕在你的周围，\n持续20秒。所造成伤害取决于2倍的力量值。";
					break;
				case 20: // P1BEA
					returnValue = "发射一道巨大的光束，所造成伤害取决于5倍的敏捷值。";
					break;
				case 21: // P1TRK
					returnValue = "当装备枪或加农炮时，提升15点移动\n速度，15点冲刺速度，同时拥有25%的几率免疫伤害，\n持续20秒。";
					break;
				case 22: // P1QCP
					returnValue = "召唤一架星域直升机发射15枚炮弹。所造成伤害取决于3倍的技巧值。";
					break;
				case 23: // P1BOM
					returnValue = "10秒内召唤20枚等离子手雷。";
					break;
				case 24: // P1INF
					returnValue = "发射一枚迅捷火球围绕你的光标跳动，\n持续15秒。所造成伤害取决于魔法值。";
					break;
				case 25: // P1INT
					returnValue = "35秒内恢复70点法力。";
					break;
				case 26: // MAGANG
					returnValue = "在你的所在位置召唤一位治愈占卜师，使你的盟友\n每秒恢复2HP。效果持续时间等同于你的信仰\n数值。";
					break;
				case 27: // P1RSH
					returnValue = "所有附近的盟友获得一枚棱镜盾，免疫所有\n之后的属性效果。效果持续时间等同于信仰值的1/6。";

					break;
				// The lookup jumps from id 27 to 52, so ids 28–37 and 51 have no description and
				// return the empty string, even though GetChipName has names for them.
				case 52: // VIT2
					returnValue = "+7 体力";
					break;
				case 53: // STR2
					returnValue = "+7 力量";
					break;
				case 54: // DEX2
					returnValue = "+7 敏捷";
					break;
				case 55: // TEC2
					returnValue = "+7 技巧";
					break;
				case 56: // INT2
					returnValue = "+7 智力";
					break;
				case 57: // FAI2
					returnValue = "+7 信仰";
					break;
				case 102: // VIT3
					returnValue = "+15 体力";
					break;
				case 103: // STR3
					returnValue = "+15 力量";
					break;
				case 104: // DEX3
					returnValue = "+15 敏捷";
					break;
				case 105: // TEC3
					returnValue = "+15 技巧";
					break;
				case 106: // INT3
					returnValue = "+15 智力";
					break;
				case 107: // FAI3
					returnValue = "+15 信仰";
					break;
		}
		return returnValue;
	}
	/// <summary>
	/// Returns an enemy's Chinese-language name by switch lookup for ids 1–37. There is no default
	/// case, so any other id, including 0 or a negative value, returns the empty string.
	/// </summary>
	private string GetEnemyName(int id){
string returnValue = string.Empty;
switch (id) {
				case 1:
					returnValue = "什穆";
				break;
				case 2:
					returnValue = "眼荚";
				break;
				case 3:
			returnValue = "沙丘虫";
					break;
				case 4:
			returnValue = "蠕虫";
					break;
				case 5:
			returnValue = "黄蜂";
					break;
				case 6:
			returnValue = "乌拉格拉克";
					break;
				case 7:
			returnValue = "蛞蝓领主";
					break;
				case 8:
			returnValue = "蛞蝓之母";
					break;
				case 9:
			returnValue = "查姆查姆";
					break;
				case 10:
			returnValue = "犀牛虫";
					break;
				case 11:
			returnValue = "巢灵";
					break;
				case 12:
			returnValue = "油团";
					break;
				case 13:
			returnValue = "史莱姆";
					break;
				case 14:
			returnValue = "岩石蜘蛛";
					break;
				case 15:
			returnValue = "斯洛皮";
					break;
				case 16:
			returnValue = "岩石甲虫";
					break;
				case 17:
			returnValue = "蘑菇";
					break;
				case 18:
			returnValue = "蓝蘑菇";
					break;
				case 19:
			returnValue = "蘑菇恶霸";
					break;
				case 20:
			returnValue = "古鱼";
					break;
				case 21:
			returnValue = "远古守卫";
					break;
				case 22:
			returnValue = "古兽";
					break;
				case 23:
			returnValue = "罗奇";
					break;
				case 24:
			returnValue = "远古魔像";
					break;
				case 25:
			returnValue = "食肉虫";
					break;
				case 26:
			returnValue = "疫病释放者";
					break;
				case 27:
			returnValue = "闪光虫";
					break;
				case 28:
			returnValue = "疫病兽";
					break;
				case 29:
			returnValue = "太空海盗";
					break;
				case 30:
			returnValue = "邪恶的";
					break;
				case 31:
			returnValue = "小精灵";
					break;
				case 32:
			returnValue = "雪怪";
					break;
				case 33:
			returnValue = "母蛾";
					break;
				case 34:
			returnValue = "双足飞龙";
					break;
				case 35:
			returnValue = "熔岩粘液";
					break;
				case 36:
			returnValue = "火焰史莱姆";
					break;
				case 37:
			returnValue = "火山龙";
					break;
		}
		// The result is never null: unmatched ids keep the empty string assigned at the start.
		return returnValue;
	}
}
