/*
 * Plain data carriers whose constructors copy each argument into the matching public field.
 */
using UnityEngine;

public class PackageChip {
	public int id;
	public GameObject obj;
	
	public PackageChip (int id, GameObject obj) {
		this.id = id;
		this.obj = obj;
	}
}

public class Package {
	public Item item;
	public GameObject obj;
	public bool localItem;
	public Package (Item item, GameObject obj, bool localItem) {
		this.item = item;
		this.obj = obj;
		this.localItem = localItem;
	}
}
public class Package1 {
	public string name;
	public int q;
	
	public Package1 (string name, int q) {
		this.name = name;
		this.q = q;
	}
}
