/*
 * Checks localised text: a label whose text is chosen by a string id draws that id's text after
 * one frame, an Ordinals component set up while inactive yields English place suffixes, and the
 * loaded data has non-blank text for every StringConsts value. It also checks that the
 * unlock-route and colour ids line up with the track and board names.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 17: localised text.
public class TextTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so every test starts from a freshly reset host.
	/// </summary>
	public TextTests() { Host.Reset(); }

	[Fact]
	public void LabelShowsTheTextOfItsIdAndOrdinalsGivePlaceSuffixes()
	{
		GameObject root = new GameObject("GuiRoot");
		root.AddComponent<GuiRoot>().visible = true;
		root.AddComponent<GuiParameters>();
		GameObject labelObject = new GameObject("TrackLabel");
		labelObject.transform.parent = root.transform;
		GuiLabel label = labelObject.AddComponent<GuiLabel>();
		label.visible = true;
		label.width = 200;
		label.height = 30;
		labelObject.AddComponent<StringSetOnTalrovikGUI>().StringToUse = StringConsts.TRACK1_NAME;

		// Ordinals' fields come from the scene before it wakes.
		GameObject ordinalsObject = new GameObject("Ordinals");
		ordinalsObject.active = false;
		Ordinals ordinals = ordinalsObject.AddComponent<Ordinals>();
		ordinals.ordinals = new StringConsts[] { StringConsts.ORDINAL_1, StringConsts.ORDINAL_2, StringConsts.ORDINAL_3, StringConsts.ORDINAL_4 };
		// Reactivating is what wakes the component; the assertions expect its strings array to
		// hold one suffix per id by then.
		ordinalsObject.active = true;

		Host.Frame();

		Assert.Contains(Host.Drawn, d => d.kind == "Label" && d.text == Strings.Get(StringConsts.TRACK1_NAME));
		Assert.Equal("Rail Yard", Strings.Get(StringConsts.TRACK1_NAME));
		// Each place is its 1-based number followed by the suffix at the same index; index 1 gives
		// 2 + "nd", which is "2nd".
		string[] places = Enumerable.Range(0, 4).Select(i => (i + 1) + ordinals.strings[i]).ToArray();
		Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, places);
	}

	[Fact]
	public void EveryIdHasTextInTheShippedData()
	{
		// Texts must be loaded before any lookup, and the loop then covers every enum value, so an
		// id with no data fails with its own name.
		Assert.True(LocalizationLoader.AreStringsLoaded());
		foreach (StringConsts id in Enum.GetValues(typeof(StringConsts)))
			Assert.False(string.IsNullOrWhiteSpace(Strings.Get(id)), id + " has no text");
		// ShowUnlock names an unlock by its offset from UNLOCK_ROUTE or COLOR_RED: the runs follow the tracks and boards.
		for (int i = 0; i < 3; i++)
			Assert.Equal(Strings.Get(StringConsts.TRACK1_NAME + i).ToUpper(), Strings.Get(StringConsts.UNLOCK_ROUTE + i));
		// Board i's name must equal colour i's text, a space, and the unlock-board word, across
		// six consecutive ids.
		for (int i = 0; i < 6; i++)
			Assert.Equal(Strings.Get(StringConsts.BOARD1_NAME + i), Strings.Get(StringConsts.COLOR_RED + i) + " " + Strings.Get(StringConsts.UNLOCK_BOARD));
	}
}
