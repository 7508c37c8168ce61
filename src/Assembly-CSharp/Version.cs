/*
 * Holds one integer constant exposed as Version.ENGINE_VERSION.
 */
using UnityEngine;

public class Version 
{
	public const int ENGINE_VERSION = 54097;
}
