/*
 * Builds the result of a craft from the three items in the craft slots and records which recipes
 * the player has unlocked. GetAlchemyCrafted and GetUltimateCrafted read the craft array and fill
 * in an item that starts as EmptyItem(). CheckRecipeStatus and RecipeCraftedAlready turn a result
 * id (and, for alchemy, its quantity) into a [page, slot] cell. That cell is in recipeUnlocked0,
 * recipeUnlocked1 or ultLocksUnlocked, chosen by craftType. CheckRecipeStatus sets a cell that is
 * still 0, calls RefreshRecipeUnlock and starts the RecipeVictory coroutine, while
 * RecipeCraftedAlready only reads it. The two methods repeat the same index arithmetic, so a
 * change to one has to be made in both.
 */
using UnityEngine;
using System.Collections;

public partial class GameScript : MonoBehaviour 
{
	/// <summary>
	/// Matches the ordered triple of ids in slots 0, 1 and 2 against a fixed table. Each group uses
	/// ids 1k, 2k and 3k for k from 1 to 6, and every one of the six orderings gives its own
	/// result. Order matters: 11,21,31 gives id 60, but 11,31,21 gives id 61.
	/// </summary>
	private Item GetAlchemyCrafted() {
		Item i = EmptyItem();
		int p0 = craft[0].id;
		int p1 = craft[1].id;
		int p2 = craft[2].id;
		// Logs the three slot ids so a failed match can be traced in the console.
		print("a:" + p0 + " b:" + p1 + " c:" + p2);
		if (p0 == 11 && p1 == 21 && p2 == 31) {
			i.id = 60;
			// The int overload of Random.Range excludes its upper bound, so this gives 1 to 3.
			// GetAlchemyIndex files a quantity of 3 or less under the first slot of the pair.
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 11 && p1 == 31 && p2 == 21) {
			i.id = 61;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 21 && p1 == 11 && p2 == 31) {
			i.id = 62;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 21 && p1 == 31 && p2 == 11) {
			i.id = 63;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 31 && p1 == 11 && p2 == 21) {
			// Some orderings yield id 53 in a larger amount instead of a numbered result. The
			// ranges climb by group, from 3–9 here up to 150–250 for the 16/26/36 group.
			i.id = 53;
			i.q = Random.Range(3, 10);
		}
		else if (p0 == 31 && p1 == 21 && p2 == 11) {
			i.id = 53;
			i.q = Random.Range(3, 10);
		}
		else if (p0 == 12 && p1 == 22 && p2 == 32) {
			i.id = 60;
			// Gives a quantity of 4 to 7, so GetAlchemyIndex files it under the second slot (q >
			// 3). For example, 12,22,32 gives id 60 with q = 5, which goes to
			// recipeUnlocked1[0,1].
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 12 && p1 == 32 && p2 == 22) {
			i.id = 61;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 22 && p1 == 12 && p2 == 32) {
			i.id = 62;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 22 && p1 == 32 && p2 == 12) {
			i.id = 53;
			i.q = Random.Range(10, 25);
		}
		else if (p0 == 32 && p1 == 12 && p2 == 22) {
			i.id = 53;
			i.q = Random.Range(10, 25);
		}
		else if (p0 == 32 && p1 == 22 && p2 == 12) {
			i.id = 64;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 13 && p1 == 23 && p2 == 33) {
			i.id = 65;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 13 && p1 == 33 && p2 == 23) {
			i.id = 66;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 23 && p1 == 13 && p2 == 33) {
			i.id = 53;
			i.q = Random.Range(25, 60);
		}
		else if (p0 == 23 && p1 == 33 && p2 == 13) {
			i.id = 53;
			i.q = Random.Range(25, 60);
		}
		else if (p0 == 33 && p1 == 13 && p2 == 23) {
			i.id = 67;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 33 && p1 == 23 && p2 == 13) {
			i.id = 68;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 14 && p1 == 24 && p2 == 34) {
			i.id = 65;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 14 && p1 == 34 && p2 == 24) {
			i.id = 53;
			i.q = Random.Range(60, 100);
		}
		else if (p0 == 24 && p1 == 14 && p2 == 34) {
			i.id = 53;
			i.q = Random.Range(60, 100);
		}
		else if (p0 == 24 && p1 == 34 && p2 == 14) {
			i.id = 66;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 34 && p1 == 14 && p2 == 24) {
			i.id = 67;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 34 && p1 == 24 && p2 == 14) {
			i.id = 69;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 15 && p1 == 25 && p2 == 35) {
			i.id = 53;
			i.q = Random.Range(100, 151);
		}
		else if (p0 == 15 && p1 == 35 && p2 == 25) {
			i.id = 53;
			i.q = Random.Range(100, 151);
		}
		else if (p0 == 25 && p1 == 15 && p2 == 35) {
			i.id = 70;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 25 && p1 == 35 && p2 == 15) {
			i.id = 71;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 35 && p1 == 15 && p2 == 25) {
			i.id = 72;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 35 && p1 == 25 && p2 == 15) {
			i.id = 73;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 16 && p1 == 26 && p2 == 36) {
			i.id = 53;
			i.q = Random.Range(150, 251);
		}
		else if (p0 == 16 && p1 == 36 && p2 == 26) {
			i.id = 70;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 26 && p1 == 16 && p2 == 36) {
			i.id = 71;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 26 && p1 == 36 && p2 == 16) {
			i.id = 72;
			i.q = Random.Range(4, 8);
		}
		else if (p0 == 36 && p1 == 16 && p2 == 26) {
			i.id = 74;
			i.q = Random.Range(1, 4);
		}
		else if (p0 == 36 && p1 == 26 && p2 == 16) {
			i.id = 53;
			i.q = Random.Range(150, 251);
		}
		else
		{
			// An unmatched combination still yields id 53. Its quantity is left as EmptyItem() set
			// it.
			i.id = 53;
		}
		return i;
	}
	
