/*
 * A plain holder pairing an index with a destination point and a distance.
 */
using UnityEngine;

public class C_Max {

	public C_Max()
	{
		
	}
	public int s_ind
	{
		set;get;
	}
	public Vector3 	s_dest
	{
		set;get;
	}
	public float s_distance
	{
		set;get;
	}
}
