using UnityEngine;

/// <summary>
/// A shot that moves in the player's facing direction at a fixed speed and lives for at most 2
/// seconds.
/// </summary>
public class AttacksScript : MonoBehaviour
{
    //float que recibe valores para controlar la velocidad de los ataques.
    public float speed;
    //Referencia de rigidbody, se usa para el control de velocidad físico del objeto ataque.
    public Rigidbody2D rb2D;
    //Referencia del Collider del ataque.
    public BoxCollider2D Colaider;

    public AudioSource audioSource;
    public AudioClip soundBullet;

    /// <summary>
    /// Direction is read once at spawn, so turning later does not bend a shot already in flight.
    /// </summary>
    private void Start()
    {
        //El valor de speed = 20 da una velocidad normal para el ataque.
        speed = 20f;
        //Controla la velocidad en función del rigidbody según la dirección a la que mira el jugador: arriba, izquierda, abajo y derecha.
        if (PlayerScript.faceDirection == 0f)
        {
            rb2D.velocity = new Vector2(0, speed);
        }
        if (PlayerScript.faceDirection == 1f)
        {
            rb2D.velocity = new Vector2(speed * (-1), 0f);
        }
        if (PlayerScript.faceDirection == 2f)
        {
            rb2D.velocity = new Vector2(0, speed * (-1));
        }
        if (PlayerScript.faceDirection == 3f)
        {
            rb2D.velocity = new Vector2(speed, 0f);
        }
        //Destruye el gameObject de ataque en un porcentaje de 2s.
        Destroy(this.gameObject, 2f);
    }

    private void Update()
    {
        //Mantiene la velocidad actual del ataque.
        rb2D.velocity = new Vector2(rb2D.velocity.x, rb2D.velocity.y);
    }

    public void SoundBulletVoid()
    {
        audioSource.clip = soundBullet;
        audioSource.Play();
    }

    //Acción de destrucción al colisionar contra un gameObject con tag ModelUp, ModelDown, ModelLeft, ModelRight y ModelOfense.
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("ModelUp"))
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelDown"))
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelLeft"))
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelRight"))
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelOfense"))
        {
            Destroy(this.gameObject);
        }
    }
}