	/// <summary>
	/// Only slot 0 and slot 2 are read; the item in slot 1 has no effect on the result. Slot 0
	/// picks a family and slot 2 (89, 90 or 91) picks one of three outputs. Ids outside the table
	/// leave the id as EmptyItem() set it.
	/// </summary>
	private Item GetUltimateCrafted() {
		Item i = EmptyItem();
		int p0 = craft[0].id;
		int p2 = craft[2].id;
		// In the 300–305 rows the output is 312 + 3×(p0−300) + (p2−89). For example, p0 = 302 with
		// p2 = 90 gives 312 + 6 + 1 = 319. The other families follow the same step of three from
		// their own base.
		if (p0 == 300) {
			if (p2 == 89) {
				i.id = 312;
			}
			else if (p2 == 90) {
				i.id = 313;
			}
			else if (p2 == 91) {
				i.id = 314;
			}
		}
		else if (p0 == 301) {
			if (p2 == 89) {
				i.id = 315;
			}
			else if (p2 == 90) {
				i.id = 316;
			}
			else if (p2 == 91) {
				i.id = 317;
			}
		}
		else if (p0 == 302) {
			if (p2 == 89) {
				i.id = 318;
			}
			else if (p2 == 90) {
				i.id = 319;
			}
			else if (p2 == 91) {
				i.id = 320;
			}
		}
		else if (p0 == 303) {
			if (p2 == 89) {
				i.id = 321;
			}
			else if (p2 == 90) {
				i.id = 322;
			}
			else if (p2 == 91) {
				i.id = 323;
			}
		}
		else if (p0 == 304) {
			if (p2 == 89) {
				i.id = 324;
			}
			else if (p2 == 90) {
				i.id = 325;
			}
			else if (p2 == 91) {
				i.id = 326;
			}
		}
		else if (p0 == 305) {
			if (p2 == 89) {
				i.id = 327;
			}
			else if (p2 == 90) {
				i.id = 328;
			}
			else if (p2 == 91) {
				i.id = 329;
			}
		}
		else if (p0 == 350) {
			if (p2 == 89) {
				i.id = 362;
			}
			else if (p2 == 90) {
				i.id = 363;
			}
			else if (p2 == 91) {
				i.id = 364;
			}
		}
		else if (p0 == 351) {
			if (p2 == 89) {
				i.id = 365;
			}
			else if (p2 == 90) {
				i.id = 366;
			}
			else if (p2 == 91) {
				i.id = 367;
			}
		}
		else if (p0 == 352) {
			if (p2 == 89) {
				i.id = 368;
			}
			else if (p2 == 90) {
				i.id = 369;
			}
			else if (p2 == 91) {
				i.id = 370;
			}
		}
		else if (p0 == 353) {
			if (p2 == 89) {
				i.id = 371;
			}
			else if (p2 == 90) {
				i.id = 372;
			}
			else if (p2 == 91) {
				i.id = 373;
			}
		}
		else if (p0 == 354) {
			if (p2 == 89) {
				i.id = 374;
			}
			else if (p2 == 90) {
				i.id = 375;
			}
			else if (p2 == 91) {
				i.id = 376;
			}
		}
		else if (p0 == 355) {
			if (p2 == 89) {
				i.id = 377;
			}
			else if (p2 == 90) {
				i.id = 378;
			}
			else if (p2 == 91) {
				i.id = 379;
			}
		}
		else if (p0 == 400) {
			if (p2 == 89) {
				i.id = 412;
			}
			else if (p2 == 90) {
				i.id = 413;
			}
			else if (p2 == 91) {
				i.id = 414;
			}
		}
		else if (p0 == 401) {
			if (p2 == 89) {
				i.id = 415;
			}
			else if (p2 == 90) {
				i.id = 416;
			}
			else if (p2 == 91) {
				i.id = 417;
			}
		}
		else if (p0 == 402) {
			if (p2 == 89) {
				i.id = 418;
			}
			else if (p2 == 90) {
				i.id = 419;
			}
			else if (p2 == 91) {
				i.id = 420;
			}
		}
		else if (p0 == 403) {
			if (p2 == 89) {
				i.id = 421;
			}
			else if (p2 == 90) {
				i.id = 422;
			}
			else if (p2 == 91) {
				i.id = 423;
			}
		}
		else if (p0 == 404) {
			if (p2 == 89) {
				i.id = 424;
			}
			else if (p2 == 90) {
				i.id = 425;
			}
			else if (p2 == 91) {
				i.id = 426;
			}
		}
		else if (p0 == 405) {
			if (p2 == 89) {
				i.id = 427;
			}
			else if (p2 == 90) {
				i.id = 428;
			}
			else if (p2 == 91) {
				i.id = 429;
			}
		}
		else if (p0 == 450) {
			if (p2 == 89) {
				i.id = 462;
			}
			else if (p2 == 90) {
				i.id = 463;
			}
			else if (p2 == 91) {
				i.id = 464;
			}
		}
		else if (p0 == 451) {
			if (p2 == 89) {
				i.id = 465;
			}
			else if (p2 == 90) {
				i.id = 466;
			}
			else if (p2 == 91) {
				i.id = 467;
			}
		}
		else if (p0 == 452) {
			if (p2 == 89) {
				i.id = 468;
			}
			else if (p2 == 90) {
				i.id = 469;
			}
			else if (p2 == 91) {
				i.id = 470;
			}
		}
		else if (p0 == 453) {
			if (p2 == 89) {
				i.id = 471;
			}
			else if (p2 == 90) {
				i.id = 472;
			}
			else if (p2 == 91) {
				i.id = 473;
			}
		}
		else if (p0 == 454) {
			if (p2 == 89) {
				i.id = 474;
			}
			else if (p2 == 90) {
				i.id = 475;
			}
			else if (p2 == 91) {
				i.id = 476;
			}
		}
		else if (p0 == 455) {
			if (p2 == 89) {
				i.id = 477;
			}
			else if (p2 == 90) {
				i.id = 478;
			}
			else if (p2 == 91) {
				i.id = 479;
			}
		}
		else if (p0 == 500) {
			if (p2 == 89) {
				i.id = 512;
			}
			else if (p2 == 90) {
				i.id = 513;
			}
			else if (p2 == 91) {
				i.id = 514;
			}
		}
		else if (p0 == 501) {
			if (p2 == 89) {
				i.id = 515;
			}
			else if (p2 == 90) {
				i.id = 516;
			}
			else if (p2 == 91) {
				i.id = 517;
			}
		}
		else if (p0 == 502) {
			if (p2 == 89) {
				i.id = 518;
			}
			else if (p2 == 90) {
				i.id = 519;
			}
			else if (p2 == 91) {
				i.id = 520;
			}
		}
		else if (p0 == 503) {
			if (p2 == 89) {
				i.id = 521;
			}
			else if (p2 == 90) {
				i.id = 522;
			}
			else if (p2 == 91) {
				i.id = 523;
			}
		}
		else if (p0 == 504) {
			if (p2 == 89) {
				i.id = 524;
			}
			else if (p2 == 90) {
				i.id = 525;
			}
			else if (p2 == 91) {
				i.id = 526;
			}
		}
		else if (p0 == 505) {
			if (p2 == 89) {
				i.id = 527;
			}
			else if (p2 == 90) {
				i.id = 528;
			}
			else if (p2 == 91) {
				i.id = 529;
			}
		}
		else if (p0 == 550) {
			if (p2 == 89) {
				i.id = 562;
			}
			else if (p2 == 90) {
				i.id = 563;
			}
			else if (p2 == 91) {
				i.id = 564;
			}
		}
		else if (p0 == 551) {
			if (p2 == 89) {
				i.id = 565;
			}
			else if (p2 == 90) {
				i.id = 566;
			}
			else if (p2 == 91) {
				i.id = 567;
			}
		}
		else if (p0 == 552) {
			if (p2 == 89) {
				i.id = 568;
			}
			else if (p2 == 90) {
				i.id = 569;
			}
			else if (p2 == 91) {
				i.id = 570;
			}
		}
		else if (p0 == 553) {
			if (p2 == 89) {
				i.id = 571;
			}
			else if (p2 == 90) {
				i.id = 572;
			}
			else if (p2 == 91) {
				i.id = 573;
			}
		}
		else if (p0 == 554) {
			if (p2 == 89) {
				i.id = 574;
			}
			else if (p2 == 90) {
				i.id = 575;
			}
			else if (p2 == 91) {
				i.id = 576;
			}
		}
		else if (p0 == 555) {
			if (p2 == 89) {
				i.id = 577;
			}
			else if (p2 == 90) {
				i.id = 578;
			}
			else if (p2 == 91) {
				i.id = 579;
			}
		}
		else if (p0 == 600) {
			if (p2 == 89) {
				i.id = 612;
			}
			else if (p2 == 90) {
				i.id = 613;
			}
			else if (p2 == 91) {
				i.id = 614;
			}
		}
		else if (p0 == 601) {
			if (p2 == 89) {
				i.id = 615;
			}
			else if (p2 == 90) {
				i.id = 616;
			}
			else if (p2 == 91) {
				i.id = 617;
			}
		}
		else if (p0 == 602) {
			if (p2 == 89) {
				i.id = 618;
			}
			else if (p2 == 90) {
				i.id = 619;
			}
			else if (p2 == 91) {
				i.id = 620;
			}
		}
		else if (p0 == 603) {
			if (p2 == 89) {
				i.id = 621;
			}
			else if (p2 == 90) {
				i.id = 622;
			}
			else if (p2 == 91) {
				i.id = 623;
			}
		}
		else if (p0 == 604) {
			if (p2 == 89) {
				i.id = 624;
			}
			else if (p2 == 90) {
				i.id = 625;
			}
			else if (p2 == 91) {
				i.id = 626;
			}
		}
		else if (p0 == 605) {
			if (p2 == 89) {
				i.id = 627;
			}
			else if (p2 == 90) {
				i.id = 628;
			}
			else if (p2 == 91) {
				i.id = 629;
			}
		}
		else if (p0 == 700) {
			// The 700 and 800 families run to twelve bases (700–711 and 800–811), and their
			// outputs start at 750 and 850. The 300–600 families have six bases, with outputs
			// starting at x12.
			if (p2 == 89) {
				i.id = 750;
			}
			else if (p2 == 90) {
				i.id = 751;
			}
			else if (p2 == 91) {
				i.id = 752;
			}
		}
		else if (p0 == 701) {
			if (p2 == 89) {
				i.id = 753;
			}
			else if (p2 == 90) {
				i.id = 754;
			}
			else if (p2 == 91) {
				i.id = 755;
			}
		}
		else if (p0 == 702) {
			if (p2 == 89) {
				i.id = 756;
			}
			else if (p2 == 90) {
				i.id = 757;
			}
			else if (p2 == 91) {
				i.id = 758;
			}
		}
		else if (p0 == 703) {
			if (p2 == 89) {
				i.id = 759;
			}
			else if (p2 == 90) {
				i.id = 760;
			}
			else if (p2 == 91) {
				i.id = 761;
			}
		}
		else if (p0 == 704) {
			if (p2 == 89) {
				i.id = 762;
			}
			else if (p2 == 90) {
				i.id = 763;
			}
			else if (p2 == 91) {
				i.id = 764;
			}
		}
		else if (p0 == 705) {
			if (p2 == 89) {
				i.id = 765;
			}
			else if (p2 == 90) {
				i.id = 766;
			}
			else if (p2 == 91) {
				i.id = 767;
			}
		}
		else if (p0 == 706) {
			if (p2 == 89) {
				i.id = 768;
			}
			else if (p2 == 90) {
				i.id = 769;
			}
			else if (p2 == 91) {
				i.id = 770;
			}
		}
		else if (p0 == 707) {
			if (p2 == 89) {
				i.id = 771;
			}
			else if (p2 == 90) {
				i.id = 772;
			}
			else if (p2 == 91) {
				i.id = 773;
			}
		}
		else if (p0 == 708) {
			if (p2 == 89) {
				i.id = 774;
			}
			else if (p2 == 90) {
				i.id = 775;
			}
			else if (p2 == 91) {
				i.id = 776;
			}
		}
		else if (p0 == 709) {
			if (p2 == 89) {
				i.id = 777;
			}
			else if (p2 == 90) {
				i.id = 778;
			}
			else if (p2 == 91) {
				i.id = 779;
			}
		}
		else if (p0 == 710) {
			if (p2 == 89) {
				i.id = 780;
			}
			else if (p2 == 90) {
				i.id = 781;
			}
			else if (p2 == 91) {
				i.id = 782;
			}
		}
		else if (p0 == 711) {
			if (p2 == 89) {
				i.id = 783;
			}
			else if (p2 == 90) {
				i.id = 784;
			}
			else if (p2 == 91) {
				i.id = 785;
			}
		}
		else if (p0 == 800) {
			if (p2 == 89) {
				i.id = 850;
			}
			else if (p2 == 90) {
				i.id = 851;
			}
			else if (p2 == 91) {
				i.id = 852;
			}
		}
		else if (p0 == 801) {
			if (p2 == 89) {
				i.id = 853;
			}
			else if (p2 == 90) {
				i.id = 854;
			}
			else if (p2 == 91) {
				i.id = 855;
			}
		}
		else if (p0 == 802) {
			if (p2 == 89) {
				i.id = 856;
			}
			else if (p2 == 90) {
				i.id = 857;
			}
			else if (p2 == 91) {
				i.id = 858;
			}
		}
		else if (p0 == 803) {
			if (p2 == 89) {
				i.id = 859;
			}
			else if (p2 == 90) {
				i.id = 860;
			}
			else if (p2 == 91) {
				i.id = 861;
			}
		}
		else if (p0 == 804) {
			if (p2 == 89) {
				i.id = 862;
			}
			else if (p2 == 90) {
				i.id = 863;
			}
			else if (p2 == 91) {
				i.id = 864;
			}
		}
		else if (p0 == 805) {
			if (p2 == 89) {
				i.id = 865;
			}
			else if (p2 == 90) {
				i.id = 866;
			}
			else if (p2 == 91) {
				i.id = 867;
			}
		}
		else if (p0 == 806) {
			if (p2 == 89) {
				i.id = 868;
			}
			else if (p2 == 90) {
				i.id = 869;
			}
			else if (p2 == 91) {
				i.id = 870;
			}
		}
		else if (p0 == 807) {
			if (p2 == 89) {
				i.id = 871;
			}
			else if (p2 == 90) {
				i.id = 872;
			}
			else if (p2 == 91) {
				i.id = 873;
			}
		}
		else if (p0 == 808) {
			if (p2 == 89) {
				i.id = 874;
			}
			else if (p2 == 90) {
				i.id = 875;
			}
			else if (p2 == 91) {
				i.id = 876;
			}
		}
		else if (p0 == 809) {
			if (p2 == 89) {
				i.id = 877;
			}
			else if (p2 == 90) {
				i.id = 878;
			}
			else if (p2 == 91) {
				i.id = 879;
			}
		}
		else if (p0 == 810) {
			if (p2 == 89) {
				i.id = 880;
			}
			else if (p2 == 90) {
				i.id = 881;
			}
			else if (p2 == 91) {
				i.id = 882;
			}
		}
		else if (p0 == 811) {
			if (p2 == 89) {
				i.id = 883;
			}
			else if (p2 == 90) {
				i.id = 884;
			}
			else if (p2 == 91) {
				i.id = 885;
			}
		}
		else if (p0 == 1000) {
			if (p2 == 89) {
				i.id = 1012;
			}
			else if (p2 == 90) {
				i.id = 1013;
			}
			else if (p2 == 91) {
				i.id = 1014;
			}
		}
		else if (p0 == 1001) {
			if (p2 == 89) {
				i.id = 1015;
			}
			else if (p2 == 90) {
				i.id = 1016;
			}
			else if (p2 == 91) {
				i.id = 1017;
			}
		}
		else if (p0 == 1002) {
			if (p2 == 89) {
				i.id = 1018;
			}
			else if (p2 == 90) {
				i.id = 1019;
			}
			else if (p2 == 91) {
				i.id = 1020;
			}
		}
		else if (p0 == 1003) {
			if (p2 == 89) {
				i.id = 1021;
			}
			else if (p2 == 90) {
				i.id = 1022;
			}
			else if (p2 == 91) {
				i.id = 1023;
			}
		}
		else if (p0 == 1004) {
			if (p2 == 89) {
				i.id = 1024;
			}
			else if (p2 == 90) {
				i.id = 1025;
			}
			else if (p2 == 91) {
				i.id = 1026;
			}
		}
		else if (p0 == 1005) {
			if (p2 == 89) {
				i.id = 1027;
			}
			else if (p2 == 90) {
				i.id = 1028;
			}
			else if (p2 == 91) {
				i.id = 1029;
			}
		}
		// These lines run whether or not a branch matched. The result always has quantity 1 and
		// takes tier, aspect and aspectLvl from the slot-0 item.
		i.q = 1;
		i.tier = craft[0].tier;
		i.aspect = craft[0].aspect;
		i.aspectLvl = craft[0].aspectLvl;
		return i;
	}
	
