using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Serialized LevelStats class for saving and loading.
/// </summary>
[System.Serializable]
public class StatContainer
{
    //Name of the file.
    public const string fileName = "levels.sav";
    
    //List of all levelStats.
    public List<LevelStat> LevelList = new List<LevelStat>();  

    /// <summary>
    /// Will load the data.
    /// </summary>
    public static void Load()
    {
        if (File.Exists(Path.Combine(Application.persistentDataPath, fileName)))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new StatBinder();
            using (FileStream file = File.Open(Path.Combine(Application.persistentDataPath, fileName), FileMode.Open))
            {
                StatManager.manager.container = (StatContainer)bf.Deserialize(file);
            }
        }
    }

    /// <summary>
    /// Will save the data passed in.
    /// </summary>
    public static void SaveLevel()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(Path.Combine(Application.persistentDataPath, fileName), FileMode.Create);
        bf.Serialize(file, (StatManager.manager.container));
        file.Close();
    }

    /// <summary>
    /// delete the current statistics.
    /// </summary>
    public static void DeleteStats()
    {
        if (File.Exists(Path.Combine(Application.persistentDataPath, fileName)))
        {
            File.Delete(Path.Combine(Application.persistentDataPath, fileName));
        }
        StatManager.manager.container = new StatContainer();
    }

    /// <summary>
    /// Only allows the save file's own types to be read back.
    /// </summary>
    private sealed class StatBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == typeof(StatContainer) || type == typeof(LevelStat) ||
                type == typeof(LevelStat[]) || type == typeof(List<LevelStat>))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
