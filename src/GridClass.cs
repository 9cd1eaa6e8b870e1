/*
 * This holds two 64 by 64 integer grids, and each constructor replaces them with the arrays it is
 * given.
 */
using UnityEngine;
public class GridClass : MonoBehaviour
{
	public GridClass(int[,] g)
	{
		this.grid = g;
	}

	public GridClass(int[,] g, int[,] gs)
	{
		this.grid = g;
		this.gridS = gs;
	}

	public int[,] grid = new int[64, 64];

	public int[,] gridS = new int[64, 64];
}
