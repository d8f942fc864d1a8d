/*
 * Keeps the play state in a UTF-8 text savegame. Loading reads the whole file and hands it to a
 * SavegameSerializer bound to this engine. Saving writes out what that serializer produces.
 */
using System;
using System.IO;
using System.Text;
using PELSAVIA.Core.Serialization;

namespace PELSAVIA.Player
{
    public class Engine : PELSAVIA.Core.Engine
    {
        public Engine()
        {
        }

        protected override bool LoadContextInternal(string fileName)
        {
            SavegameSerializer serializer = new SavegameSerializer(this);
            string content = File.ReadAllText(fileName, Encoding.UTF8);
            return serializer.Read(content);
        }

        protected override bool SaveContextInternal(string fileName)
        {
            SavegameSerializer serializer = new SavegameSerializer(this);
            bool ret = true;
            string content = serializer.Write();
            // If the serializer returns null or empty text, nothing is written and false is
            // returned, so any existing file stays as it was.
            if (String.IsNullOrEmpty(content))
            {
                ret = false;
            }
            else
            {
                File.WriteAllText(fileName, content, Encoding.UTF8);
            }
            return ret;
        }
    }
}
