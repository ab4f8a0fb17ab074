using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ProgressIsSavedToThePersistentDataPathAndReadBack()
    {
        EngineHost.Load("Advisory");
        Assert.Null(SaveLoadData.LoadGameData());
        GameStatusScript status = EngineHost.Find<GameStatusScript>();
        status.Scorefloat = 42;
        status.MusicVolumefloat = 0.35f;
        status.OnLevelfloat = 3;
        status.UnlockGalleryfloat = 1;

        SaveLoadData.SaveGameData(status);

        Assert.Single(Directory.GetFiles(dataPath));
        GameStatus loaded = SaveLoadData.LoadGameData();
        Assert.Equal((42f, 0.35f, 3f, 1f), (loaded.Score, loaded.MusicVolume, loaded.OnLevel, loaded.UnlockGallery));
    }

    [Fact]
    public void ASaveFileNamingATypeFromOutsideTheGameIsRefused()
    {
        EngineHost.Load("Advisory");
        SaveLoadData.SaveGameData(EngineHost.Find<GameStatusScript>());
        string file = Directory.GetFiles(dataPath)[0];
        using (FileStream stream = new FileStream(file, FileMode.Create))
        {
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(stream, new Version(1, 2));
#pragma warning restore SYSLIB0011
        }

        Assert.Throws<SerializationException>(() => SaveLoadData.LoadGameData());
    }
}
