/*
 * A component with no behaviour, holding only the public integer mode.
 */
using UnityEngine;
using System.Collections;

public class NetworkR2 : MonoBehaviour {

	public int mode;
}
