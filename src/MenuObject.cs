/*
 * Serializable data holder, so Unity can store these menu fields.
 */
using UnityEngine;

[System.Serializable]
public class MenuObject
{
	public string name;
	public string iconSpriteName;
	public MenuObjectType type;
	public int amount;
	public int id;
}
