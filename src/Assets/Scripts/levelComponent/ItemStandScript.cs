/*
 * Runs one shop stand that offers a single randomly rolled item or chip for trophies, badges or
 * credits, kept the same across a session that uses Unity's legacy networking. Only the server
 * rolls the offer in Awake, and it sends the id and cost to every peer through the buffered Set
 * RPC, which loads the icon and fills the labels. When a player buys, Request checks the player's
 * balance locally. On the server it spawns the drop straight away; on a client it asks the server
 * through RequestN. The server's purchased flag lets only one buyer succeed, and Success then
 * charges that buyer on their own machine. Deactivate, sent buffered to all peers, hides the stand
 * and turns off its trigger.
 */
using UnityEngine;

public class ItemStandScript : MonoBehaviour {
	
	private bool isBadges;
	/// <summary>
	/// isAdvanced picks the costly stock and trophy or badge pricing, and isChipStand switches
	/// between chips and items; together they also choose the currency in Request and Success.
	/// </summary>
	public bool isAdvanced, isChipStand;
	/// <summary>
	/// icon gets the offer's material in Set and is hidden on purchase. hover is shown only while
	/// an object on layer 8 is inside the trigger.
	/// </summary>
	public GameObject icon, hover, currency;
	/// <summary>
	/// Each label comes in a pair of TextMesh objects, and Set writes the same text into both
	/// entries, so both arrays need two assigned elements.
	/// </summary>
	public TextMesh[] txtName = new TextMesh[2], txtCost = new TextMesh[2];
	/// <summary>
	/// Rolled only on the server, then overwritten on every peer by Set, so all machines agree on
	/// the offer and on the price charged in Success.
	/// </summary>
	private int cost, itemID;
	private GameScript gameScript;
	
	/// <summary>
	/// purchased is the lock against a double sale, and only the server's copy is checked.
	/// deactivated stops the hover from showing again once the stand is sold.
	/// </summary>
	private bool deactivated = false, purchased = false;
	
	void Awake () {
		// Clients skip the roll and keep itemID and cost at zero until the buffered Set call
		// reaches them.
		if(Network.isServer){
			if(isChipStand){
				itemID = GetChip();
				cost = GetChipCost(itemID);
			}else{
				itemID = GetItem ();
				cost = GetItemCost(itemID);
			}
			// The id and cost travel as one int array in the order Set reads them: index 0 is the
			// id and index 1 is the cost.
			int[] p = {itemID, cost};
			// AllBuffered also runs Set on the server itself, and it replays the call for players
			// who connect later, so late joiners see the same offer.
			this.GetComponent<NetworkView>().RPC("Set", RPCMode.AllBuffered, p);
		}
		
	}
	
	/// <summary>
	/// Applies a rolled offer on the receiving peer. Chips load their material from the cc folder
	/// and items from the i folder, with the id added to the file name, so id 12 loads cc/cc12 or
	/// i/i12.
	/// </summary>
	[RPC]
	void Set(int[] p){
		itemID = p[0]; cost = p[1];
		if (isChipStand)
			icon.GetComponent<Renderer>().material = Resources.Load("cc/cc" + itemID) as Material;
		else
			icon.GetComponent<Renderer>().material = Resources.Load("i/i" + itemID) as Material;
		// The empty-string concatenation turns the int into text, and the second label copies the
		// first so both stay identical.
		txtCost[0].text = "" + cost;
		txtCost[1].text = txtCost[0].text;
		if (isChipStand)
			txtName[0].text = "" + GetChipName(itemID);
		else
			txtName[0].text = "" + GetItemName(itemID);
		txtName[1].text = txtName[0].text;
	}
	
	/// <summary>
	/// The hover is shown only for colliders on layer 8 and only while the stand is unsold.
	/// </summary>
	void OnTriggerEnter(Collider c){
		if(c.gameObject.layer==8 && !deactivated)
			hover.SetActive(true);
	}
	
	/// <summary>
	/// Runs on every peer because it is sent buffered to all, so the stand disappears everywhere,
	/// also for players who join after the sale.
	/// </summary>
	[RPC]
	void Deactivate(){
		// The stat counter goes up on each peer that runs this RPC, including the buyer's.
		print("deactivated"); Menuu.characterStat[10]++;
		// With the collider disabled, no further trigger events fire, so a sold stand cannot show
		// the hover again.
		this.GetComponent<Collider>().enabled = false;
		
		deactivated = true;
		icon.SetActive(false);
		hover.SetActive(false);
	}
	
	/// <summary>
	/// Hides the hover even on a deactivated stand; that is harmless because Deactivate has already
	/// hidden it.
	/// </summary>
	void OnTriggerExit(Collider c){
		if(c.gameObject.layer==8)
			hover.SetActive(false);
	}
	
	/// <summary>
	/// Starts a purchase. The GameScript is found lazily on the main camera and cached, and Success
	/// relies on that cached reference being set here first.
	/// </summary>
	void Request () {
		if(!gameScript)
			gameScript = Camera.main.GetComponent("GameScript") as GameScript;
		int curr;
		// The currency depends on both flags: advanced item stands use trophies, advanced chip
		// stands use badges, and every other stand uses credits, the same mapping Success uses
		// when it charges.
		if(isAdvanced){
			if(!isChipStand)
				curr = gameScript.GetTrophies();
			else
				curr = gameScript.GetBadges();
		}else{
			curr = gameScript.GetCredits();
		}
		// The balance check runs only on the buying machine. A buyer with too little currency gets
		// error 7 and sends nothing over the network.
		if(curr >= cost){
			if(Network.isServer){
				// On the host, the flag is set before anything is spawned, so a second Request in
				// the same session does nothing.
				if(!purchased){
					purchased = true;
					// The host charges itself right away with a local call. Remote buyers are
					// charged through the targeted Success RPC in RequestN instead.
					Success();
					if(isChipStand){
						// Chip stands spawn the shared drop prefab and send it the chip id through
						// a buffered Chip RPC, so late joiners also see what the drop holds.
						GameObject chipDrop = (GameObject)Network.Instantiate(Resources.Load("i"), this.transform.position, Quaternion.identity, 0);
						chipDrop.GetComponent<NetworkView>().RPC ("Chip", RPCMode.AllBuffered, itemID);
					}else{
						// Each bought item has quantity 1 and a tier rolled by GetRandomTier.
						Item item = new Item(itemID, 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
						// The item is flattened into 11 ints in this order: id, q, exp, tier,
						// corrupted, the three aspects, then the three aspect levels. The Init RPC
						// on the drop receives them in that order.
						int[]stats = new int[]{item.id, item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2], item.aspectLvl[0], item.aspectLvl[1], item.aspectLvl[2]};
						GameObject itemDrop = (GameObject)Network.Instantiate(Resources.Load("i"), this.transform.position, Quaternion.identity, 0);
						itemDrop.GetComponent<NetworkView>().RPC ("Init", RPCMode.AllBuffered, stats);
					}
					// Sent after the drop is spawned, so every peer hides the stand once the
					// reward exists.
					this.GetComponent<NetworkView>().RPC("Deactivate", RPCMode.AllBuffered);
				}
			}else{
				// A client never spawns or deactivates anything itself. It sends its own
				// NetworkPlayer so the server can aim the Success call back at it, and it is
				// charged only if the server accepts.
				GetComponent<NetworkView>().RPC("RequestN", RPCMode.Server, Network.player);
			}
		}else{
			gameScript.Error(7);
		}
	}
	
