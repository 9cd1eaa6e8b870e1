/*
 * A component whose only state is one public integer field, mode.
 */
using UnityEngine;
using System.Collections;

public class NetworkPlayerN : MonoBehaviour {

	public int mode;
}
