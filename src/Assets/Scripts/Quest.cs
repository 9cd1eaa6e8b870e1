/*
 * A plain data record of eight integers, each set from the constructor argument of the same name.
 */
using UnityEngine;

public class Quest {
	public int type;
	public int numberOf;
	public int thingID;
	public int challengeLevel;
	public int tier;
	public int numberOf2;
	public int rewardID;
	public int rewardQ;
	
	public Quest (int type, int numberOf, int thingID, int challengeLevel, int tier, int numberOf2, int rewardID, int rewardQ) {
		this.type = type;
		this.numberOf = numberOf;
		this.thingID = thingID;
		this.challengeLevel = challengeLevel;
		this.tier = tier;
		
		this.numberOf2 = numberOf2;
		this.rewardID = rewardID;
		this.rewardQ = rewardQ;
	}
}