	/// <summary>
	/// Reads the three slot ids but matches nothing, so it returns the item from EmptyItem()
	/// unchanged.
	/// </summary>
	private Item GetCookingCrafted() {
		Item i = EmptyItem();
		int p0 = craft[0].id;
		int p1 = craft[1].id;
		int p2 = craft[2].id;
		
		return i;
	}
	
	/// <summary>
	/// Maps a displayed page p and entry n to a row and column of recipeUnlocked0. It returns 1 if
	/// that cell is set and 0 otherwise. Pages 0–3 split at six entries: an n above 5 moves to a
	/// further row and n drops by 6. For example, (1, 8) reads recipeUnlocked0[3,2], and (0, 3)
	/// reads [0,3].
	/// </summary>
	private int GetRecipeUnlocked0(int p, int n) {
		if (p == 0)
		{
			if (n > 5)
			{
				p = 1;
				n -= 6;
			}
		}
		else if (p == 1)
		{
			if (n > 5)
			{
				p = 3;
				n -= 6;
			}
			else
			{
				p = 2;
			}
		}
		else if (p == 2) {
			if (n > 5)
			{
				p = 5;
				n -= 6;
			}
			else
			{
				p = 4;
			}
		}
		else if (p == 3) {
			if (n > 5)
			{
				p = 9;
				n -= 6;
			}
			else
			{
				p = 6;
			}
		}
		else if (p == 4) {
			// Pages 4 and 5 map to rows 7 and 8 with n unchanged, because there is no split for
			// them.
			p = 7;
		}
		else if (p == 5) {
			p = 8;
		}
		if (recipeUnlocked0[p, n] == 1)
			return 1;
		else
			return 0;
	}
	
