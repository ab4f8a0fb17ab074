using UnityEngine;

/// <summary>
/// Caps the game at 60 frames per second.
/// </summary>
public class FPSLimitScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()    //Función para variar los fps de ejecución del juego.
    {
        Application.targetFrameRate = 60;       //Define un número de 60 fps de velocidad.
    }

    
}