	/// <summary>
	/// Runs on the server for a client's purchase and does the same steps as the host path in
	/// Request. It does not check currency again, because the client already checked its balance
	/// before sending.
	/// </summary>
	[RPC]
	void RequestN(NetworkPlayer p) {
		// Because only the server's flag is checked, the first request to arrive wins when two
		// players buy at once, and later ones are dropped with no reply.
		if(!purchased){
			purchased = true;
			if(isChipStand){
				GameObject chipDrop = (GameObject)Network.Instantiate(Resources.Load("i"), this.transform.position, Quaternion.identity, 0);
				chipDrop.GetComponent<NetworkView>().RPC ("Chip", RPCMode.AllBuffered, itemID);
			}else{
				Item item = new Item(itemID, 1, 0, GetRandomTier(), 0, new int[3], new int[3]);
				int[]stats = new int[]{item.id, item.q, item.exp, item.tier, item.corrupted, item.aspect[0], item.aspect[1], item.aspect[2], item.aspectLvl[0], item.aspectLvl[1], item.aspectLvl[2]};
				GameObject itemDrop = (GameObject)Network.Instantiate(Resources.Load("i"), this.transform.position, Quaternion.identity, 0);
				itemDrop.GetComponent<NetworkView>().RPC ("Init", RPCMode.AllBuffered, stats);
			}
			this.GetComponent<NetworkView>().RPC("Deactivate", RPCMode.AllBuffered);
			// Sent to the requesting player only, so the sound plays and the currency is charged
			// on that buyer's machine and nowhere else.
			this.GetComponent<NetworkView>().RPC("Success", p);
		}
	}
	
	/// <summary>
	/// Random.Range with int arguments never returns the upper bound, so the roll is 0 to 99. Roll
	/// 0 gives tier 3, rolls 1 to 5 give tier 2, rolls 6 to 15 give tier 1, and the other 84 rolls
	/// give tier 0. For example, a roll of 7 gives tier 1.
	/// </summary>
	int GetRandomTier(){
		int roll = Random.Range(0,100);
		int tier = 0;
		if(roll < 1)//1%
			tier = 3;
		else if(roll < 6) //5% 
			tier =2;
		else if(roll < 16) //10%
			tier = 1;
		else
			tier = 0;
		return tier;
	}
	
