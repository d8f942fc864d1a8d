using PELSAVIA.Editor.Pluggin.Interface.Generation;
using System;
using Gnerx.Tools.Assembly;
using System.Reflection;
using Gnerx.Tools.Collection;
using Gnerx.AppFramework;

namespace PELSAVIA.Editor
{
	namespace Generation
	{
        /// <summary>
        /// Mod information used for UI display for each loaded mod.
        /// </summary>
		public class GeneratorModInfo
		{
			private Engine m_engine;

			public Assembly Assembly { get; }

			public string Name { get { return GeneratorMod.Name; } }

			public string Author { get { return GAssemblyHelper.GetAttribute(Assembly, GAssemblyAttributeType.Author); } }

			public string Version { get { return GAssemblyHelper.GetAttribute(Assembly, GAssemblyAttributeType.Version); } }

			public string Id { get { return GeneratorMod.Id; } }

			public bool Selected { get; set; }

            public GList<CustomFileInfo> CustomFileInfos { get; } = new GList<CustomFileInfo>();

            public IGeneratorMod GeneratorMod { get; }

			public GeneratorModInfo(Engine engine, IGeneratorMod generatorMod, Assembly assembly)
			{
				GeneratorMod = generatorMod;
                Assembly = assembly;
                this.m_engine = engine;
				Selected = false;

				// Keep the DB in sync with the custom file list
                CustomFileInfos.OnAdded += m_customFiles_OnAdded;
                CustomFileInfos.OnRemoving += m_customFiles_OnRemoving;
                CustomFileInfos.OnItemChanged += m_customFiles_OnItemChanged;
			}

			void m_customFiles_OnItemChanged(object sender, int index, CustomFileInfo item, string propertyName)
			{
				// Only name changes reach the DB; item.Path is still the old path while the new
				// name is notified, so the file there takes item.Name.
				if (propertyName == "Name")
					m_engine.DB.Rename(item.Path, item.Name);
			}
            // When a custom file is added to the list, create it in the DB
            void m_customFiles_OnAdded(object sender, CustomFileInfo item)
			{
                // Events are off so that assigning the default name does not reach the
                // item-changed handler, which would try to rename a DB entry that does not exist
                // yet.
                CustomFileInfos.RaiseListChangedEvents = false;
                item.Name = "newfile.txt";
                // A name the DB already holds is followed by a number: "newfile1.txt", ...
                for (int i = 1; m_engine.DB.IsFile(m_engine.Generator.GetCustomFilesDBDirectory(GeneratorMod) + "/" + item.Name); i++)
                    item.Name = "newfile" + i + ".txt";
                CustomFileInfos.RaiseListChangedEvents = true;
                // With a directory "gen/custom" this yields "gen/custom/newfile.txt".
                string path = m_engine.Generator.GetCustomFilesDBDirectory(GeneratorMod) + "/" + item.Name;
                if (!m_engine.DB.IsFile(path))
				{
                    m_engine.DB.CreateFile(path);
                    // Directory is only set when a file was created, so Path is only complete for
                    // items that got a fresh DB file.
                    item.Directory = m_engine.Generator.GetCustomFilesDBDirectory(GeneratorMod);
				}
			}
			void m_customFiles_OnRemoving(object sender, int index, CustomFileInfo item)
			{
				// The path is rebuilt from the mod's directory rather than item.Path, so removal
				// still works for items whose Directory was never set.
				m_engine.DB.Remove(m_engine.Generator.GetCustomFilesDBDirectory(GeneratorMod) + "/" + item.Name);
			}
		}
    }
}
