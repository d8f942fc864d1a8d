/*
 * Keeps the loaded mod entries and answers questions about the ones whose Selected flag is set.
 * Every selection query rescans the list through SelectedModInfos, so it reflects the flags as
 * they are at that moment. The flags are set by SelectAll, UnselectAll and Select, or directly on
 * each entry. The SelectedNeeds properties go from those entries to their mods to decide which
 * resource types the selection needs.
 */
using System.Collections.Generic;
using Gnerx.Tools.Collection;
using PELSAVIA.Editor.Pluggin.Interface.Generation;

namespace PELSAVIA.Editor
{
	namespace Generation
	{
        /// <summary>
        /// Contains the loaded mod information and queries on the selection
        /// like if any of the selected mods require certain resource types.
        /// </summary>
		public class GeneratorModInfos : GList<GeneratorModInfo>
		{
			public bool HasSelected { get { return SelectedModInfos.Length != 0; } }

			/// <summary>
			/// An empty list counts as all selected, since 0 equals Count.
			/// </summary>
			public bool AreAllSelected { get { return SelectedModInfos.Length == Count; } }

			public string DisplaySelected
			{
                get
                {
                    string ret = string.Empty;
                    foreach (var mod in SelectedModInfos)
                    {
                        ret += mod.Name + ", ";
                    }
                    // Removes the final ", ", so "A, B, " becomes "A, B". TrimEnd also strips any
                    // commas or spaces that end the last name, and an empty selection gives an
                    // empty string.
                    return ret.TrimEnd(new char[] { ',',' ' });
                }
			}
			public GeneratorModInfos()
			{
			}

			/// <summary>
			/// Each read builds a new array in list order, so callers get a snapshot of the
			/// selection at that moment.
			/// </summary>
			public GeneratorModInfo[] SelectedModInfos
			{
                get
                {
                    List<GeneratorModInfo> selected = new List<GeneratorModInfo>();
                    foreach (var modInfo in this)
                    {
                        if (modInfo.Selected)
                            selected.Add(modInfo);
                    }
                    return selected.ToArray();
                }
			}

			public IGeneratorMod[] SelectedMods
			{
                get
                {
                    List<IGeneratorMod> selected = new List<IGeneratorMod>();
                    foreach (var modInfo in SelectedModInfos)
                    {
                        selected.Add(modInfo.GeneratorMod);
                    }
                    return selected.ToArray();
                }
			}

			/// <summary>
			/// Stops at the first selected mod that needs sounds. With nothing selected the result
			/// is false, and the same holds for the three properties below.
			/// </summary>
			public bool SelectedNeedsSounds
			{
                get
                {
                    foreach (IGeneratorMod mod in SelectedMods)
                    {
                        if (mod.NeedsSounds)
                            return true;
                    }
                    return false;
                }
			}

			public bool SelectedNeedsImages
			{
                get
                {
                    foreach (IGeneratorMod mod in SelectedMods)
                    {
                        if (mod.NeedsImages)
                            return true;
                    }
                    return false;
                }
			}
			/// <summary>
			/// Despite the Jpg in its name, this reads only NeedsMergedImages.
			/// </summary>
			public bool SelectedNeedsMergedImagesJpg
			{
                get
                {
                    foreach (IGeneratorMod mod in SelectedMods)
                    {
                        if (mod.NeedsMergedImages)
                            return true;
                    }
                    return false;
                }
			}
			public bool SelectedNeedsPrintedTexts
			{
                get
                {
                    foreach (IGeneratorMod mod in SelectedMods)
                    {
                        if (mod.NeedsPrintedTexts)
                            return true;
                    }
                    return false;
                }
			}

			public void SelectAll()
			{
				foreach (var modInfo in this)
				{
					modInfo.Selected = true;
				}
			}

			public void UnselectAll()
			{
				foreach (var modInfo in this)
				{
					modInfo.Selected = false;
				}
			}

			/// <summary>
			/// Entries are compared by reference, so only that same instance in this list is
			/// marked. Other entries keep their flags, and an entry from outside the list changes
			/// nothing.
			/// </summary>
			public void Select(GeneratorModInfo modInfo)
			{
				foreach (var info in this)
				{
					if (info == modInfo)
						info.Selected = true;
				}
			}
		}
    }
}
