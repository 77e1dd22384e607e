/*
 * Generic base for ScriptableObject databases that load themselves from Resources by their
 * concrete type name and look entries up by Guid, caching each lookup in a dictionary. Subclasses
 * pass themselves as the Database parameter, so Instance returns the concrete type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CatQuest.Data
{
    [Serializable]
    public abstract class BaseDatabase<Database, DatabaseEntry> : ScriptableObject, IDatabase where Database : BaseDatabase<Database, DatabaseEntry> where DatabaseEntry : BaseDatabaseEntry
    {
        private static Database _instance;
        public static Database Instance
        {
            get
            {
                // Each read calls Resources.Load with the concrete type's name and throws if no
                // asset of that name exists.
                _instance = Resources.Load<Database>(typeof(Database).Name);

                if (_instance == null)
                    throw new Exception("BaseDatabase could not create instance.");

                return _instance;
            }
        }

        public List<DatabaseEntry> entries;

        public Dictionary<string, DatabaseEntry> map = new Dictionary<string, DatabaseEntry>();
        public DatabaseEntry GetEntry(string guid)
        {
            if (guid == null)
            {
                Debug.Log("DEADBEEF");
                guid = "DEADBEEF";
            }

            DatabaseEntry entry;

            if (map.TryGetValue(guid, out entry))
                return entry;

            // The "DEADBEEF" key, which a null guid is also turned into, gets a fresh entry
            // instead of a list search; for other keys, whatever Find returns is cached, including
            // null on a miss.
            if (guid == "DEADBEEF")
            {
                entry = ScriptableObject.CreateInstance<DatabaseEntry>();
                entry.Guid = "DEADBEEF";
            }
            else
                entry = entries.Find(obj => obj.Guid.Equals(guid));

            map.Add(guid, entry);

            return entry;
        }

        protected bool IsDatabaseInitialized = false;

        public virtual void UpdateDatabase()
        {

        }
    }
}