	/// <summary>
	/// Charges the buyer, using the cost that Set synced, from the same currency Request checked.
	/// It uses the cached gameScript, so Request must have run on this machine first.
	/// </summary>
	[RPC]
	void Success(){
        // The volume divides soundLevel by 10, so a sound level of 10 plays at full volume.
        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/purchase") as AudioClip, Menuu.soundLevel / 10f);
		if(isAdvanced){
			if(isChipStand){
				gameScript.RemoveBadges(cost);
			}else{
				gameScript.RemoveTrophies(cost);
			}
		}else{
			gameScript.RemoveCredits(cost);
		}
	}
	/// <summary>
	/// Picks the item id on the server. Advanced stands always offer gear. Otherwise, when the
	/// challenge level is above zero, gear gets a boosted chance, and every other roll falls
	/// through to ten equally likely goods tied to the district level.
	/// </summary>
	int GetItem(){
		int id = 0;
		if(isAdvanced){ //guaranteed gear
			// The upper bound is exclusive, so ids run from 730 to 738.
			id = Random.Range(730,739);
			// Id 734 is swapped for 733 and is never offered, which leaves 733 with two of the
			// nine outcomes.
			while(id == 734)
				id = 733;
		}else if(GameScript.challengeLevel > 0){ //higher chance for gear
			
			// Each challenge level adds 10 to the 0 to 99 roll. At level 2, rolls of 75 and above
			// hit the threshold, which is a 25 percent gear chance, and from level 10 upward gear
			// is certain. Gear ids are 201 to 224.
			if(Random.Range(0,100) + GameScript.challengeLevel * 10 >= 95){
				//gear chance out level*10 percentage
				id = Random.Range(201,225);
			}else{
				// Below district 5, each material group offers only its first two ids, such as 1
				// and 2, and the consumables are 60 and 61.
				if(GameScript.districtLevel < 5){
					int roll = Random.Range(0,10);
					switch(roll){
					case 0:
						id = Random.Range(1,3); //ores
						break;
					case 1:
						id = Random.Range(11,13); //plants
						break;
					case 2:
						id = Random.Range(21,23); //organic
						break;
					case 3:
						id = Random.Range(31,33); //insects
						break;
					case 4:
						id = Random.Range(101,103); //corrupted ores
						break;
					case 5:
						id = Random.Range(111,113); //plants
						break;
					case 6:
						id = Random.Range(121,123); //organic
						break;
					case 7:
						id = Random.Range(131,133); //insects
						break;
					case 8:
						id = 60; //conso tr1
						break;
					case 9:
						id = 61; //conso tr1
						break;
					}
				}else if(GameScript.districtLevel < 15){
					// For districts 5 to 14, each group widens to four ids, such as 1 to 4, and
					// the consumables move to 65 and 66.
					int roll = Random.Range(0,10);
					switch(roll){
					case 0:
						id = Random.Range(1,5); //ores
						break;
					case 1:
						id = Random.Range(11,15); //plants
						break;
					case 2:
						id = Random.Range(21,25); //organic
						break;
					case 3:
						id = Random.Range(31,35); //insects
						break;
					case 4:
						id = Random.Range(101,105); //corrupted ores
						break;
					case 5:
						id = Random.Range(111,115); //plants
						break;
					case 6:
						id = Random.Range(121,125); //organic
						break;
					case 7:
						id = Random.Range(131,135); //insects
						break;
					case 8:
						id = 65; //conso tr2
						break;
					case 9:
						id = 66; //conso tr2
						break;
					}
				}else{
					// From district 15 upward the material ranges stay the same as the middle
					// band, and only the consumables change, to 70 and 71.
					int roll = Random.Range(0,10);
					switch(roll){
					case 0:
						id = Random.Range(1,5); //ores
						break;
					case 1:
						id = Random.Range(11,15); //plants
						break;
					case 2:
						id = Random.Range(21,25); //organic
						break;
					case 3:
						id = Random.Range(31,35); //insects
						break;
					case 4:
						id = Random.Range(101,105); //corrupted ores
						break;
					case 5:
						id = Random.Range(111,115); //plants
						break;
					case 6:
						id = Random.Range(121,125); //organic
						break;
					case 7:
						id = Random.Range(131,135); //insects
						break;
					case 8:
						id = 70; //conso tr3
						break;
					case 9:
						id = 71; //conso tr3
						break;
					}
				}
			}
			
		}else{
			// With no challenge level, the same three district bands are used with no gear roll at
			// all.
			if(GameScript.districtLevel < 5){
				int roll = Random.Range(0,10);
				switch(roll){
				case 0:
					id = Random.Range(1,3); //ores
					break;
				case 1:
					id = Random.Range(11,13); //plants
					break;
				case 2:
					id = Random.Range(21,23); //organic
					break;
				case 3:
					id = Random.Range(31,33); //insects
					break;
				case 4:
					id = Random.Range(101,103); //corrupted ores
					break;
				case 5:
					id = Random.Range(111,113); //plants
					break;
				case 6:
					id = Random.Range(121,123); //organic
					break;
				case 7:
					id = Random.Range(131,133); //insects
					break;
				case 8:
					id = 60; //conso tr1
					break;
				case 9:
					id = 61; //conso tr1
					break;
				}
			}else if(GameScript.districtLevel < 15){
				int roll = Random.Range(0,10);
				switch(roll){
				case 0:
					id = Random.Range(1,5); //ores
					break;
				case 1:
					id = Random.Range(11,15); //plants
					break;
				case 2:
					id = Random.Range(21,25); //organic
					break;
				case 3:
					id = Random.Range(31,35); //insects
					break;
				case 4:
					id = Random.Range(101,105); //corrupted ores
					break;
				case 5:
					id = Random.Range(111,115); //plants
					break;
				case 6:
					id = Random.Range(121,125); //organic
					break;
				case 7:
					id = Random.Range(131,135); //insects
					break;
				case 8:
					id = 65; //conso tr2
					break;
				case 9:
					id = 66; //conso tr2
					break;
				}
			}else{
				int roll = Random.Range(0,10);
				switch(roll){
				case 0:
					id = Random.Range(1,5); //ores
					break;
				case 1:
					id = Random.Range(11,15); //plants
					break;
				case 2:
					id = Random.Range(21,25); //organic
					break;
				case 3:
					id = Random.Range(31,35); //insects
					break;
				case 4:
					id = Random.Range(101,105); //corrupted ores
					break;
				case 5:
					id = Random.Range(111,115); //plants
					break;
				case 6:
					id = Random.Range(121,125); //organic
					break;
				case 7:
					id = Random.Range(131,135); //insects
					break;
				case 8:
					id = 70; //conso tr3
					break;
				case 9:
					id = 71; //conso tr3
					break;
				}
			}		
		}
		// Every roll from 0 to 9 is covered in each switch, so the id is never left at its
		// starting zero.
		return id;
	}
	
	/// <summary>
	/// Picks the chip id on the server using one roll from 0 to 99.
	/// </summary>
	int GetChip(){
		int id = 0;
		int roll = Random.Range(0,100);
		if(isAdvanced){
			// Advanced stands give ids 18 to 27 for 90 percent of rolls, and ids 102 to 107 for
			// the remaining 10.
			if(roll < 90){
				id = Random.Range(18,28);
			}else{
				id = Random.Range(102,108);
			}
		}else{
			// Normal stands give ids 1 to 17 for 70 percent of rolls, 52 to 57 for the next 20
			// percent, and 102 to 107 for the last 10.
			if(roll < 70){
				id = Random.Range(1,18);
			}else if(roll < 90){
				id = Random.Range(52,58);
			}else{
				id = Random.Range(102, 108);
			}
		}
		return id;
	}
	
	/// <summary>
	/// Prices an item on the server from its id. Advanced gear always costs 10 to 20, because the
	/// Random.Range upper bound is exclusive.
	/// </summary>
	int GetItemCost(int id){
		int cost = 0;
		if(isAdvanced){
			cost = Random.Range(10,21);
		}else if(id > 200 && id < 230){
			cost = 5000; //gear
		}else if(id < 100){
			// Consumable ids, such as 60, 65 or 70, land here and cost 20 to 49.
			cost = Random.Range(20,50); //consumable
		}else if(id < 300){
			// Material ids from 100 up, and the low material ids below 100 are caught by the
			// branch above, so those cost 20 to 49 as well.
			cost = Random.Range(50,200); //material
		}
		return cost;
	}
	/// <summary>
	/// Prices a chip by id band. Ids below 51 cost 200 to 299, ids 51 to 100 cost 1000 to 1499, and
	/// ids from 101 up cost 4500 to 5499. Advanced stands ignore the id and charge 5 to 10 badges,
	/// so id 105 costs 5 to 10 there.
	/// </summary>
	int GetChipCost(int id){
		int cost = 0;
		if(isAdvanced){
			cost = Random.Range(5,11);
		}else if(id < 51){ //common
			cost = Random.Range(200,300);
		}else if(id < 101){ //uncommon
			cost = Random.Range(1000,1500);
		}else{ //rare
			cost = Random.Range(4500,5500);
		}

		return cost;
	}
	
