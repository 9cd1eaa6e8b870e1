/*
 * Maps small integer ids to fixed display strings for this part of the GameScript MonoBehaviour:
 * item descriptions, race names, augment names, uniform names, class names and allegiance names.
 * Each method is a pure lookup over one switch statement and reads or writes no fields, so the
 * methods can be called in any order and as often as needed with the same result. Multi-line item
 * texts contain embedded \n breaks, so the caller receives them already wrapped. Ids with no
 * matching case resolve to an empty string in every method except GetRaceName, which returns
 * "???".
 */
using UnityEngine;

public partial class GameScript : MonoBehaviour
{
    /// <summary>
    /// Returns the description text for an item id by picking one literal per case, never composing
    /// strings at runtime, so every level number or amount appears verbatim in its literal. Ids
    /// fall into blocks: 1–40 have a category line plus a level line, 44–74 have individually
    /// worded entries, 86–91 name crafting uses, 101–140 are leveled texts, 201–224 share one text,
    /// and 1000–1005, 2501–2545 and 2600–2611 are groups that each share a single text. Any id
    /// outside the listed cases, including gaps such as 41–43 or 75–85, yields an empty string.
    /// </summary>
    private string GetItemDesc(int id)
    {
        // Declared without a value; the compiler accepts the return at the end only because every
        // switch branch, default included, assigns it before breaking.
        string itemDesc;
        // The switch uses constant int cases, so case order has no effect on which text is chosen,
        // and duplicate labels would not compile, so each id maps to exactly one text.
        switch (id)
        {
            // Id 0 gives the same string.Empty as the default branch, so a caller that checks for
            // an empty description cannot tell id 0 from an unknown id.
            case 0:
                itemDesc = string.Empty;
                break;
            // Ids 1 through 10 share the ore category line and put the level on a second line
            // after \n, with level equal to the id; for example id 7 yields level 7. Changing the
            // category text means editing all ten literals in this run.
            case 1:
                itemDesc = "掠夺 - 矿石\n级别:1";
                break;
            case 2:
                itemDesc = "掠夺 - 矿石\n级别:2";
                break;
            case 3:
                itemDesc = "掠夺 - 矿石\n级别:3";
                break;
            case 4:
                itemDesc = "掠夺 - 矿石\n级别:4";
                break;
            case 5:
                itemDesc = "掠夺 - 矿石\n级别:5";
                break;
            case 6:
                itemDesc = "掠夺 - 矿石\n级别:6";
                break;
            case 7:
                itemDesc = "掠夺 - 矿石\n级别:7";
                break;
            case 8:
                itemDesc = "掠夺 - 矿石\n级别:8";
                break;
            case 9:
                itemDesc = "掠夺 - 矿石\n级别:9";
                break;
            case 10:
                itemDesc = "掠夺 - 矿石\n级别:10";
                break;
            // Ids 11 through 20 repeat the same two-line layout for the plant category, with level
            // equal to id minus 10; id 14 gives level 4 and id 20 gives level 10.
            case 11:
                itemDesc = "掠夺 - 植物\n级别:1";
                break;
            case 12:
                itemDesc = "掠夺 - 植物\n级别:2";
                break;
            case 13:
                itemDesc = "掠夺 - 植物\n级别:3";
                break;
            case 14:
                itemDesc = "掠夺 - 植物\n级别:4";
                break;
            case 15:
                itemDesc = "掠夺 - 植物\n级别:5";
                break;
            case 16:
                itemDesc = "掠夺 - 植物\n级别:6";
                break;
            case 17:
                itemDesc = "掠夺 - 植物\n级别:7";
                break;
            case 18:
                itemDesc = "掠夺 - 植物\n级别:8";
                break;
            case 19:
                itemDesc = "掠夺 - 植物\n级别:9";
                break;
            case 20:
                itemDesc = "掠夺 - 植物\n级别:10";
                break;
            // Ids 21 through 30 use the monster-part category with level equal to id minus 20, so
            // id 23 reads level 3.
            case 21:
                itemDesc = "掠夺 - 怪物部件\n级别:1";
                break;
            case 22:
                itemDesc = "掠夺 - 怪物部件\n级别:2";
                break;
            case 23:
                itemDesc = "掠夺 - 怪物部件\n级别:3";
                break;
            case 24:
                itemDesc = "掠夺 - 怪物部件\n级别:4";
                break;
            case 25:
                itemDesc = "掠夺 - 怪物部件\n级别:5";
                break;
            case 26:
                itemDesc = "掠夺 - 怪物部件\n级别:6";
                break;
            case 27:
                itemDesc = "掠夺 - 怪物部件\n级别:7";
                break;
            case 28:
                itemDesc = "掠夺 - 怪物部件\n级别:8";
                break;
            case 29:
                itemDesc = "掠夺 - 怪物部件\n级别:9";
                break;
            case 30:
                itemDesc = "掠夺 - 怪物部件\n级别:10";
                break;
            // Ids 31 through 40 close the leveled loot range with the insect category, level equal
            // to id minus 30. Across all four runs the category follows (id - 1) / 10 and the
            // level (id - 1) % 10 + 1; for example id 36 gives category index 3 and level 6.
            case 31:
                itemDesc = "掠夺 - 虫子\n级别:1";
                break;
            case 32:
                itemDesc = "掠夺 - 虫子\n级别:2";
                break;
            case 33:
                itemDesc = "掠夺 - 虫子\n级别:3";
                break;
            case 34:
                itemDesc = "掠夺 - 虫子\n级别:4";
                break;
            case 35:
                itemDesc = "掠夺 - 虫子\n级别:5";
                break;
            case 36:
                itemDesc = "掠夺 - 虫子\n级别:6";
                break;
            case 37:
                itemDesc = "掠夺 - 虫子\n级别:7";
                break;
            case 38:
                itemDesc = "掠夺 - 虫子\n级别:8";
                break;
            case 39:
                itemDesc = "掠夺 - 虫子\n级别:9";
                break;
            case 40:
                itemDesc = "掠夺 - 虫子\n级别:10";
                break;
            // No case exists for 41, 42, 43 or 45, so those ids drop through to the default branch
            // and get an empty description. Ids 44, 48 and 55 share one sentence pattern granting
            // three portal uses and differ only in the destination name.
            case 44:
                itemDesc = "给予3次到\n禁忌竞技场的传送门使用次数。";
                break;
            case 46:
                itemDesc = "任务物品\n在阿特拉斯队长\n旁边激活。";
                break;
            case 47:
                itemDesc = "用于随机\n消息和动画。";
                break;
            case 48:
                itemDesc = "给予3次到\n古地球的传送门使用次数。";
                break;
            // Ids 49 and 59 end with the same two lines about buying special items; only their
            // first line differs.
            case 49:
                itemDesc = "经验的象征。\n用于购买\n特殊物品。";
                break;
            case 50:
                itemDesc = "消耗会获得\n随机数量的\n经验值。";
                break;
            // Ids 51 and 52 both describe currencies but with different wording, so they are two
            // separate entries rather than one shared text.
            case 51:
                itemDesc = "一种独特形式\n的货币。";
                break;
            case 52:
                itemDesc = "银河系的主要\n货币形式。";
                break;
            case 53:
                itemDesc = "炼金术出了问题。\n可以售出以获得大量\n资金！";
                break;
            // Ids 54 and 58 differ only by the extra word on the second line of 58; both tell the
            // player that opening the item gives a random gift.
            case 54:
                itemDesc = "打开获得随机\n礼物！";
                break;
            case 55:
                itemDesc = "给予3次到\n机械城的传送门使用次数。";
                break;
            case 56:
                itemDesc = "使用以牺牲\n自己并解锁\n强大的生物。";
                break;
            case 57:
                itemDesc = "几块废料。\n用于建造。";
                break;
            case 58:
                itemDesc = "打开获得随机\n史诗礼物！";
                break;
            case 59:
                itemDesc = "大量财富的象征。\n用于购买\n特殊物品。";
                break;
            // Restore amounts rise in tiers: health 2, 5 and 12 at ids 60, 65 and 70; mana 5, 15
            // and 30 at ids 61, 66 and 71; stamina 10, 30 and 100 at ids 62, 67 and 72. The
            // numbers are fixed text, not read from any stat, so they stay as written whatever
            // amount any other code restores.
            case 60:
                itemDesc = "恢复2生命值。";
                break;
            case 61:
                itemDesc = "恢复5法力值。";
                break;
            case 62:
                itemDesc = "恢复10耐力。";
                break;
            // Id 63 states no amount, unlike the neighbouring restore entries that give one.
            case 63:
                itemDesc = "恢复机器人燃料。";
                break;
            // Ids 64, 68 and 69 describe reducing a status rather than restoring a resource; only
            // id 64 gives a figure, 50%, placed on its own line.
            case 64:
                itemDesc = "中毒减少\n50%。";
                break;
            case 65:
                itemDesc = "恢复5生命值。";
                break;
            case 66:
                itemDesc = "恢复15法力值。";
                break;
            case 67:
                itemDesc = "恢复30耐力。";
                break;
            case 68:
                itemDesc = "减少霜冻。";
                break;
            case 69:
                itemDesc = "减少热量。";
                break;
            case 70:
                itemDesc = "恢复12生命值。";
                break;
            case 71:
                itemDesc = "恢复30法力值。";
                break;
            case 72:
                itemDesc = "恢复100耐力。";
                break;
            // Id 73 restates the top tier of all three resources in one text, namely 12 health
            // from id 70, 30 mana from id 71 and 100 stamina from id 72, spread over three lines
            // by \n.
            case 73:
                itemDesc = "恢复12生命值，\n30法力值，还有100\n耐力。";
                break;
            // Id 74 ends this block; ids 75 through 85 have no case and resolve to the default
            // empty string.
            case 74:
                itemDesc = "获得恶魔行星\n的访问权。";
                break;



            // Ids 86–88 share one crafting text and ids 89–91 share another; both name the same
            // place, and the two triples differ only in the crafted result on the second line.
            case 86:
                itemDesc = "用于在机械城制造\n棱镜。";
                break;
            case 87:
                itemDesc = "用于在机械城制造\n棱镜。";
                break;
            case 88:
                itemDesc = "用于在机械城制造\n棱镜。";
                break;
            case 89:
                itemDesc = "用于在机械城制造\n终极装备。";
                break;
            case 90:
                itemDesc = "用于在机械城制造\n终极装备。";
                break;
            case 91:
                itemDesc = "用于在机械城制造\n终极装备。";
                break;
            // Ids 101 through 140 form four runs of ten with identical text apart from the leading
            // level, which restarts at 1 in each run. The level equals (id - 101) % 10 + 1, so id
            // 127 gives (26 % 10) + 1 = 7 and id 140 gives 10. The four runs cannot be told apart
            // by their descriptions alone.
            case 101:
                itemDesc = "1级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 102:
                itemDesc = "2级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 103:
                itemDesc = "3级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 104:
                itemDesc = "4级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 105:
                itemDesc = "5级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 106:
                itemDesc = "6级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 107:
                itemDesc = "7级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 108:
                itemDesc = "8级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 109:
                itemDesc = "9级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 110:
                itemDesc = "10级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            // Second run of leveled texts: id 111 returns exactly the same string as id 101.
            case 111:
                itemDesc = "1级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 112:
                itemDesc = "2级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 113:
                itemDesc = "3级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 114:
                itemDesc = "4级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 115:
                itemDesc = "5级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 116:
                itemDesc = "6级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 117:
                itemDesc = "7级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 118:
                itemDesc = "8级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 119:
                itemDesc = "9级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 120:
                itemDesc = "10级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            // Third run, again restarting at level 1, so id 121 matches ids 101 and 111.
            case 121:
                itemDesc = "1级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 122:
                itemDesc = "2级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 123:
                itemDesc = "3级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 124:
                itemDesc = "4级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 125:
                itemDesc = "5级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 126:
                itemDesc = "6级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 127:
                itemDesc = "7级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 128:
                itemDesc = "8级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 129:
                itemDesc = "9级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 130:
                itemDesc = "10级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            // Fourth and last run; id 131 through id 140 repeat levels 1 to 10 once more.
            case 131:
                itemDesc = "1级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 132:
                itemDesc = "2级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 133:
                itemDesc = "3级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 134:
                itemDesc = "4级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 135:
                itemDesc = "5级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 136:
                itemDesc = "6级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 137:
                itemDesc = "7级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 138:
                itemDesc = "8级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 139:
                itemDesc = "9级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            case 140:
                itemDesc = "10级。\n一个闪亮的标记。用于\n铸造物品。";
                break;
            // All 24 ids from 201 to 224 return one identical equipment-mod text, so the
            // description alone never shows which of these ids was passed in.
            case 201:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 202:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 203:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 204:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 205:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 206:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 207:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 208:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 209:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 210:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 211:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 212:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 213:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 214:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 215:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 216:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 217:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 218:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 219:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 220:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 221:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 222:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 223:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            case 224:
                itemDesc = "装备模组\n在机械城附加\n到武器和盔甲。";
                break;
            // Ids 1000 through 1005 share a single text; ids from 1006 up to 2500 have no case and
            // return empty.
            case 1000:
                itemDesc = "哇机器人！\n好酷。";
                break;
            case 1001:
                itemDesc = "哇机器人！\n好酷。";
                break;
            case 1002:
                itemDesc = "哇机器人！\n好酷。";
                break;
            case 1003:
                itemDesc = "哇机器人！\n好酷。";
                break;
            case 1004:
                itemDesc = "哇机器人！\n好酷。";
                break;
            case 1005:
                itemDesc = "哇机器人！\n好酷。";
                break;

            // Ids 2501 through 2545, 45 in all, return the same rare-card text, and the run
            // continues unbroken past 2512.
            case 2501:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2502:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2503:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2504:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2505:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2506:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2507:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2508:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2509:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2510:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2511:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2512:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;

            // Continues the same card run from 2513, with no gap after 2512.
            case 2513:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2514:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2515:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2516:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2517:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2518:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2519:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2520:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2521:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2522:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2523:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2524:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2525:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2526:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2527:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2528:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2529:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2530:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2531:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2532:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2533:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2534:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2535:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2536:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2537:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2538:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2539:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2540:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2541:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2542:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2543:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2544:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;
            case 2545:
                itemDesc = "稀有卡牌。\n能放在你的\n飞船里。";
                break;


            // Ids 2600 through 2611, twelve in all, share one badge text; ids 2546 to 2599 fall
            // between the card and badge runs and get the default empty string.
            case 2600:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2601:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2602:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2603:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2604:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2605:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2606:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2607:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2608:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2609:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2610:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;
            case 2611:
                itemDesc = "有声望的的徽章。\n可以放在你的飞船里\n用于装饰。";
                break;



            // Catches every id without a case, including negatives and anything above 2611, and
            // returns string.Empty rather than null, so callers can use the result without a null
            // check.
            default:
                itemDesc = string.Empty;
                break;
        }
        // The only exit from the method; itemDesc is definitely assigned here because the default
        // branch covers every remaining input.
        return itemDesc;
    }
    /// <summary>
    /// Returns the race name for an id: 0 through 23 have names, 24 through 48 return an empty
    /// string through explicit cases, and any other value, such as -1 or 49, returns "???". This is
    /// the only lookup here whose fallback is a visible placeholder rather than an empty string.
    /// </summary>
    private string GetRaceName(int id)
    {
        // This initial string.Empty is never the returned value, because every path through the
        // switch, default included, overwrites it.
        string text = string.Empty;
        switch (id)
        {
            case 0:
                text = "流浪者";
                break;
            case 1:
                text = "皇族";
                break;
            case 2:
                text = "百夫长";
                break;
            case 3:
                text = "启发者";
                break;
            case 4:
                text = "萨拉米";
                break;
            case 5:
                text = "渔民";
                break;
            case 6:
                text = "壁虎";
                break;
            case 7:
                text = "牧民";
                break;
            case 8:
                text = "死亡剃刀";
                break;
            case 9:
                text = "蜂群";
                break;
            case 10:
                text = "古老";
                break;
            case 11:
                text = "光之子";
                break;
            case 12:
                text = "漂泊者";
                break;
            case 13:
                text = "地精";
                break;
            case 14:
                text = "沼泽人";
                break;
            case 15:
                text = "提基";
                break;
            case 16:
                text = "泰坦";
                break;
            case 17:
                text = "咬鹃";
                break;
            case 18:
                text = "鳞怪";
                break;
            case 19:
                text = "弗洛博岗";
                break;
            case 20:
                text = "奥柏";
                break;
            case 21:
                text = "干瘪族";
                break;
            case 22:
                text = "死尸";
                break;
            case 23:
                text = "傀儡";
                break;

            // Cases 24 through 48 exist only to return string.Empty; removing them would change
            // their result to "???", because the default branch would then catch them.
            case 24:
                text = string.Empty;
                break;
            case 25:
                text = string.Empty;
                break;
            case 26:
                text = string.Empty;
                break;
            case 27:
                text = string.Empty;
                break;
            case 28:
                text = string.Empty;
                break;
            case 29:
                text = string.Empty;
                break;
            case 30:
                text = string.Empty;
                break;
            case 31:
                text = string.Empty;
                break;
            case 32:
                text = string.Empty;
                break;
            case 33:
                text = string.Empty;
                break;
            case 34:
                text = string.Empty;
                break;
            case 35:
                text = string.Empty;
                break;
            case 36:
                text = string.Empty;
                break;
            case 37:
                text = string.Empty;
                break;
            case 38:
                text = string.Empty;
                break;
            case 39:
                text = string.Empty;
                break;
            case 40:
                text = string.Empty;
                break;
            case 41:
                text = string.Empty;
                break;
            case 42:
                text = string.Empty;
                break;
            case 43:
                text = string.Empty;
                break;
            case 44:
                text = string.Empty;
                break;
            case 45:
                text = string.Empty;
                break;
            case 46:
                text = string.Empty;
                break;
            case 47:
                text = string.Empty;
                break;
            case 48:
                text = string.Empty;
                break;
            // Any id below 0 or above 48 lands here and gets the three-character placeholder.
            default:
                text = "???";
                break;
        }
        // Always one of a listed name, string.Empty for 24–48, or "???".
        return text;
    }
    /// <summary>
    /// Returns the augment name for an id from 0 to 23; this switch has no default, so the empty
    /// initial value is the result for every other id. Id 0 maps to a word meaning nothing rather
    /// than to an empty string, so it still yields visible text.
    /// </summary>
    private string GetAugmentName(int id)
    {
        // This initial value is what the method returns for ids the switch does not list, such as
        // -1 or 49.
        string text = string.Empty;
        switch (id)
        {
            case 0:
                text = "没什么";
                break;
            case 1:
                text = "十字军帽子";
                break;
            case 2:
                text = "盗贼头巾";
                break;
            case 3:
                text = "狂战士围巾";
                break;
            case 4:
                text = "法师帽子";
                break;
            case 5:
                text = "皇冠";
                break;
            case 6:
                text = "什穆帽子";
                break;
            case 7:
                text = "轻巧球帽子";
                break;
            case 8:
                text = "被博祖打败";
                break;
            case 9:
                text = "眼荚帽子";
                break;
            case 10:
                text = "史莱姆帽子";
                break;
            case 11:
                text = "机械城便帽";
                break;
            case 12:
                text = "幸运南瓜";
                break;
            case 13:
                text = "眼睛小工具";
                break;
            case 14:
                text = "银宝宝";
                break;
            case 15:
                text = "护目镜";
                break;
            case 16:
                text = "查姆查姆帽子";
                break;
            case 17:
                text = "恶魔角";
                break;
            case 18:
                text = "恶灵师面具";
                break;
            case 19:
                text = "菇类帽子";
                break;
            case 20:
                text = "光晕";
                break;
            case 21:
                text = "创造者面具";
                break;
            case 22:
                text = "叛乱头盔";
                break;
            case 23:
                text = "防毒面具";
                break;
            // Cases 24 through 48 assign the same empty string the variable already holds, so
            // deleting them would change no result here, unlike GetRaceName, where the same cases
            // override a "???" default.
            case 24:
                text = string.Empty;
                break;
            case 25:
                text = string.Empty;
                break;
            case 26:
                text = string.Empty;
                break;
            case 27:
                text = string.Empty;
                break;
            case 28:
                text = string.Empty;
                break;
            case 29:
                text = string.Empty;
                break;
            case 30:
                text = string.Empty;
                break;
            case 31:
                text = string.Empty;
                break;
            case 32:
                text = string.Empty;
                break;
            case 33:
                text = string.Empty;
                break;
            case 34:
                text = string.Empty;
                break;
            case 35:
                text = string.Empty;
                break;
            case 36:
                text = string.Empty;
                break;
            case 37:
                text = string.Empty;
                break;
            case 38:
                text = string.Empty;
                break;
            case 39:
                text = string.Empty;
                break;
            case 40:
                text = string.Empty;
                break;
            case 41:
                text = string.Empty;
                break;
            case 42:
                text = string.Empty;
                break;
            case 43:
                text = string.Empty;
                break;
            case 44:
                text = string.Empty;
                break;
            case 45:
                text = string.Empty;
                break;
            case 46:
                text = string.Empty;
                break;
            case 47:
                text = string.Empty;
                break;
            case 48:
                text = string.Empty;
                break;
        }
        // Returns either a name from cases 0–23 or the empty string; it never returns null.
        return text;
    }

