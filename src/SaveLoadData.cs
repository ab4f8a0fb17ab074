/*
 * Saves and loads game state as a binary file in Unity's persistent data folder. A save builds a
 * GameStatus from a GameStatusScript; a load returns that object, or null when no file exists.
 * While loading, each type named in the file passes through a binder that accepts only primitives,
 * enums, strings, decimals, arrays and List<> of these, plus types from GameStatus's own assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveLoadData : MonoBehaviour
{
    public static void SaveGameData(GameStatusScript saveGameStatusScript)
    {
        GameStatus gameStatus = new GameStatus(saveGameStatusScript);
        using FileStream fileStream = new FileStream(Application.persistentDataPath + "/X-TaliliRinkdess.sav", FileMode.Create);
        // FileMode.Create truncates an existing file, so each save replaces the previous one.
        new BinaryFormatter().Serialize(fileStream, gameStatus);
    }

    public static GameStatus LoadGameData()
    {
        string path = Application.persistentDataPath + "/X-TaliliRinkdess.sav";
        if (File.Exists(path))
        {
            using FileStream fileStream = new FileStream(path, FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new GameStatusBinder();
            GameStatus gameStatus = (GameStatus)formatter.Deserialize(fileStream);
            return gameStatus;
        }
        return null;
    }

    private sealed class GameStatusBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                // An unknown or disallowed type stops the whole load with this exception instead
                // of returning null.
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }
                // For example, List<int> passes, while Dictionary<string,int> fails even though
                // both of its arguments pass.
                return type.GetGenericTypeDefinition() == typeof(List<>);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type.Assembly == typeof(GameStatus).Assembly;
        }
    }
}
