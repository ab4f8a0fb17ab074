using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short-lived effect that fades and grows over 0.5 seconds and is destroyed after 1 second.
/// </summary>
public class ParticlePScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    void Start()
    {
        // Destruction at 1 second leaves both 0.5-second coroutines time to finish their last
        // step.
        Destroy(this.gameObject, 1f);
        StartCoroutine(ColorIdle());
        StartCoroutine(ChangeSize());
    }

    void Update()
    {
    }

    /// <summary>
    /// Alpha steps every 0.1 seconds: 200, 150, 100, 50 and 0 out of 255, so it is fully
    /// transparent at 0.5 seconds.
    /// </summary>
    public IEnumerator ColorIdle()
    {
        Color colorA = new Color(1f, 1f, 1f, 200f / 255f);

        Color colorB = new Color(1f, 1f, 1f, 150f / 255f);

        Color colorC = new Color(1f, 1f, 1f, 100f / 255f);

        Color colorD = new Color(1f, 1f, 1f, 50f / 255f);

        Color colorE = new Color(1f, 1f, 1f, 0f);

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorA;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorB;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorC;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorD;

        yield return new WaitForSeconds(0.1f);

        spriteRenderer.color = colorE;
        
    }

    /// <summary>
    /// Scale grows by 0.1 every 0.1 seconds from 1.1 to 1.5; z stays 1 for a 2D sprite.
    /// </summary>
    public IEnumerator ChangeSize()
    {
        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3 (1.1f,1.1f,1f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3 (1.2f,1.2f,1f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3 (1.3f,1.3f,1f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3 (1.4f,1.4f,1f);

        yield return new WaitForSeconds(0.1f);

        transform.localScale = new Vector3 (1.5f,1.5f,1f);
        
    }

        //Acción de destrucción al colisionar contra un gameObject con tag ModelUp, ModelDown, ModelLeft y ModelRight.
    void OnTriggerEnter2D(Collider2D col)       //Se confugura si se da una colisión para lunar su ataque hacia el modelo del enemigo.
    {              
        if (col.CompareTag("ModelUp"))                                        //Si la colisión es igual al tag ModelUp destruira el objeto lanzado.
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelDown"))                                       //Si la colisión es igual al tag ModelDown destruira el objeto lanzado.
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelLeft"))                                      //Si la colisión es igual al tag ModelLeft destruira el objeto lanzado.
        {
            Destroy(this.gameObject);
        }
        if (col.CompareTag("ModelRight"))                                     //Si la colisión es igual al tag ModelRight destruira el objeto lanzado.
        {
            Destroy(this.gameObject);
        }
        
    }
}
