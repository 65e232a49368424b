/*
 * Carries a panel's character and whether the panel was selected or deselected.
 */
using System;
using UnityEngine;

public class PanelSelectedEventArgs : EventArgs
{
	public bool selected;
	public CalvaLio.CharacterEntity character;

	public PanelSelectedEventArgs(CalvaLio.CharacterEntity character, bool selected)
	{
		this.character = character;
		this.selected = selected;
	}
}