    /// <summary>
    /// Returns the uniform name for an id with the same shape as GetAugmentName: names for 0
    /// through 23, explicit empty strings for 24 through 48 and, with no default branch, the
    /// initial empty string for every other id.
    /// </summary>
    private string GetUniformName(int id)
    {
        // Remains the result for ids outside 0–23 because no default branch replaces it.
        string text = string.Empty;
        switch (id)
        {
            case 0:
                text = "舰队学员";
                break;
            case 1:
                text = "英雄";
                break;
            case 2:
                text = "学者";
                break;
            case 3:
                text = "探险家";
                break;
            case 4:
                text = "火法师";
                break;
            case 5:
                text = "仙子";
                break;
            case 6:
                text = "先知";
                break;
            case 7:
                text = "士兵";
                break;
            case 8:
                text = "铁匠铺";
                break;
            case 9:
                text = "总统";
                break;
            case 10:
                text = "小工具工人";
                break;
            case 11:
                text = "大臣";
                break;
            case 12:
                text = "反英雄";
                break;
            case 13:
                text = "尘埃法师";
                break;
            case 14:
                text = "蜂窝";
                break;
            case 15:
                text = "驯兽师";
                break;
            case 16:
                text = "科学家";
                break;
            case 17:
                text = "十字军战士";
                break;
            case 18:
                text = "回声";
                break;
            case 19:
                text = "金属装备";
                break;
            case 20:
                text = "凤凰";
                break;
            case 21:
                text = "钴蓝法师";
                break;
            case 22:
                text = "农民";
                break;
            case 23:
                text = "主世界";
                break;
            // These explicit empty cases yield the same value as an unmatched id, so the results
            // for 24–48 do not depend on them.
            case 24:
                text = string.Empty;
                break;
            case 25:
                text = string.Empty;
                break;
            case 26:
                text = string.Empty;
                break;
            case 27:
                text = string.Empty;
                break;
            case 28:
                text = string.Empty;
                break;
            case 29:
                text = string.Empty;
                break;
            case 30:
                text = string.Empty;
                break;
            case 31:
                text = string.Empty;
                break;
            case 32:
                text = string.Empty;
                break;
            case 33:
                text = string.Empty;
                break;
            case 34:
                text = string.Empty;
                break;
            case 35:
                text = string.Empty;
                break;
            case 36:
                text = string.Empty;
                break;
            case 37:
                text = string.Empty;
                break;
            case 38:
                text = string.Empty;
                break;
            case 39:
                text = string.Empty;
                break;
            case 40:
                text = string.Empty;
                break;
            case 41:
                text = string.Empty;
                break;
            case 42:
                text = string.Empty;
                break;
            case 43:
                text = string.Empty;
                break;
            case 44:
                text = string.Empty;
                break;
            case 45:
                text = string.Empty;
                break;
            case 46:
                text = string.Empty;
                break;
            case 47:
                text = string.Empty;
                break;
            case 48:
                text = string.Empty;
                break;
        }
        // Either a uniform name or string.Empty; callers cannot tell an unnamed listed id from an
        // unknown one.
        return text;
    }
    /// <summary>
    /// Returns the class name for ids 0 through 14; there are no placeholder cases and no default,
    /// so 15, negatives and every other id get the empty initial string.
    /// </summary>
    private string GetClassName(int id)
    {
        string text = string.Empty;
        switch (id)
        {
            case 0:
                text = "执行者";
                break;
            case 1:
                text = "枪手";
                break;
            case 2:
                text = "机械师";
                break;
            case 3:
                text = "黑暗法师";
                break;
            case 4:
                text = "以太法师";
                break;
            case 5:
                text = "剑圣";
                break;
            case 6:
                text = "龙骑兵";
                break;
            case 7:
                text = "魔法剑士";
                break;
            case 8:
                text = "以太骑士";
                break;
            case 9:
                text = "赏金猎人";
                break;
            case 10:
                text = "枪炮法师";
                break;
            case 11:
                text = "大帅";
                break;
            case 12:
                text = "数卜师";
                break;
            case 13:
                text = "炼金术士";
                break;
            case 14:
                text = "奥术师";
                break;
        }
        // Fifteen names are reachable, one per id from 0 to 14 inclusive.
        return text;
    }
    /// <summary>
    /// Returns the allegiance name for ids 0 through 5 and the empty initial string for any other
    /// id; with six names, valid input is the range 0 to 5 inclusive.
    /// </summary>
    private string GetAllegianceName(int id)
    {
        string text = string.Empty;
        switch (id)
        {
            case 0:
                text = "银河舰队";
                break;
            case 1:
                text = "浮士德教堂";
                break;
            case 2:
                text = "星光叛军";
                break;
            case 3:
                text = "灰色谜团";
                break;
            case 4:
                text = "废弃带雇佣兵";
                break;
            case 5:
                text = "机器人科技企业";
                break;
        }
        // An unknown allegiance id and an unmatched one look the same to the caller, since both
        // come back as string.Empty.
        return text;
    }
}
