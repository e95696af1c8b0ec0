/*
 * Declares two enums: ways to time ad display intervals, and platform types.
 */
using UnityEngine;

public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay,
	Counter
}

enum ePLATFORM_TYPE
{
	LeftPlane,
	RightPlane,
	Square
}