	/// <summary>
	/// Maps an item id to its display name for the stand's label. Ids with no case, and several
	/// listed ids, give an empty string, and the label then shows nothing.
	/// </summary>
	string GetItemName(int id){
		string n;
		switch(id){
		case 1:
			n = "行星矿石"; break;
		case 2:
			n = "星陨石"; break;
		case 3:
			n = "星空岩"; break;
		case 4:
			n = "和风"; break;
		case 5:
			n = "火焰晶石"; break;
		case 6:
			n = "存在宝石"; break;
		case 11:
			n = "美味草药"; break;
		case 12:
			n = "发光蘑菇"; break;
		case 13:
			n = "辛辣种子"; break;
		case 14:
			n = "星之果"; break;
		case 15:
			n = "以太球根"; break;
		case 16:
			n = "混沌叶"; break;
		case 21:
			n = "生物眼球"; break;
		case 22:
			n = "怪兽爪"; break;
		case 23:
			n = "甲壳碎片"; break;
		case 24:
			n = "野兽心脏"; break;
		case 25:
			n = "闪光鳞片"; break;
		case 26:
			n = "外层质"; break;
		case 31:
			n = "颤动飞虫"; break;
		case 32:
			n = "屎壳郎"; break;
		case 33:
			n = "恶虫"; break;
		case 34:
			n = "雷霆虫"; break;
		case 35:
			n = "光辉飞虫"; break;
		case 36:
			n = "等离子飞蛾"; break;
		case 48:
			n = "纪念票"; break;
		case 49:
			n = "勇士徽章"; break;
		case 50:
			n = "以太团"; break;
		case 51:
			n = "世界碎片"; break;
		case 52:
			n = "资金"; break;
		case 53:
			n = "灰烬之土"; break;
		case 54:
			n = "神秘礼物"; break;
		case 55:
			n = "离子票"; break;
		case 56:
			n = "光之子水晶"; break;
		case 57:
			n = "金属废料"; break;
		case 58:
			n = "任务奖励"; break;
		case 59:
			n = "大量战利品"; break;
		case 60:
			n = "医疗包 I"; break;
		case 61:
			n = "法力包 I"; break;
		case 62:
			n = "精力包 I"; break;
		case 63:
			n = "机器人燃料"; break;
		case 64:
			n = "抗毒剂"; break;
		case 65:
			n = "医疗包 II"; break;
		case 66:
			n = "法力包 II"; break;
		case 67:
			n = "精力包 II"; break;
		case 68:
			n = "抗冻剂"; break;
		case 69:
			n = "抗热剂"; break;
		case 70:
			n = "医疗包 III"; break;
		case 71:
			n = "法力包 III"; break;
		case 72:
			n = "精力包 III"; break;
		case 73:
			n = "圣药"; break;
		case 74:
			n = "恶魔酒"; break;
		case 86:
			n = "以太碎片"; break;
		case 87:
			n = "黑暗碎片"; break;
		case 88:
			n = "欧米伽碎片"; break;
		case 89:
			n = "以太棱镜"; break;
		case 90:
			n = "黑暗棱镜"; break;
		case 91:
			n = "欧米伽棱镜"; break;
		case 92:
			n = ""; break;
		case 93:
			n = ""; break;
		case 94:
			n = ""; break;
		case 95:
			n = ""; break;
		case 96:
			n = ""; break;
		case 97:
			n = ""; break;
		case 98:
			n = ""; break;
		case 99:
			n = ""; break;
		case 100:
			n = ""; break;
		case 101:
			n = "行星纹章"; break;
		case 102:
			n = "星陨石纹章"; break;
		case 103:
			n = "星空岩纹章"; break;
		case 104:
			n = "和风纹章"; break;
		case 105:
			n = "火焰纹章"; break;
		case 106:
			n = "存在纹章"; break;
		case 111:
			n = "草药纹章"; break;
		case 112:
			n = "蘑菇纹章"; break;
		case 113:
			n = "种子纹章"; break;
		case 114:
			n = "星星纹章"; break;
		case 115:
			n = "以太纹章"; break;
		case 116:
			n = "混沌纹章"; break;
		case 121:
			n = "眼球纹章"; break;
		case 122:
			n = "爪之纹章"; break;
		case 123:
			n = "碎片纹章"; break;
		case 124:
			n = "野兽纹章"; break;
		case 125:
			n = "闪亮纹章"; break;
		case 126:
			n = "外质纹章"; break;
		case 131:
			n = "颤动飞虫纹章"; break;
		case 132:
			n = "甲虫纹章"; break;
		case 133:
			n = "恶虫纹章"; break;
		case 134:
			n = "雷霆虫纹章"; break;
		case 135:
			n = "光辉飞虫纹章"; break;
		case 136:
			n = "等离子纹章"; break;
		case 201:
			n = "BonusVIT+"; break;
		case 202:
			n = "BonusSTR+"; break;
		case 203:
			n = "BonusDEX+"; break;
		case 204:
			n = "BonusTEC+"; break;
		case 205:
			n = "BonusMAG+"; break;
		case 206:
			n = "BonusFTH+"; break;
		case 207:
			n = "ResistHeat+"; break;
		case 208:
			n = "ResistFrost+"; break;
		case 209:
			n = "ResistPoison+"; break;
		case 210:
			n = "ProjectileRange+"; break;
		case 211:
			n = "CritRate+"; break;
		case 212:
			n = "CritDmg+"; break;
		case 213:
			n = "HealthRegen+"; break;
		case 214:
			n = "ManaRegen+"; break;
		case 215:
			n = "StaminaRegen+"; break;
		case 216:
			n = "MoveSpeed+"; break;
		case 217:
			n = "DashSpeed+"; break;
		case 218:
			n = "JumpHeight+"; break;
		case 219:
			n = "OreHarvest+"; break;
		case 220:
			n = "PlantHarvest+"; break;
		case 221:
			n = "MonsterDrops+"; break;
		case 222:
			n = "BugHarvest+"; break;
		case 223:
			n = "ExpBoost+"; break;
		case 224:
			n = "CreditBoost+"; break;
		case 300:
			n = "以太之刃"; break;
		case 301:
			n = "闪电刃"; break;
		case 302:
			n = "巨像"; break;
		case 303:
			n = "末日守卫"; break;
		case 304:
			n = "小剑士"; break;
		case 305:
			n = "诸神黄昏"; break;
		case 306:
			n = ""; break;
		case 307:
			n = ""; break;
		case 308:
			n = ""; break;
		case 309:
			n = ""; break;
		case 310:
			n = ""; break;
		case 311:
			n = ""; break;
		case 312:
			n = "法师杀手"; break;
		case 313:
			n = "破碎之魂"; break;
		case 314:
			n = "弧风"; break;
		case 315:
			n = "三女神"; break;
		case 316:
			n = "焰形剑"; break;
		case 317:
			n = "心之钥"; break;
		case 318:
			n = "石中剑"; break;
		case 319:
			n = "双手剑"; break;
		case 320:
			n = "天之丛云"; break;
		case 321:
			n = "崇高死亡"; break;
		case 322:
			n = "黑暗使者"; break;
		case 323:
			n = "废墟"; break;
		case 324:
			n = "双刃宽剑"; break;
		case 325:
			n = "锻熔剑"; break;
		case 326:
			n = "失落之声"; break;
		case 327:
			n = "瓦尔之火"; break;
		case 328:
			n = "赫尔镰刀"; break;
		case 329:
			n = "觉醒之力"; break;
		case 346:
			n = "林戈伯特的斧子"; break;
		case 347:
			n = "凯厄斯的恶魔之刃"; break;
		case 348:
			n = "闪光虫之刃"; break;
		case 349:
			n = "第四纪元之剑"; break;
		case 350:
			n = "以太长矛"; break;
		case 351:
			n = "符文长矛"; break;
		case 352:
			n = "疾风"; break;
		case 353:
			n = "加拉特里亚的螺旋桨"; break;
		case 354:
			n = "阿布拉克萨斯"; break;
		case 355:
			n = "该隐长矛"; break;
		case 356:
			n = ""; break;
		case 357:
			n = ""; break;
		case 358:
			n = ""; break;
		case 359:
			n = ""; break;
		case 360:
			n = ""; break;
		case 361:
			n = ""; break;
		case 362:
			n = "银河长矛"; break;
		case 363:
			n = "世界尽头"; break;
		case 364:
			n = "纹章命运"; break;
		case 365:
			n = "末日双手剑"; break;
		case 366:
			n = "黑暗力量"; break;
		case 367:
			n = "世界重生"; break;
		case 368:
			n = "国王长矛"; break;
		case 369:
			n = "永恒之枪"; break;
		case 370:
			n = "灵魂长矛"; break;
		case 371:
			n = "烈焰风暴"; break;
		case 372:
			n = "穿心剑"; break;
		case 373:
			n = "朗吉纳斯圣矛"; break;
		case 374:
			n = "风暴使者"; break;
		case 375:
			n = "魔鬼灾厄"; break;
		case 376:
			n = "堡垒魔像"; break;
		case 377:
			n = "龙须"; break;
		case 378:
			n = "复仇之魂"; break;
		case 379:
			n = "龙骑兵长矛"; break;
		case 397:
			n = "华莱士的长矛"; break;
		case 398:
			n = "乌拉格拉克的牙齿"; break;
		case 399:
			n = "第四纪元长矛"; break;
		case 400:
			n = "第四代以太枪"; break;
		case 401:
			n = "弧焰"; break;
		case 402:
			n = "霜冻"; break;
		case 403:
			n = "复仇"; break;
		case 404:
			n = "审判"; break;
		case 405:
			n = "黄金眼"; break;
		case 406:
			n = "瑟拉什"; break;
		case 407:
			n = "雅典娜XVI"; break;
		case 408:
			n = ""; break;
		case 409:
			n = ""; break;
		case 410:
			n = ""; break;
		case 411:
			n = ""; break;
		case 412:
			n = "星球毁灭者"; break;
		case 413:
			n = "快银"; break;
		case 414:
			n = "转轮枪"; break;
		case 415:
			n = "熔岩"; break;
		case 416:
			n = "小型机枪"; break;
		case 417:
			n = "湮灭"; break;
		case 418:
			n = "崩落"; break;
		case 419:
			n = "亚特玛武器"; break;
		case 420:
			n = "骤霜"; break;
		case 421:
			n = "天狼星"; break;
		case 422:
			n = "音速"; break;
		case 423:
			n = "死刑"; break;
		case 424:
			n = "北落师门"; break;
		case 425:
			n = "天灾"; break;
		case 426:
			n = "背叛者"; break;
		case 427:
			n = "金太阳"; break;
		case 428:
			n = "地狱犬"; break;
		case 429:
			n = "和平使者"; break;
		case 448:
			n = "瘟疫之源"; break;
		case 449:
			n = "第四纪元枪"; break;
		case 450:
			n = "以太加农炮"; break;
		case 451:
			n = "台风IX"; break;
		case 452:
			n = "自动步枪"; break;
		case 453:
			n = "维京XXVII"; break;
		case 454:
			n = "巴祖卡"; break;
		case 455:
			n = "双足飞龙"; break;
		case 456:
			n = "水肺"; break;
		case 457:
			n = "灼热加农炮"; break;
		case 462:
			n = "突击手"; break;
		case 463:
			n = "兴奋加农炮"; break;
		case 464:
			n = "火箭筒"; break;
		case 465:
			n = "利刃火箭筒"; break;
		case 466:
			n = "统治者"; break;
		case 467:
			n = "灭杀器"; break;
		case 468:
			n = "风暴加农炮"; break;
		case 469:
			n = "毁灭机器"; break;
		case 470:
			n = "伏特狙击枪"; break;
		case 471:
			n = "战枪"; break;
		case 472:
			n = "卡宾枪"; break;
		case 473:
			n = "小型RPG"; break;
		case 474:
			n = "热带雷霆"; break;
		case 475:
			n = "手上加农炮"; break;
		case 476:
			n = "防空加农炮"; break;
		case 477:
			n = "飞龙加农炮"; break;
		case 478:
			n = "覆火"; break;
		case 479:
			n = "双足飞龙骨"; break;
		case 497:
			n = "银河火焰爆破装置"; break;
		case 498:
			n = "海盗毛瑟枪"; break;
		case 499:
			n = "第四纪元加农炮"; break;
		case 500:
			n = "法师臂铠"; break;
		case 501:
			n = "灵魂掠夺者"; break;
		case 502:
			n = "火焰之鞭"; break;
		case 503:
			n = "沃尔特之雷"; break;
		case 504:
			n = "吉莉亚的飓风"; break;
		case 505:
			n = "十步一杀"; break;
		case 506:
			n = "龙偶"; break;
		case 507:
			n = "红色闪电"; break;
		case 512:
			n = "神秘箭"; break;
		case 513:
			n = "元素结晶"; break;
		case 514:
			n = "闪耀之刃"; break;
		case 515:
			n = "Ice Whip"; break;
		case 516:
			n = "愤怒光环"; break;
		case 517:
			n = "地狱洪流"; break;
		case 518:
			n = "波拉贡"; break;
		case 519:
			n = "凯厄斯的火堆"; break;
		case 520:
			n = "精灵之火"; break;
		case 521:
			n = "加夫嘉德的漩涡"; break;
		case 522:
			n = "马路可的图腾"; break;
		case 523:
			n = "僧侣臂铠"; break;
		case 524:
			n = "龙卷风"; break;
		case 525:
			n = "空气分离器"; break;
		case 526:
			n = "格鲁的法宝"; break;
		case 527:
			n = "毁灭波动"; break;
		case 528:
			n = "湮灭"; break;
		case 529:
			n = "香蕉"; break;
		case 548:
			n = "蘑菇赫萨特"; break;
		case 547:
			n = "莫洛克的愤怒"; break;
		case 549:
			n = "第四纪元臂铠"; break;
		case 550:
			n = "以太杖"; break;
		case 551:
			n = "烈火"; break;
		case 552:
			n = "阿斯特拉"; break;
		case 553:
			n = "荆棘之墙"; break;
		case 554:
			n = "炽天使"; break;
		case 555:
			n = "涅槃"; break;
		case 556:
			n = ""; break;
		case 557:
			n = ""; break;
		case 558:
			n = ""; break;
		case 559:
			n = ""; break;
		case 560:
			n = ""; break;
		case 561:
			n = ""; break;
		case 562:
			n = "暮光之杖"; break;
		case 563:
			n = "谜团"; break;
		case 564:
			n = "召唤师之杖"; break;
		case 565:
			n = "绝世天劫"; break;
		case 566:
			n = "灾难预言者"; break;
		case 567:
			n = "无情角斗士"; break;
		case 568:
			n = "泡泡糖法杖"; break;
		case 569:
			n = "樱花盛开"; break;
		case 570:
			n = "白魔法师"; break;
		case 571:
			n = "蔓藤鞭"; break;
		case 572:
			n = "丛林之王"; break;
		case 573:
			n = "贤者之杖"; break;
		case 574:
			n = "闪电杖"; break;
		case 575:
			n = "法师长剑"; break;
		case 576:
			n = "寻星者"; break;
		case 577:
			n = "漩涡风暴"; break;
		case 578:
			n = "黑暗"; break;
		case 579:
			n = "黑魔法师"; break;
		case 597:
			n = "珀西瓦尔的魔杖"; break;
		case 598:
			n = "巢灵法杖"; break;
		case 599:
			n = "第四纪元法杖"; break;
		case 600:
			n = "以太盾"; break;
		case 601:
			n = "学员圆盾"; break;
		case 602:
			n = "庇护"; break;
		case 603:
			n = "闪电盾"; break;
		case 604:
			n = "加拉特里亚魔符"; break;
		case 605:
			n = "力量守卫"; break;
		case 612:
			n = "鹰盾"; break;
		case 613:
			n = "领导者之印"; break;
		case 614:
			n = "暮光之盾"; break;
		case 615:
			n = "弧形圆盾"; break;
		case 616:
			n = "灵魂灌注"; break;
		case 617:
			n = "超级新星"; break;
		case 618:
			n = "净化者"; break;
		case 619:
			n = "誓言守卫者"; break;
		case 620:
			n = "高塔庇护者"; break;
		case 621:
			n = "国王之印"; break;
		case 622:
			n = "勇士盾"; break;
		case 623:
			n = "尖刺闪电"; break;
		case 624:
			n = "血盾"; break;
		case 625:
			n = "灼热之盾"; break;
		case 626:
			n = "真菌之盾"; break;
		case 627:
			n = "日光"; break;
		case 628:
			n = "血盾"; break;
		case 629:
			n = "和平保卫者"; break;
		case 648:
			n = "甲虫盾"; break;
		case 700:
			n = "新兵头盔"; break;
		case 701:
			n = "沙丘风帽"; break;
		case 702:
			n = "鹦鹉头盔"; break;
		case 703:
			n = "利刃兜帽"; break;
		case 704:
			n = "泰坦头盔"; break;
		case 705:
			n = "以撒头盔"; break;
		case 706:
			n = "风暴头盔"; break;
		case 707:
			n = "暴君头盔"; break;
		case 708:
			n = "吉光头盔"; break;
		case 709:
			n = "幽灵头盔"; break;
		case 710:
			n = "警戒头盔"; break;
		case 711:
			n = "灵魂头盔"; break;
		case 712:
			n = "第四纪元头盔[力量]"; break;
		case 713:
			n = "第四纪元头盔[敏捷]"; break;
		case 714:
			n = "第四纪元头盔[魔法]"; break;
		case 725:
			n = "船长帽"; break;
		case 726:
			n = "乌拉格拉克帽"; break;
		case 730:
			n = "伯尔根头盔"; break;
		case 731:
			n = "布洛克留斯头盔"; break;
		case 732:
			n = "挖掘头盔"; break;
		case 733:
			n = "天国头盔"; break;
		case 734:
			n = "灾祸头盔"; break;
		case 735:
			n = "华莱士头盔"; break;
		case 736:
			n = "紫草头盔"; break;
		case 737:
			n = "林戈伯特的头盔"; break;
		case 738:
			n = "珀西瓦尔的头盔"; break;
		case 750:
			n = "精英头盔"; break;
		case 751:
			n = "远行者头盔"; break;
		case 752:
			n = "贤者头盔"; break;
		case 753:
			n = "蟹壳头盔"; break;
		case 754:
			n = "沙布头盔"; break;
		case 755:
			n = "漂泊者头盔"; break;
		case 756:
			n = "利维坦头盔"; break;
		case 757:
			n = "海怪头盔"; break;
		case 758:
			n = "混沌头盔"; break;
		case 759:
			n = "终极头盔"; break;
		case 760:
			n = "毁灭头盔"; break;
		case 761:
			n = "伊萨卡的头盔"; break;
		case 762:
			n = "勇士头盔"; break;
		case 763:
			n = "史诗头盔"; break;
		case 764:
			n = "死神头盔"; break;
		case 765:
			n = "粉碎法术头盔"; break;
		case 766:
			n = "高塔法师头盔"; break;
		case 767:
			n = "上帝头盔"; break;
		case 768:
			n = "等离子头盔"; break;
		case 769:
			n = "欣喜头盔"; break;
		case 770:
			n = "火焰神头盔"; break;
		case 771:
			n = "强者头盔"; break;
		case 772:
			n = "炼狱头盔"; break;
		case 773:
			n = "熔铁头盔"; break;
		case 774:
			n = "镖客头盔"; break;
		case 775:
			n = "恶鬼头盔"; break;
		case 776:
			n = "阿克苏头盔"; break;
		case 777:
			n = "侦察兵头盔"; break;
		case 778:
			n = "力量头盔"; break;
		case 779:
			n = "迎世头盔"; break;
		case 780:
			n = "暗夜头盔"; break;
		case 781:
			n = "突击头盔"; break;
		case 782:
			n = "深渊头盔"; break;
		case 783:
			n = "漩涡头盔"; break;
		case 784:
			n = "废墟头盔"; break;
		case 785:
			n = "烈火头盔"; break;
		case 800:
			n = "新兵盔甲"; break;
		case 801:
			n = "沙丘盔甲"; break;
		case 802:
			n = "鹦鹉盔甲"; break;
		case 803:
			n = "利刃盔甲"; break;
		case 804:
			n = "泰坦盔甲"; break;
		case 805:
			n = "以撒盔甲"; break;
		case 806:
			n = "风暴盔甲"; break;
		case 807:
			n = "暴君盔甲"; break;
		case 808:
			n = "吉光盔甲"; break;
		case 809:
			n = "幽灵盔甲"; break;
		case 810:
			n = "警戒盔甲"; break;
		case 811:
			n = "灵魂盔甲"; break;
		case 812:
			n = "第四纪元盔甲"; break;
		case 830:
			n = "伯尔根的盔甲"; break;
		case 831:
			n = "布洛克留斯的盔甲"; break;
		case 832:
			n = "挖掘盔甲"; break;
		case 850:
			n = "精英盔甲"; break;
		case 851:
			n = "远行者盔甲"; break;
		case 852:
			n = "贤者盔甲"; break;
		case 853:
			n = "蟹壳盔甲"; break;
		case 854:
			n = "沙布盔甲"; break;
		case 855:
			n = "漂泊者盔甲"; break;
		case 856:
			n = "利维坦盔甲"; break;
		case 857:
			n = "海怪盔甲"; break;
		case 858:
			n = "混沌盔甲"; break;
		case 859:
			n = "终极盔甲"; break;
		case 860:
			n = "毁灭盔甲"; break;
		case 861:
			n = "伊萨卡的盔甲"; break;
		case 862:
			n = "勇士盔甲"; break;
		case 863:
			n = "史诗盔甲"; break;
		case 864:
			n = "死神盔甲"; break;
		case 865:
			n = "法术碎片盔甲"; break;
		case 866:
			n = "高塔法师盔甲"; break;
		case 867:
			n = "上帝盔甲"; break;
		case 868:
			n = "等离子盔甲"; break;
		case 869:
			n = "欣喜盔甲"; break;
		case 870:
			n = "火焰神盔甲"; break;
		case 871:
			n = "强者盔甲"; break;
		case 872:
			n = "炼狱盔甲"; break;
		case 873:
			n = "熔铁盔甲"; break;
		case 874:
			n = "镖客盔甲"; break;
		case 875:
			n = "恶鬼盔甲"; break;
		case 876:
			n = "阿克苏盔甲"; break;
		case 877:
			n = "侦察兵盔甲"; break;
		case 878:
			n = "力量盔甲"; break;
		case 879:
			n = "迎世盔甲"; break;
		case 880:
			n = "暗夜盔甲"; break;
		case 881:
			n = "突袭盔甲"; break;
		case 882:
			n = "深渊盔甲"; break;
		case 883:
			n = "漩涡盔甲"; break;
		case 884:
			n = "废墟盔甲"; break;
		case 885:
			n = "烈火盔甲"; break;
		case 900:
			n = "盖拉汉德戒指"; break;
		case 901:
			n = "伊泽瑞斯戒指"; break;
		case 902:
			n = "安里克戒指"; break;
		case 903:
			n = "紫草戒指"; break;
		case 904:
			n = "布瑞姆戒指"; break;
		case 905:
			n = "法斯塔德戒指"; break;
		case 906:
			n = "荣恩戒指"; break;
		case 907:
			n = "珀西瓦尔戒指"; break;
		case 908:
			n = "欧文戒指"; break;
		case 909:
			n = "泰多斯戒指"; break;
		case 910:
			n = "瓦提戒指"; break;
		case 1000:
			n = "RCK 22"; break;
		case 1001:
			n = "FLWR 08"; break;
		case 1002:
			n = "BAT 17"; break;
		case 1003:
			n = "OBSIDIAN 64"; break;
		case 1004:
			n = "HELPR 55"; break;
		case 1005:
			n = "GUARDIAN 07"; break;
		case 1012:
			n = "SOLAR 05"; break;
		case 1013:
			n = "PRISM 88"; break;
		case 1014:
			n = "MONOLTH 25"; break;
		case 1015:
			n = "FARMHAND 78"; break;
		case 1016:
			n = "BULB 88"; break;
		case 1017:
			n = "BTTRFLY 8"; break;
		case 1018:
			n = "DRAGON 67"; break;
		case 1019:
			n = "WYVRN 77"; break;
		case 1020:
			n = "MEGAZORD 36"; break;
		case 1021:
			n = "STEEL 65"; break;
		case 1022:
			n = "DIAMND 66"; break;
		case 1023:
			n = "BOGBOT 67"; break;
		case 1024:
			n = "AIDBOT 56"; break;
		case 1025:
			n = "HELLBOT 57"; break;
		case 1026:
			n = "iBOT 58"; break;
		case 1027:
			n = "WHITEMAG 09"; break;
		case 1028:
			n = "OVERSEER 06"; break;
		case 1029:
			n = "MRGRGRR 05"; break;
		case 2000:
			n = "金属废料块"; break;
		case 2001:
			n = "玻璃块"; break;
		case 2002:
			n = "火钢块"; break;
		case 2100:
			n = "储藏块"; break;
		case 2101:
			n = "锻造块"; break;
		case 2102:
			n = "纹章块"; break;
		case 2103:
			n = "战斗块"; break;
		case 2104:
			n = "炼金块"; break;
		case 2105:
			n = "计算机块"; break;
		case 2106:
			n = "传送门块"; break;
		case 2107:
			n = "船只机器人块"; break;
		case 2108:
			n = "门块"; break;
		case 2200:
			n = "金属废料墙"; break;
		case 2300:
			n = "金属废料平台"; break;
		case 2400:
			n = "引擎块"; break;
		case 2401:
			n = "蓝光"; break;
		case 2402:
			n = "红光"; break;
		case 2403:
			n = "产生地点"; break;
		case 2501:
			n = "什穆卡牌"; break;
		case 2502:
			n = "眼荚卡牌"; break;
		case 2503:
			n = "沙丘虫卡牌"; break;
		case 2504:
			n = "蠕虫卡牌"; break;
		case 2505:
			n = "黄蜂卡牌"; break;
		case 2506:
			n = "乌拉格拉克卡牌"; break;
		case 2507:
			n = "蛞蝓领主卡牌"; break;
		case 2508:
			n = "蛞蝓之母卡牌"; break;
		case 2509:
			n = "查姆查姆卡牌"; break;
		case 2510:
			n = "犀牛虫卡牌"; break;
		case 2511:
			n = "巢灵卡牌"; break;
		case 2512:
			n = "油团卡牌"; break;
		case 2513:
			n = "史莱姆卡牌"; break;
		case 2514:
			n = "岩石蜘蛛卡牌"; break;
		case 2515:
			n = "斯洛皮卡牌"; break;
		case 2516:
			n = "岩石甲虫卡牌"; break;
		case 2517:
			n = "菇类卡牌"; break;
		case 2518:
			n = "蓝菇类卡牌"; break;
		case 2519:
			n = "菇类恶霸卡牌"; break;
		case 2520:
			n = "古鱼卡牌"; break;
		case 2521:
			n = "远古守卫卡牌"; break;
		case 2522:
			n = "远古野兽卡牌"; break;
		case 2523:
			n = "石斑鱼卡牌"; break;
		case 2524:
			n = "卡牌"; break;
		case 2525:
			n = "食肉虫卡牌"; break;
		case 2526:
			n = "疫病释放者卡牌"; break;
		case 2527:
			n = "萤火虫卡牌"; break;
		case 2528:
			n = "疫病兽卡牌"; break;
		case 2529:
			n = "太空海盗卡牌"; break;
		case 2530:
			n = "邪恶卡牌"; break;
		case 2531:
			n = "小精灵卡牌"; break;
		case 2532:
			n = "雪猿卡牌"; break;
		case 2533:
			n = "猛犸卡牌"; break;
		case 2534:
			n = "翼龙卡牌"; break;
		case 2535:
			n = "熔岩粘液卡牌"; break;
		case 2536:
			n = "火焰史莱姆卡牌"; break;
		case 2537:
			n = "熔岩飞龙卡牌"; break;
		case 2538:
			n = ""; break;
		// Any id not listed, including 0, falls through to an empty name.
		default:
			n = "";
			break;
		}
		return n;
	}
	/// <summary>
	/// Maps a chip id to its label text. Some names repeat: ids 28 to 37 reuse the names of 8 to
	/// 17, and 101 reuses 51, so a name alone does not identify the id. Unlisted ids keep the empty
	/// default.
	/// </summary>
	string GetChipName(int id){
		string n = "";
		switch(id){
		case 1:
			n = "Swiftness";
			break;
		case 2:
			n = "Vitality I";
			break;
		case 3:
			n = "Strength I";
			break;
		case 4:
			n = "Dexterity I";
			break;
		case 5:
			n = "Tech I";
			break;
		case 6:
			n = "Intelligence I";
			break;
		case 7:
			n = "Faith I";
			break;
		case 8:
			n = "Photon Blade";
			break;
		case 9:
			n = "Dancing Slash";
			break;
		case 10:
			n = "Triple Shot";
			break;
		case 11:
			n = "Atalanta's Eye";
			break;
		case 12:
			n = "Plasma Grenade";
			break;
		case 13:
			n = "Gadget Turret";
			break;
		case 14:
			n = "Blaze";
			break;
		case 15:
			n = "Shock";
			break;
		case 16:
			n = "Healing Ward";
			break;
		case 17:
			n = "Bubble";
			break;
		case 18:
			n = "Berserk";
			break;
		case 19:
			n = "Megaslash";
			break;
		case 20:
			n = "Hyperbeam";
			break;
		case 21:
			n = "Trickster";
			break;
		case 22:
			n = "Quadracopter";
			break;
		case 23:
			n = "Cluster Bomber";
			break;
		case 24:
			n = "Inferno";
			break;
		case 25:
			n = "Enhanced Mind";
			break;
		case 26:
			n = "Angelic Augur";
			break;
		case 27:
			n = "Prism";
			break;
		case 28:
			n = "Photon Blade";
			break;
		case 29:
			n = "Dancing Slash";
			break;
		case 30:
			n = "Triple Shot";
			break;
		case 31:
			n = "Atalanta's Eye";
			break;
		case 32:
			n = "Plasma Grenade";
			break;
		case 33:
			n = "Gadget Turret";
			break;
		case 34:
			n = "Blaze";
			break;
		case 35:
			n = "Shock";
			break;
		case 36:
			n = "Healing Ward";
			break;
		case 37:
			n = "Bubble";
			break;
		case 51:
			n = "Alacrity";
			break;
		case 52:
			n = "Vitality II";
			break;
		case 53:
			n = "Strength II";
			break;
		case 54:
			n = "Dexterity II";
			break;
		case 55:
			n = "Tech II";
			break;
		case 56:
			n = "Intelligence II";
			break;
		case 57:
			n = "Faith II";
			break;
		case 101:
			n = "Alacrity";
			break;
		case 102:
			n = "Vitality X";
			break;
		case 103:
			n = "Strength X";
			break;
		case 104:
			n = "Dexterity X";
			break;
		case 105:
			n = "Tech X";
			break;
		case 106:
			n = "Intelligence X";
			break;
		case 107:
			n = "Faith X";
			break;
		}
		return n;
	}
	
	/// <summary>
	/// Returns a new six-entry stat array for the gear ids 730 to 738, in the order given by the
	/// comment on the first case. Any other id gets all zeros.
	/// </summary>
	int[] GetGearBaseStats(int id){
		int[] s = new int[6];
		switch(id){
		case 730:
			s = new int[]{0,5,0,0,0,0}; //vit str dex tech int faith
			break;
		case 731:
			s = new int[]{0,0,0,4,4,0};
			break;
		case 732:
			s = new int[]{0,0,0,4,0,4};
			break;
		case 733:
			s = new int[]{3,3,3,3,3,3};
			break;
		case 734:
			s = new int[]{0,0,0,4,0,4};
			break;
		case 735:
			s = new int[]{7,2,0,2,0,0};
			break;
		case 736:
			s = new int[]{0,0,5,0,0,0};
			break;
		case 737:
			s = new int[]{0,5,0,0,0,0};
			break;
		case 738:
			s = new int[]{0,0,0,0,4,4};
			break;
		// A new array is returned each time, so changing the result never alters the values stored
		// for another call.
		default:
			s = new int[6];
			break;
		}
		return s;
	}
}