	/// <summary>
	/// Unlocks the recipe for result id a, and for alchemy also uses quantity q. If the cell is
	/// already 1, nothing happens, so repeat crafts give no refresh and no animation.
	/// </summary>
	private void CheckRecipeStatus(int a, int q) {
		int p = 0;
		int n = 0;
		if (craftType == 0) {
			print("制作物品：" + a);
			// n is the offset from the hundred just below a, minus 50 if it is 50 or more. b
			// starts at 1000, so any a of 1000 or more uses b = 1000. For example, a = 412 gives b
			// = 400, c = 12 and n = 12; a = 362 gives c = 62, which becomes n = 12.
			int b = 1000;
			while (b > a) {
				b -= 100;
			}
			int c = a - b;
			if (c >= 50) {
				c -= 50;
			}
			n = c;
			// p counts steps taken off a: one for 200 when a ≥ 1000, then one per 100 while a ≥
			// 700, then one per 50 while a ≥ 350. For example, a = 412 goes 362, 312, giving p =
			// 2, so the cell is [2,12]. For a = 762, one 100 step and seven 50 steps give p = 8.
			if (a >= 1000) {
				a -= 200;
				p++;
			}
			while (a >= 700) {
				a -= 100;
				p++;
			}
			while (a >= 350) {
				a -= 50;
				p++;
			}
			print("RecipeUnlocked[" + p + "," + n + "]");
			if (recipeUnlocked0[p, n] == 0) {
				print("已解锁配方" + n + "于页面" + p);
				recipeUnlocked0[p, n] = 1;
				RefreshRecipeUnlock();
				StartCoroutine(RecipeVictory());
			}
		}
		else if (craftType == 1) {
			// Alchemy ids do not follow this arithmetic, so the cell is looked up from the id and
			// quantity in GetAlchemyIndex.
			int[] index = GetAlchemyIndex(a, q);
			p = index[0];
			n = index[1];
			if (recipeUnlocked1[p, n] == 0) {
				print("已解锁配方" + n + "于页面" + p);
				recipeUnlocked1[p, n] = 1;
				RefreshRecipeUnlock();
				StartCoroutine(RecipeVictory());
			}
		}
		else if (craftType == 2) {
			// p comes from the range of a. compat marks the x50–x99 halves of the 300s, 400s and
			// 500s, which share a page with the x00 half.
			bool compat = false;
			if (a < 350) {
				p = 0;
			}
			else if (a < 400) {
				compat = true;
				p = 0;
			}
			else if (a < 450) {
				p = 1;
			}
			else if (a < 500) {
				compat = true;
				p = 1;
			}
			else if (a < 550) {
				p = 2;
			}
			else if (a < 600) {
				compat = true;
				p = 2;
			}
			else if (a < 700) {
				p = 3;
			}
			else if (a < 800) {
				p = 4;
			}
			else if (a < 900) {
				p = 5;
			}
			else if (a < 1200) {
				p = 3;
			}
			// For 700–900 the cell is a%100 − 50, so 765 gives n = 15 on page 4. Otherwise ids
			// below 1000 take off 12, so 312 gives 0 and 329 gives 17. Ids of 1000 and above add 6
			// and share page 3 with the 600s, so 1012 gives 18.
			if (a >= 700 && a <= 900) {
				n = a % 100;
				n -= 50;
			}
			else {
				n = a % 100;
				if (a < 1000) {
					n -= 12;
				}
				else if (a >= 1000)
				{
					n += 6;
				}
				// A compat id moves back by another 32 (−50 then +18), which places it after the
				// 18 entries of its page's first half. For example, 362 gives 62 − 12 − 32 = 18 on
				// page 0.
				if (compat) {
					n -= 50;
					n += 18;
				}
			}
			print("临时：" + a + "  recipeNum: " + n);
			if (ultLocksUnlocked[p, n] == 0) {
				print("已解锁配方" + n + "于页面" + p);
				ultLocksUnlocked[p, n] = 1;
				RefreshRecipeUnlock();
				StartCoroutine(RecipeVictory());
			}
		}
	}
	
