/*
 * Checks that progress saved through SaveLoadData becomes one file in the data path and loads back
 * unchanged. Also checks that a save holding a framework type is refused while the stage still
 * runs.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ProgressIsSavedToThePersistentDataPathAndReadBack()
    {
        EngineHost.Load("Advisory");
        // Nothing has been saved yet, so loading must return null.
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
    public void ASaveFileNamingATypeFromOutsideTheGameIsRefusedAtTheStartAndTheStagePlaysOn()
    {
        using (FileStream stream = new FileStream(SaveFile, FileMode.Create))
        {
#pragma warning disable SYSLIB0011
            // An ArrayList is a framework type, not a game type.
            new BinaryFormatter().Serialize(stream, new ArrayList());
#pragma warning restore SYSLIB0011
        }

        EngineHost.Load("TheLab2");
        Run(0.1);
        Press("g");

        // The refusal must be logged exactly once, naming the unexpected type.
        Assert.Equal(1, Exceptions("SerializationException: Unexpected type in save file: System.Collections.ArrayList"));
        Assert.Equal(0f, GameStatusScript.CanLoad);
        // No open file descriptor of this process may still point at the save file.
        Assert.DoesNotContain(SaveFile, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
        Assert.Equal(0.1f, Find<StageScript>().audioSource.volume, 3);
    }
}
