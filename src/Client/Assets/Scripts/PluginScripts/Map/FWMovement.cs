/*
 * One route step: segment start and end points, move type and config number, printable for logs.
 */
using UnityEngine;

public class FWMovement
{
	public Vector2 start_point;
	public Vector2 end_point;
	public FWMoveType type;
	public int way_config;

	public override string ToString()
	{
		return string.Format("[{0},{1} ... {2},{3} ... {4}]", start_point.x, start_point.y, end_point.x, end_point.y, type);
	}
}
