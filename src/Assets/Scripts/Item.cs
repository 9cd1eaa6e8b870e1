/// <summary>
/// Data record for an item; the constructor stores each argument unchanged, keeping references to
/// the given aspect arrays rather than copies.
/// </summary>
public class Item {

	public int id;
	public int q;
	public int exp;
	public int[] aspect;
	public int corrupted;
	public int tier;
	public int[] aspectLvl;

	public Item (int id, int q, int exp, int tier, int corrupted, int[] aspect, int[] aspectLvl) {
		this.id = id;
		this.q = q;
		this.exp = exp;
		this.tier = tier;
		this.aspect = aspect;
		this.corrupted = corrupted;
		this.aspectLvl = aspectLvl;
	}

}
