/*
 * A shop stand that shows one item's icon, name and price and sells it for one of four currencies
 * held by the GameScript on the main camera. Request starts a purchase. On the server it deducts
 * the cost and spawns a networked pickup directly; a client instead asks the server through
 * RequestN, and the server answers with Success so that client deducts its own balance. The
 * purchased flag and EndPurchased allow one sale per half second, and Set and Deactivate arrive as
 * RPCs to change or retire the stand. The remaining helpers roll random item and chip ids and
 * prices and map ids to names.
 */
using UnityEngine;
using System.Collections;

public class LorsavelStand : MonoBehaviour {

	/// <summary>
	/// isBuild, isCredits and isTrophies together choose the currency in Request, Success and the
	/// server branch. isBuild false means fragments, isBuild alone means scraps, isBuild with
	/// isCredits means credits, and all three mean trophies; isTrophies is ignored unless both of
	/// the others are true.
	/// </summary>
	public bool isTrophies;
	public bool isCredits;
	public bool isBuild;
	public int itemID;
	public int cost;
	public GameObject icon;
	public GameObject hover;
	public GameObject currency;
	private GameScript gameScript;
	/// <summary>
	/// Set by Deactivate; it stops the hover prompt from reappearing on trigger enter.
	/// </summary>
	private bool deactivated;
	/// <summary>
	/// Each label has two TextMesh entries, and both always receive the same text.
	/// </summary>
	public TextMesh[] txtName = new TextMesh[2]; 
	public TextMesh[] txtCost = new TextMesh[2];
	/// <summary>
	/// Blocks a second spawn while a purchase is in progress. It is set by the server branch of
	/// Request or by RequestN, and EndPurchased clears it half a second later.
	/// </summary>
	private bool purchased;

	void Awake(){
		// The material is loaded from the resource path "i/i" followed by itemID, so item 60 loads
		// "i/i60". The labels show cost and the GetItemName result, which is blank for ids that
		// map to no name.
		icon.GetComponent<Renderer>().material = (Material)Resources.Load( "i/i" + itemID );
		txtCost[0].text = "" + cost;
		txtCost[1].text = txtCost[0].text;
		txtName[0].text = "" + GetItemName( itemID );
		txtName[1].text = txtName[0].text;
	}

	/// <summary>
	/// Replaces itemID and cost with p[0] and p[1] and refreshes the icon and labels the same way
	/// Awake does, so p needs at least two entries.
	/// </summary>
	[RPC]
	private void Set( int[] p ){
		itemID = p[0];
		cost = p[1];
		icon.GetComponent<Renderer>().material = (Material)Resources.Load( "i/i" + itemID );
		txtCost[0].text = "" + cost;
		txtCost[1].text = txtCost[0].text;
		txtName[0].text = "" + GetItemName( itemID );
		txtName[1].text = txtName[0].text;
	}

	void OnTriggerEnter( Collider c ){
		// Only layer 8 shows or hides the prompt. Once the stand is deactivated, enter no longer
		// shows the prompt, while exit still hides it.
		if ( c.gameObject.layer == 8 && !deactivated ) {
			 hover.SetActive( true );
		}
	}

	/// <summary>
	/// Retires the stand on the receiving peer: it counts the stand in Menuu.characterStat[10],
	/// disables the collider so triggers stop, and hides the icon and prompt. Nothing in this class
	/// resets deactivated.
	/// </summary>
	[RPC]
	void Deactivate(){

		print("deactivated");
		Menuu.characterStat[10]++;

		GetComponent<Collider>().enabled = false;
		deactivated = true;
		icon.SetActive( false );
		hover.SetActive( false );
	}

	void OnTriggerExit( Collider c ){

		if (c.gameObject.layer == 8) {
			hover.SetActive( false );
		}
	}

	/// <summary>
	/// Clears purchased after 0.5 seconds; purchase requests arriving within that window do
	/// nothing.
	/// </summary>
	IEnumerator EndPurchased(){
		yield return  new WaitForSeconds(0.5f);
		purchased = false;
	}