	/// <summary>
	/// Computes the same cell as CheckRecipeStatus for the current craftType and returns whether it
	/// is set, without changing anything.
	/// </summary>
	private bool RecipeCraftedAlready(int a, int q) {
		print("制作类型" + craftType);
		int p = 0;
		int n = 0;
		if (craftType == 0) {
			print("制作物品：" + a);
			int b = 1000;
			while (b > a) {
				b -= 100;
			}
			int c = a - b;
			if (c >= 50) {
				c -= 50;
			}
			n = c;
			if (a >= 1000) {
				a -= 200;
				p++;
			}
			while (a >= 700) {
				a -= 100;
				p++;
			}
			while (a >= 350) {
				a -= 50;
				p++;
			}
			print("RecipeUnlocked[" + p + "," + n + "]");
			if (recipeUnlocked0[p, n] == 0) {
				print("未制作");
				return false;
			}
			else {
				print("已制作");
				return true;
			}
		}
		else if (craftType == 1) {
			int[] index = GetAlchemyIndex(a, q);
			p = index[0];
			n = index[1];
			if (recipeUnlocked1[p, n] == 0) {
				return false;
			}
			else {
				return true;
			}
		}
		else if (craftType == 2) {
			bool compat = false;
			if (a < 350) {
				p = 0;
			}
			else if (a < 400) {
				compat = true;
				p = 0;
			}
			else if (a < 450) {
				p = 1;
			}
			else if (a < 500) {
				compat = true;
				p = 1;
			}
			else if (a < 550) {
				p = 2;
			}
			else if (a < 600) {
				compat = true;
				p = 2;
			}
			else if (a < 700) {
				p = 3;
			}
			else if (a < 800) {
				p = 4;
			}
			else if (a < 900) {
				p = 5;
			}
			else if (a < 1200) {
				p = 3;
			}
			if (a >= 700 && a <= 900) {
				n = a % 100;
				n -= 50;
			}
			else {
				n = a % 100;
				if (a < 1000) {
					n -= 12;
				}
				else if (a >= 1000)
				{
					n += 6;
				}
				if (compat) {
					n -= 50;
					n += 18;
				}
			}
			if (ultLocksUnlocked[p, n] == 0) {
				return false;
			}
			else {
				return true;
			}
		}
		else {
			// A craftType other than 0, 1 or 2 always counts as not yet crafted.
			return false;
		}
	}
	
