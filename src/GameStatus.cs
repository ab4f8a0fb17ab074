/// <summary>
/// Serializable snapshot of a GameStatusScript's score, music volume, level and gallery values,
/// copied from its instance mirror fields rather than its static ones.
/// </summary>
[System.Serializable]
public class GameStatus
{
    public float Score;
    public float MusicVolume;
    public float OnLevel;
    public float UnlockGallery;

    public GameStatus(GameStatusScript saveGameStatusScript)
    {
        Score = saveGameStatusScript.Scorefloat;
        MusicVolume = saveGameStatusScript.MusicVolumefloat;
        OnLevel = saveGameStatusScript.OnLevelfloat;
        UnlockGallery = saveGameStatusScript.UnlockGalleryfloat;
    }
}