	/// <summary>
	/// Handles a purchase attempt on the local peer by reading the balance of the currency the
	/// flags choose. If the balance covers cost, the server buys directly and a client asks the
	/// server through RequestN. Otherwise it reports error 10 for build stands and error 8 for the
	/// rest.
	/// </summary>
	void Request(){
		print("请求");
		// gameScript is fetched from the main camera on first use, and Success relies on it having
		// been set here.
		if( !gameScript ) {
			gameScript = (GameScript)Camera.main.GetComponent("GameScript");
		}
		int funds = 0;
		if( isBuild ){
			if( isCredits ){
				if( isTrophies ) {
					funds = gameScript.GetTrophies();
				} else {
					funds = gameScript.GetCredits();
				}
			} else {
			 	funds = gameScript.GetScraps();
			}
		} else {
		 	funds = gameScript.GetFragments();
		}
		print("你的资金：" + funds + "花费：" + cost);
		// Equality is enough: funds of 50 against a cost of 50 buys the item.
		if( funds >= cost ){
			print("你可以购买这个。");
			if (Network.isServer) {
				// The server deducts from its own gameScript before spawning. A second call within
				// the 0.5-second window does nothing, not even a deduction.
				if(!purchased){
					purchased = true;
					GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchase"), Menuu.soundLevel/10);
					if( isBuild ){
						if( isCredits ){
							if( isTrophies ) {
								gameScript.RemoveTrophies( cost );
							} else {
								gameScript.RemoveCredits( cost );
							}
						} else {
						 	gameScript.RemoveScraps( cost );
						}
					} else {
					 	gameScript.RemoveFragments( cost );
					}
					// stats packs the new Item in a fixed order: id, q, exp, tier, corrupted, then
					// the three aspect entries and the three aspectLvl entries, 11 values in all.
					int[] stats = new int[11];
					GameObject spawn;
					Item instance = new Item(itemID, 1, 0, 0, 0, new int[3] , new int[3] );
					stats[0] = instance.id;
					stats[1] = instance.q;
					stats[2] = instance.exp;
					stats[3] = instance.tier;
					stats[4] = instance.corrupted;
					stats[5] = instance.aspect[0] ;
					stats[6] = instance.aspect[1] ;
					stats[7] = instance.aspect[2]; 
					stats[8] = instance.aspectLvl[0] ;
					stats[9] = instance.aspectLvl[1] ;
					stats[10] = instance.aspectLvl[2];
					
					// The pickup is created with Network.Instantiate so every peer has it. Init is
					// sent AllBuffered so that peers joining later also receive the stats.
					spawn = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position, Quaternion.identity, 0); 				
					spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, stats );
					StartCoroutine( EndPurchased());
				}
			} else {
				// A client deducts nothing here. It pays only when the server answers with
				// Success, so a request the server ignores costs nothing.
				GetComponent<NetworkView>().RPC("RequestN", RPCMode.Server, Network.player );
			}
		} else {
			if( isBuild) {
				gameScript.Error(10);
			} else {
			 	gameScript.Error(8);
			}
		}
	}

	/// <summary>
	/// Runs on the server for a client's purchase. The balance was checked by that client in
	/// Request, so this method only checks purchased, spawns the same item as the server branch of
	/// Request, and sends Success to player p alone.
	/// </summary>
	[RPC]
	private void RequestN( NetworkPlayer p ){
		if(!purchased){
			purchased = true;
			int[] stats = new int[11];
			GameObject spawn;
			Item instance = new Item(itemID, 1, 0, 0, 0, new int[3] , new int[3] );
			stats[0] = instance.id;
			stats[1] = instance.q;
			stats[2] = instance.exp;
			stats[3] = instance.tier;
			stats[4] = instance.corrupted;
			stats[5] = instance.aspect[0] ;
			stats[6] = instance.aspect[1] ;
			stats[7] = instance.aspect[2]; 
			stats[8] = instance.aspectLvl[0] ;
			stats[9] = instance.aspectLvl[1] ;
			stats[10] = instance.aspectLvl[2];
			spawn = (GameObject)Network.Instantiate(Resources.Load("i"), transform.position, Quaternion.identity, 0);
			spawn.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, stats ); 
			GetComponent<NetworkView>().RPC("Success", p);
			StartCoroutine( EndPurchased());
		}
	}

	/// <summary>
	/// Runs on the buying client: it plays the purchase sound and removes cost from its own
	/// gameScript, choosing the currency the same way Request does.
	/// </summary>
	[RPC]
	void Success(){
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/purchase"), Menuu.soundLevel/10);
		if( isBuild ) {
			if( isCredits ) {
				if( isTrophies ) {
					gameScript.RemoveTrophies( cost );
				} else {
					gameScript.RemoveCredits( cost );
				}
			} else {
			 	gameScript.RemoveScraps( cost );
			}
		} else {
		 	gameScript.RemoveFragments( cost );
		}
	}

	/// <summary>
	/// Picks a random item id by GameScript.districtLevel band (below 5, below 15, and the rest),
	/// with each of the ten cases equally likely. Random.Range with ints excludes its max, so
	/// Range(1, 3) yields 1 or 2 and Range(1, 5) yields 1 to 4. For example, districtLevel 3 with f
	/// = 4 gives 101 or 102.
	/// </summary>
	private int GetItem(){
		int c = 0;
		if( GameScript.districtLevel < 5){
			int f = Random.Range(0, 10);
			switch( f ){
				case 0:
					c = Random.Range( 1, 3 );
					break;
				case 1:
					c = Random.Range( 11, 13 );
					break;
				case 2:
					c = Random.Range( 21, 23 );
					break;
				case 3:
					c = Random.Range( 31, 33 );
					break;
				case 4:
					c = Random.Range( 101, 103 );
					break;
				case 5:
					c = Random.Range( 111, 113 );
					break;
				case 6:
					c = Random.Range( 121, 123 );
					break;
				case 7:
					c = Random.Range( 131, 133 );
					break;
				case 8:
					c = 60;
					break;
				case 9:
					c = 61;
					break;
			}
		} else if( GameScript.districtLevel < 15){
			int f = Random.Range(0, 10);
			switch( f ){
				case 0:
					c = Random.Range( 1, 5 );
					break;
				case 1:
					c = Random.Range( 11, 15 );
					break;
				case 2:
					c = Random.Range( 21, 25 );
					break;
				case 3:
					c = Random.Range( 31, 35 );
					break;
				case 4:
					c = Random.Range( 101, 105 );
					break;
				case 5:
					c = Random.Range( 111, 115 );
					break;
				case 6:
					c = Random.Range( 121, 125 );
					break;
				case 7:
					c = Random.Range( 131, 135 );
					break;
				case 8:
					c = 65;
					break;
				case 9:
					c = 66;
					break;
			}
		} else {
			int f = Random.Range(0, 10);
			switch( f ){
				case 0:
					c = Random.Range( 1, 5 );
					break;
				case 1:
					c = Random.Range( 11, 15 );
					break;
				case 2:
					c = Random.Range( 21, 25 );
					break;
				case 3:
					c = Random.Range( 31, 35 );
					break;
				case 4:
					c = Random.Range( 101, 105 );
					break;
				case 5:
					c = Random.Range( 111, 115 );
					break;
				case 6:
					c = Random.Range( 121, 125 );
					break;
				case 7:
					c = Random.Range( 131, 135 );
					break;
				case 8:
					c = 70;
					break;
				case 9:
					c = 71;
					break;
			}
		}
		
		return c;
	}
	
	/// <summary>
	/// o runs from 0 to 99, giving a 75 percent chance of ids 1 to 17, a 20 percent chance of 52 to
	/// 57 (o from 75 to 94) and a 5 percent chance of 102 to 107.
	/// </summary>
	private int GetChip(){
		int c = 0;
		int o = Random.Range( 0, 100 );
		if( o < 75) {
			c = Random.Range( 1, 18 );
		} else if( o < 95 ){
			c = Random.Range( 52, 58 );
		} else {
			c = Random.Range( 102, 108 );
		}
		return c;
	}
	
	/// <summary>
	/// Ids below 100 cost 20 to 49 and ids 100 to 299 cost 50 to 199; any id of 300 or more falls
	/// through to 0.
	/// </summary>
	private int GetItemCost( int id ){
		int c = 0;
		if( id < 100){
			c = Random.Range(20, 50);
		} else if( id < 300 ){
			c = Random.Range(50, 200);
		}
		return c;
	}
	
	/// <summary>
	/// Ids below 51 cost 200 to 299, ids 51 to 100 cost 1000 to 1499, and everything above costs
	/// 4500 to 5499. For example, a GetChip result of 55 costs 1000 to 1499.
	/// </summary>
	private int GetChipCost( int id ){
		int c = 0;
		if( id < 51 ){
			c = Random.Range(200, 300);
		} else if( id < 101 ){
			c = Random.Range(1000, 1500);
		} else {
			c = Random.Range(4500, 5500);
		}
		return c;
	}
	
	/// <summary>
	/// Maps an item id to its display name. Ids with no case, and several listed ones, return an
	/// empty string, which leaves the name labels blank.
	/// </summary>
	private string GetItemName( int id ){
		string k;
		switch( id ){
		case 1:
			k = "行星矿石";
			break;
		case 2:
			k = "星陨石";
			break;
		case 3:
			k = "星空岩";
			break;
		case 4:
			k = "和风";
			break;
		case 5:
			k = "火焰晶石";
			break;
		case 6:
			k = "存在宝石";
			break;
		case 11:
			k = "美味草药";
			break;
		case 12:
			k = "发光蘑菇";
			break;
		case 13:
			k = "辛辣种子";
			break;
		case 14:
			k = "星之果";
			break;
		case 15:
			k = "以太球根";
			break;
		case 16:
			k = "混沌叶";
			break;
		case 21:
			k = "生物眼球";
			break;
		case 22:
			k = "怪兽爪";
			break;
		case 23:
			k = "甲壳碎片";
			break;
		case 24:
			k = "野兽心脏";
			break;
		case 25:
			k = "闪光鳞片";
			break;
		case 26:
			k = "外层质";
			break;
		case 31:
			k = "颤动飞虫";
			break;
		case 32:
			k = "屎壳郎";
			break;
		case 33:
			k = "恶虫";
			break;
		case 34:
			k = "雷霆虫";
			break;
		case 35:
			k = "光辉飞虫";
			break;
		case 36:
			k = "等离子飞蛾";
			break;
		case 44:
			k = "竞技场门票";
			break;
		case 48:
			k = "纪念票";
			break;
		case 50:
			k = "以太团";
			break;
		case 51:
			k = "世界碎片";
			break;
		case 52:
			k = "资金";
			break;
		case 53:
			k = "灰烬之土";
			break;
		case 54:
			k = "神秘礼物";
			break;
		case 55:
			k = "离子票";
			break;
		case 56:
			k = "光之子水晶";
			break;
		case 57:
			k = "金属废料";
			break;
		case 59:
			k = "大量战利品";
			break;
		case 60:
			k = "医疗包 I";
			break;
		case 61:
			k = "法力包 I";
			break;
		case 62:
			k = "精力包 I";
			break;
		case 63:
			k = "机器人燃料";
			break;
		case 64:
			k = "抗毒剂";
			break;
		case 65:
			k = "医疗包 II";
			break;
		case 66:
			k = "法力包 II";
			break;
		case 67:
			k = "精力包 II";
			break;
		case 68:
			k = "抗冻剂";
			break;
		case 69:
			k = "抗热剂";
			break;
		case 70:
			k = "医疗包 III";
			break;
		case 71:
			k = "法力包 III";
			break;
		case 72:
			k = "精力包 III";
			break;
		case 73:
			k = "圣药";
			break;
		case 74:
			k = "恶魔酒";
			break;
		case 86:
			k = "";
			break;
		case 87:
			k = "";
			break;
		case 88:
			k = "";
			break;
		case 89:
			k = "";
			break;
		case 90:
			k = "";
			break;
		case 91:
			k = "";
			break;
		case 92:
			k = "";
			break;
		case 93:
			k = "";
			break;
		case 94:
			k = "";
			break;
		case 95:
			k = "";
			break;
		case 96:
			k = "";
			break;
		case 97:
			k = "";
			break;
		case 98:
			k = "";
			break;
		case 99:
			k = "";
			break;
		case 100:
			k = "";
			break;
		case 101:
			k = "行星纹章";
			break;
		case 102:
			k = "星陨石纹章";
			break;
		case 103:
			k = "星空岩纹章";
			break;
		case 104:
			k = "和风纹章";
			break;
		case 105:
			k = "火焰纹章";
			break;
		case 106:
			k = "存在纹章";
			break;
		case 111:
			k = "草药纹章";
			break;
		case 112:
			k = "蘑菇纹章";
			break;
		case 113:
			k = "种子纹章";
			break;
		case 114:
			k = "星星纹章";
			break;
		case 115:
			k = "以太纹章";
			break;
		case 116:
			k = "混沌纹章";
			break;
		case 121:
			k = "眼球纹章";
			break;
		case 122:
			k = "爪之纹章";
			break;
		case 123:
			k = "碎片纹章";
			break;
		case 124:
			k = "野兽纹章";
			break;
		case 125:
			k = "闪亮纹章";
			break;
		case 126:
			k = "外质纹章";
			break;
		case 131:
			k = "颤动飞虫纹章";
			break;
		case 132:
			k = "甲虫纹章";
			break;
		case 133:
			k = "恶虫纹章";
			break;
		case 134:
			k = "雷霆虫纹章";
			break;
		case 135:
			k = "光辉飞虫纹章";
			break;
		case 136:
			k = "等离子纹章";
			break;
		case 300:
			k = "以太之刃";
			break;
		case 301:
			k = "闪电刃";
			break;
		case 302:
			k = "巨像";
			break;
		case 303:
			k = "末日守卫";
			break;
		case 304:
			k = "小剑士";
			break;
		case 305:
			k = "诸神黄昏";
			break;
		case 306:
			k = "赫尔镰刀";
			break;
		case 307:
			k = "法师杀手";
			break;
		case 350:
			k = "以太长矛";
			break;
		case 351:
			k = "符文长矛";
			break;
		case 352:
			k = "疾风";
			break;
		case 353:
			k = "加拉特里亚的螺旋桨";
			break;
		case 354:
			k = "阿布拉克萨斯";
			break;
		case 355:
			k = "该隐长矛";
			break;
		case 356:
			k = "龙牙";
			break;
		case 357:
			k = "白色穿孔";
			break;
		case 400:
			k = "第四代以太枪";
			break;
		case 401:
			k = "弧焰";
			break;
		case 402:
			k = "霜冻";
			break;
		case 403:
			k = "复仇";
			break;
		case 404:
			k = "审判";
			break;
		case 405:
			k = "黄金眼";
			break;
		case 406:
			k = "瑟拉什";
			break;
		case 407:
			k = "雅典娜XVI";
			break;
		case 450:
			k = "以太加农炮";
			break;
		case 451:
			k = "台风IX";
			break;
		case 452:
			k = "自动步枪";
			break;
		case 453:
			k = "维京XXVII";
			break;
		case 454:
			k = "巴祖卡";
			break;
		case 455:
			k = "双足飞龙";
			break;
		case 456:
			k = "水肺";
			break;
		case 457:
			k = "灼热加农炮";
			break;
		case 500:
			k = "法师臂铠";
			break;
		case 501:
			k = "灵魂掠夺者";
			break;
		case 502:
			k = "火焰之鞭";
			break;
		case 503:
			k = "沃尔特之雷";
			break;
		case 504:
			k = "吉莉亚的飓风";
			break;
		case 505:
			k = "十步一杀";
			break;
		case 506:
			k = "龙偶";
			break;
		case 507:
			k = "红色闪电";
			break;
		case 550:
			k = "以太杖";
			break;
		case 551:
			k = "烈火";
			break;
		case 552:
			k = "阿斯特拉";
			break;
		case 553:
			k = "荆棘之墙";
			break;
		case 554:
			k = "炽天使";
			break;
		case 555:
			k = "涅槃";
			break;
		case 556:
			k = "咒术师的工作人员";
			break;
		case 557:
			k = "幽灵杀手";
			break;
		case 600:
			k = "以太盾";
			break;
		case 601:
			k = "学员圆盾";
			break;
		case 602:
			k = "庇护";
			break;
		case 603:
			k = "力量守卫";
			break;
		case 604:
			k = "加拉特里亚魔符";
			break;
		case 605:
			k = "闪电盾";
			break;
		case 606:
			k = "地狱火护盾";
			break;
		case 607:
			k = "深港顶峰";
			break;
		case 700:
			k = "新兵头盔";
			break;
		case 701:
			k = "沙丘骑士头盔";
			break;
		case 702:
			k = "鹦鹉头盔";
			break;
		case 703:
			k = "利刃头盔";
			break;
		case 704:
			k = "泰坦头盔";
			break;
		case 705:
			k = "以撒头盔";
			break;
		case 706:
			k = "风暴头盔";
			break;
		case 707:
			k = "暴君头盔";
			break;
		case 708:
			k = "吉光头盔";
			break;
		case 709:
			k = "幽灵头盔";
			break;
		case 710:
			k = "警戒头盔";
			break;
		case 711:
			k = "灵魂头盔";
			break;
		case 712:
			k = "第4代头盔[S]";
			break;
		case 713:
			k = "第4代头盔[R]";
			break;
		case 714:
			k = "第4代头盔[M]";
			break;
		case 800:
			k = "新兵盔甲";
			break;
		case 801:
			k = "沙丘盔甲";
			break;
		case 802:
			k = "鹦鹉盔甲";
			break;
		case 803:
			k = "利刃盔甲";
			break;
		case 804:
			k = "泰坦盔甲";
			break;
		case 805:
			k = "以撒盔甲";
			break;
		case 806:
			k = "风暴盔甲";
			break;
		case 807:
			k = "暴君盔甲";
			break;
		case 808:
			k = "吉光盔甲";
			break;
		case 809:
			k = "幽灵盔甲";
			break;
		case 810:
			k = "警戒盔甲";
			break;
		case 811:
			k = "灵魂盔甲";
			break;
		case 812:
			k = "第四纪元盔甲";
			break;
		case 900:
			k = "红宝石戒指";
			break;
		case 901:
			k = "力量眼罩";
			break;
		case 902:
			k = "蛇怪的羽毛";
			break;
		case 903:
			k = "TECWatch";
			break;
		case 904:
			k = "蓝色之戒";
			break;
		case 905:
			k = "紫色之戒";
			break;
		case 906:
			k = "通用腰带";
			break;
		case 907:
			k = "光环小工具";
			break;
		case 908:
			k = "生命之珠";
			break;
		case 909:
			k = "项链";
			break;
		case 910:
			k = "星之量器";
			break;
		case 1000:
			k = "RCK 22";
			break;
		case 1001:
			k = "FLWR 08";
			break;
		case 1002:
			k = "BAT 17";
			break;
		case 1003:
			k = "OBSIDIAN 64";
			break;
		case 1004:
			k = "HELPR 55";
			break;
		case 1005:
			k = "GUARDIAN 07";
			break;
		case 2000:
			k = "废金属块";
			break;
		case 2001:
			k = "玻璃块";
			break;
		case 2002:
			k = "火钢块";
			break;
		case 2100:
			k = "储藏块";
			break;
		case 2101:
			k = "锻造块";
			break;
		case 2102:
			k = "纹章块";
			break;
		case 2103:
			k = "战斗块";
			break;
		case 2104:
			k = "炼金块";
			break;
		case 2105:
			k = "计算机块";
			break;
		case 2106:
			k = "传送门块";
			break;
		case 2107:
			k = "船只机器人块";
			break;
		case 2108:
			k = "门块";
			break;
		case 2200:
			k = "废金属墙";
			break;
		case 2300:
			k = "废金属平台";
			break;
		case 2400:
			k = "引擎块";
			break;
		case 2401:
			k = "蓝光";
			break;
		case 2402:
			k = "红光";
			break;
		case 2403:
			k = "产生地点";
			break;
		default:
			k = "";
			break;
		}
		return k;
	}
	
	/// <summary>
	/// Maps chip ids in the ranges 1 to 17, 51 to 57 and 101 to 107 to names; any other id returns
	/// the empty string k starts with.
	/// </summary>
	private string GetChipName( int id ){
		string k = "";
		switch( id ){
			case 1:
				k = "Swiftness";
				break;
			case 2:
				k = "Vitality I";
				break;
			case 3:
				k = "Strength I";
				break;
			case 4:
				k = "Dexterity I";
				break;
			case 5:
				k = "Tech I";
				break;
			case 6:
				k = "Intelligence I";
				break;
			case 7:
				k = "Faith I";
				break;
			case 8:
				k = "Photon Blade";
				break;
			case 9:
				k = "Dancing Slash";
				break;
			case 10:
				k = "Triple Shot";
				break;
			case 11:
				k = "Atalanta's Eye";
				break;
			case 12:
				k = "Plasma Grenade";
				break;
			case 13:
				k = "Gadget Turret";
				break;
			case 14:
				k = "Blaze";
				break;
			case 15:
				k = "Shock";
				break;
			case 16:
				k = "Healing Ward";
				break;
			case 17:
				k = "Bubble";
				break;
			case 51:
				k = "Alacrity";
				break;
			case 52:
				k = "Vitality II";
				break;
			case 53:
				k = "Strength II";
				break;
			case 54:
				k = "Dexterity II";
				break;
			case 55:
				k = "Tech II";
				break;
			case 56:
				k = "Intelligence II";
				break;
			case 57:
				k = "Faith II";
				break;
			case 101:
				k = "Alacrity";
				break;
			case 102:
				k = "Vitality X";
				break;
			case 103:
				k = "Strength X";
				break;
			case 104:
				k = "Dexterity X";
				break;
			case 105:
				k = "Tech X";
				break;
			case 106:
				k = "Intelligence X";
				break;
			case 107:
				k = "Faith X";
				break;
		}
		return k;
	}
	
}