	/// <summary>
	/// Returns {page, slot} in recipeUnlocked1 for alchemy result id a. Ids 60–62, 65–67 and 70–72
	/// use q to pick between two adjacent slots. Ids 63, 64, 68, 69, 73 and 74 have a single slot.
	/// Any other id, including 53, falls through to {0, 0}.
	/// </summary>
	private int[] GetAlchemyIndex(int a, int q) {
		int p = 0;
		int n = 0;
		int[] index = new int[2];
		switch (a) {
		case 60:
			// The q ≤ 3 split matches GetAlchemyCrafted's ranges: Random.Range(1, 4) gives 1–3 and
			// lands here, while Random.Range(4, 8) gives 4–7 and goes to the next slot.
			if (q <= 3) {
				p = 0;
				n = 0;
			}
			else {
				p = 0;
				n = 1;
			}
			break;
			
		case 61:
			if (q <= 3) {
				p = 0;
				n = 6;
			}
			else {
				p = 0;
				n = 7;
			}
			break;
			
		case 62:
			if (q <= 3) {
				p = 1;
				n = 0;
			}
			else {
				p = 1;
				n = 1;
			}
			break;
			
		case 63:
			p = 1;
			n = 6;
			break;
			
		case 64:
			p = 1;
			n = 7;
			break;
			
		case 65:
			if (q <= 3) {
				p = 0;
				n = 2;
			}
			else {
				p = 0;
				n = 3;
			}
			break;
			
		case 66:
			if (q <= 3) {
				p = 0;
				n = 8;
			}
			else {
				p = 0;
				n = 9;
			}
			break;
			
		case 67:
			if (q <= 3) {
				p = 1;
				n = 2;
			}
			else {
				p = 1;
				n = 3;
			}
			break;
			
		case 68:
			p = 1;
			n = 8;
			break;
			
		case 69:
			p = 1;
			n = 9;
			break;
			
		case 70:
			if (q <= 3) {
				p = 0;
				n = 4;
			}
			else {
				p = 0;
				n = 5;
			}
			break;
			
		case 71:
			if (q <= 3) {
				p = 0;
				n = 10;
			}
			else {
				p = 0;
				n = 11;
			}
			break;
			
		case 72:
			if (q <= 3) {
				p = 1;
				n = 4;
			}
			else {
				p = 1;
				n = 5;
			}
			break;
			
		case 73:
			p = 1;
			n = 10;
			break;
			
		case 74:
			p = 1;
			n = 11;
			break;
		}
		// A new two-element array is built on each call, so callers may keep it.
		index[0] = p;
		index[1] = n;
		return index;
	}
	
	/// <summary>
	/// Coroutine started by CheckRecipeStatus for each new unlock. It plays the unlock sound, shows
	/// and animates recipeVictory, then hides it after two seconds.
	/// </summary>
	private IEnumerator RecipeVictory() {
		// The clip is loaded from Resources at "Au/recipeUnlock" on every call. The volume scale
		// is Menuu.soundLevel divided by 10, so a level of 10 plays at 1.0.
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/recipeUnlock"), Menuu.soundLevel/10f);
		recipeVictory.SetActive(true);
		recipeVictory.GetComponent<Animation>().Play();
		// If two unlocks happen within two seconds, the first coroutine hides the shared object
		// when its own wait ends, which can cut short the second display.
		yield return new WaitForSeconds(2f);
		recipeVictory.SetActive(false);
	}
}
