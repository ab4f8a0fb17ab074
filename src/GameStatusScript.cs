using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Persistent holder of progress; other scripts write its statics and set SaveGame or LoadGame to 1
/// to request a save or load.
/// </summary>
public class GameStatusScript : MonoBehaviour
{
    private static GameStatusScript gameStatusScript;          //Instancia única del script.        

    public static float Score; 
    public float Scorefloat; 

    public static float SaveGame;
    public float SaveGamefloat;                 
    public static float CanLoad;                
    public static float LoadGame;
    public float LoadGamefloat;

    public static float MusicVolume;
    public float MusicVolumefloat;

    public static float OnLevel;
    public float OnLevelfloat;

    public static float UnlockGallery;
    public float UnlockGalleryfloat;

    void Awake()    //Primera función en ejecutarce. 
    {
        if(gameStatusScript == null)            //Condición si la variable gameStatusScript esta vacía.
        {
            gameStatusScript = this;            //La variable gameStatusScript se convierte en la función actual.
            DontDestroyOnLoad(gameObject);      //No se destruye en escenas.
        }
        if(gameStatusScript != this)            //Condición si el script gameStatusScript encuentra otro scrip en escena.
        {
            Destroy(gameObject);                //Destrulle el script nuevo que gameStatus encontro.
        }
        // CanLoad is set only when the save file exists at startup.
        if(File.Exists(Application.persistentDataPath + "/X-TaliliRinkdess.sav"))      //Condición se existe el archivo en memoria del juego.
        {
            Loading();                          //Ejecuta el metodo Loading.
            CanLoad = 1f;                       //Activa la variable CanLoad.
        }
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Mirrors the statics into instance fields each physics step, because the save snapshot
        // reads the instance fields.
        OnLevelfloat = OnLevel;
        MusicVolumefloat = MusicVolume;
        Scorefloat = Score;
        SaveGamefloat = SaveGame;
        UnlockGalleryfloat = UnlockGallery;
      
        // The flag stays at 1 for 0.05 seconds, so several physics steps can each start a save
        // coroutine before it resets.
        if(SaveGame == 1f)                  //Condición si esta en 1 activa la corutina para guardar los datos.
        {
            StartCoroutine(SavingGame());
        }
        if(LoadGame == 1f)                      //Condición si esta en 1 activa la corutina para cargar los datos.
        {
            StartCoroutine(LoadingGame());
        }

    }


    //Metodo para activar el script como serialización de datos para guardar datos relacionados al juego.
    public void Saving()
    {
        SaveLoadData.SaveGameData(this);        //Guarda la información de este script de acuerdo con el metodo del script SaveLoadData.
        Debug.Log("saving");                    //Mensaje de gurdado de datos.      
    }

    /// <summary>
    /// Pulls live score and level from the player and stage scripts into the values to save.
    /// </summary>
    public void PassFloats()
    {
        Score = PlayerScript.Score;
        OnLevel = StageScript.OnLevel;
        Scorefloat = Score;
        OnLevelfloat = OnLevel;

    }

    IEnumerator SavingGame()
    {
        // PassFloats also refreshes the score and level mirror fields that the save reads.
        PassFloats();

        Saving();


        yield return new WaitForSeconds(0.05f);
        
        SaveGame = 0;

        
    }

    //Metodo para cargar archivos guardados en memoria.
    public void Loading()
    {
        GameStatus gameStatus = SaveLoadData.LoadGameData();    //Llama archivos guardados en la ruta del metodo LoadGameData.

        Score = gameStatus.Score;           //Score = archivo cargado Score es igual pasarlo al script del player.
        MusicVolume = gameStatus.MusicVolume;
        OnLevel = gameStatus.OnLevel;
        UnlockGallery = gameStatus.UnlockGallery;


    }

    IEnumerator LoadingGame()
    {
        Loading();

        yield return new WaitForSeconds(0.05f);       

        LoadGame = 0;
    }

    
}
