using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Target model that reacts to AttackT, AttackC and AttackP hits, shows attachments by score and
/// accumulates energy BS.
/// </summary>
public class ModelATrialScript : MonoBehaviour
{
    //Referencia al collider del modelo A, para restablecer los tags.
    public BoxCollider2D Colaider;

    //Variables para las categorias de evolución.
    public float OnAttackT;       //float para identificar el tipo de ataque.
    public float OnAttackS;
    public float OnAttackV;
    public float OnAttackC;

    public static float AttackDuration;     //Trabaja variables estaticas.         
    public float AttackDurationfloat;   //Muestra el valor de la variable estática.
    /// <summary>
    /// 1 while a T or C hit is being handled; new T or C hits are ignored until it returns to 0.
    /// </summary>
    public static float ModelOnHG;      //float para identificar que esta con cooldown o no, para que no se reiniete mas de una vez el cooldown y el ataque se apile.
    public float ModelOnHGfloat;
    public float Hit;                  //Almacena los golpes.
    public float AttackPCooldown;

    public GameObject SpriteModel;
    //GameObjects de diseño con variación de evolución.
    public GameObject AttackTA;                        
    public GameObject AttackTB;
    public GameObject AttackTC;
    public GameObject AttackTD;
    public GameObject AttackTE;
    public GameObject AttackCA;
    //Control de los ataques del modelo de ataque.
    public float AttackT;        
    public float AttackC;
    //Control de velocidad de ataque P.
    public float AttackP;
    //Efecto para el ataque P.
    public int RandomSpawn;
    public float[] RandomParticle;
    public GameObject ParticleP;
    public Transform spawnParticleP;
    public Transform spawnA;
    public Transform spawnB;
    public Transform spawnC;



    //Control de la energía.
    public static float BS;
    public float BSfloat;
    public static float BSAmount;
    public float BSAmountfloat;
    



    //Niveles de acuerdo con la evolución.
    public float TLevel;
    public float SLevel;
    public float VLevel;
    public float CLevel;
    public float PLevel;
    //Texto para mostrar la acción de evolución.
    public Text ATLeveltext;
    public Text ASLeveltext;
    public Text AVLeveltext;
    public Text ACLeveltext;
    public Text APLeveltext;
    //Se usa con variables estaticas para pasar valores de atributos exclusivos definidos por la categoria de evolución del modelo para mostrar la restricción del ataque C comparándolos con los ataques A y V.
    public static float AT;     
    public static float AS;
    public static float AV;
    public static float ATV;
    public float ATfloat;
    public float ASfloat;
    public float AVfloat;
    public float ATVfloat;
    //Tiempo de espera entre cada suma de energía de ViewAttack.
    public float ShowedCooldown;
    
    

    void Start()
    {
        ShowedCooldown = 0f;

        CLevel = 1f;
        PLevel = 1f;
        // Base duration of a hit effect in seconds; an AttackP hit raises it by 3 for 6 seconds.
        AttackP = 2f;

        DeactiveSprite();


        AttackDuration = 2f;        //AttackDuration es igual a 2 durante la ejecución del modelo.

        ModelOnHG = 0f;         //Empieza sin cooldown

        Hit = 0f;
        AttackPCooldown = 0f;
        BS = 0f;       

        BSAmount = 0f;


    }

    void FixedUpdate()
    {
        ATfloat = AT;
        ASfloat = AS;
        AVfloat = AV;
        ATVfloat = ATV;

        ATLeveltext.text = "Lv. " + TLevel;
        ASLeveltext.text = "Lv. " + SLevel;
        AVLeveltext.text = "Lv. " + VLevel;
        ACLeveltext.text = "Lv. " + CLevel;
        APLeveltext.text = "Lv. " + PLevel;


        BSfloat = BS;
        BSAmountfloat = BSAmount;
        AttackDurationfloat = AttackDuration;
        ModelOnHGfloat = ModelOnHG;

        // While no hit is active, attachments are forced off and the base sprite shown every
        // physics step.
        if( ModelOnHG == 0)         //Condición como medida de control que si el modelo esta en el estado ModelIdle ejecuta DeactiveSprite.
        {      
            DeactiveSprite();
        }
        // AttackT counts consecutive T hits and wraps to 0 at 6; AttackC wraps at 2.
        if (AttackT >= 6)
        {
            AttackT = 0;
        }
        if (AttackC >= 2)
        {
            AttackC = 0;
        }
        

        UpgradeAttachment();


        ViewAttack();
    }

    /// <summary>
    /// Adds energy when the player's Showed state is 3, 4 or 5, at most once per 0.1 seconds; stage
    /// level 3 or higher gives more for states 3 and 4.
    /// </summary>
    public void ViewAttack()
    {
        if(PlayerScript.Showed == 3 && ShowedCooldown == 0 && StageTrialScript.OnLevel < 3)
        {
            BS += 2;
            BSAmount += 2;   
            StageTrialScript.BSAmount += 2;
            StartCoroutine(ShowedCooldownVoid());
        }

        if (PlayerScript.Showed == 4 && ShowedCooldown == 0 && StageTrialScript.OnLevel < 3)
        {
            BS += 1;
            BSAmount += 1; 
            StageTrialScript.BSAmount += 1;
            StartCoroutine(ShowedCooldownVoid());
        }

        if (PlayerScript.Showed == 5 && ShowedCooldown == 0 && StageTrialScript.OnLevel < 3)
        {
            BS += 3;
            BSAmount += 3; 
            StageTrialScript.BSAmount += 3;
            StartCoroutine(ShowedCooldownVoid());
        }

        if (PlayerScript.Showed == 3 && ShowedCooldown == 0 && StageTrialScript.OnLevel >= 3)
        {
            BS += 5;
            BSAmount += 5; 
            StageTrialScript.BSAmount += 5;
            StartCoroutine(ShowedCooldownVoid());
        }

        if (PlayerScript.Showed == 4 && ShowedCooldown == 0 && StageTrialScript.OnLevel >= 3)
        {
            BS += 2;
            BSAmount += 2; 
            StageTrialScript.BSAmount += 2;
            StartCoroutine(ShowedCooldownVoid());
        }

        if (PlayerScript.Showed == 5 && ShowedCooldown == 0 && StageTrialScript.OnLevel >= 3)
        {
            BS += 3;
            BSAmount += 3; 
            // Only this branch also adds to StageScript.BSAmount.
            StageScript.BSAmount += 3;
            StageTrialScript.BSAmount += 3;
            StartCoroutine(ShowedCooldownVoid());
        }
    }

    IEnumerator ShowedCooldownVoid()
    {
        ShowedCooldown = 1f;

        yield return new WaitForSeconds(0.1f);

        ShowedCooldown = 0f;
    }

    //Metodo de evolución para la variación de evolución del modelo, agregará su respectivo componente de evolución.
    public void UpgradeAttachment()     //Función para cambiar la categorias de evolución del modelo de ataque cuando se llegue a cierta cantidad de score.
    {
        // Score bands for TLevel: below 50 is 1, 50 to 199 is 2, 200 to 499 is 3, 500 to 899 is 4,
        // 900 and above is 5.
        if (PlayerScript.Score < 50)       //Condición si la cantidad de score es menor a 50 para uso de la categoria de evolución al primer componente de deistino para el ataque T.
        {
            TLevel = 1;
        }
        if (PlayerScript.Score >= 50 && PlayerScript.Score < 200)   //Condición si la cantidad de score se mayor a 50 y menor a 200 para uso de la categoria de evolución al segundo componente de deistino para el ataque T.
        {
            TLevel = 2;
        }
        if (PlayerScript.Score >= 200 && PlayerScript.Score < 500)   //Condición si la cantidad de score se mayor a 200 y menor a 500 para uso de la categoria de evolución al tercer componente de deistino para el ataque T.
        {
            TLevel = 3;
        }
        if (PlayerScript.Score >= 500 && PlayerScript.Score < 900)      //Condición si la cantidad de score se mayor a 500 y menor a 900 para uso de la categoria de evolución al cuarto componente de deistino para el ataque T.
        {
            TLevel = 4;
        }
        if (PlayerScript.Score >= 900)      //Condición si la cantidad de score se mayor a 900 para uso de la categoria de evolución al quinto componente de deistino para el ataque T.
        {
            TLevel = 5;
        }

        // These ranges are empty, so SLevel and VLevel only ever change when score reaches 1000.
        if (PlayerScript.Score >= 1000 && PlayerScript.Score < 1000)
        {
            SLevel = 1;
        }
        if (PlayerScript.Score >= 1000 && PlayerScript.Score < 1000)
        {
            SLevel = 2;
        }
        if (PlayerScript.Score >= 1000)
        {
            SLevel = 3;
        }

        if (PlayerScript.Score >= 1000 && PlayerScript.Score < 1000)
        {
            VLevel = 1;
        }
        if (PlayerScript.Score >= 1000 && PlayerScript.Score < 1000)
        {
            VLevel = 2;
        }
        if (PlayerScript.Score >= 1000)
        {
            VLevel = 3;
        }
    }

    public void SpawnParticlePVoid()
    {
        // Picks a spawn point by index; RandomParticle only supplies the count, and an index above
        // 2 keeps the previous position.
        RandomSpawn = Random.Range(0, RandomParticle.Length);

        if (RandomSpawn == 0)
        {
            spawnParticleP.position = spawnA.position;      //Posición comun para la partícula de la categoria Ataque P.
        }
        if (RandomSpawn == 1)
        {
            spawnParticleP.position = spawnB.position;      //Posición comun para la partícula de la categoria Ataque P.
        }
        if (RandomSpawn == 2)
        {
            spawnParticleP.position = spawnC.position;      //Posición comun para la partícula de la categoria Ataque P.
        }

        Instantiate(ParticleP, spawnParticleP.position, spawnParticleP.rotation);
    }

    //Metodo para la activación de la categoria de evolución con perspectiva del modelo de ataque visto en escena.
    public void SetSprite()     //Función para otorgar los attachments del modelo de ataque por variación del player.
    {
        //Condición del componente principal y cuando el modelo de ataque tome acciones del ataque T.
        SpriteModel.SetActive(false);
        // AttackT was just incremented by the T-hit coroutine, so it is non-zero here unless it
        // has wrapped.
        if (TLevel == 1 && AttackT != 0)
        {
            AttackTA.SetActive(true);

            //Datos de la categoria para restricción con el ataque C del mismo rasgo.
            AT = 1;
            AS = 0;
            AV = 0;

        }
        else
        {
            AttackTA.SetActive(false);
        }

        //Condición del primer componente de detino del ataque T.
        if (TLevel == 2 && AttackT != 0)
        {
            AttackTB.SetActive(true);

            //Datos de la categoria para restricción con el ataque C del mismo rasgo.
            AT = 2;
            AS = 0;
            AV = 0;
        }
        else
        {
            AttackTB.SetActive(false);
        }

        //Condición del segundo componente de detino del ataque T.
        if (TLevel == 3 && AttackT != 0)
        {
            AttackTC.SetActive(true);
            AT = 3;
            AS = 0;
            AV = 0;
        }
        else
        {
            AttackTC.SetActive(false);
        }

        //Condición del tercer componente de detino del ataque T.
        if (TLevel == 4 && AttackT != 0)
        {
            AttackTD.SetActive(true);
            AT = 4;
            AS = 0;
            AV = 0;
        }
        else
        {
            AttackTD.SetActive(false);
        }

        //Condición del cuarto componente de detino del ataque T.
        if (TLevel == 5 && AttackT != 0)
        {
            AttackTE.SetActive(true);
            AT = 5;
            AS = 0;
            AV = 0;
        }
        else
        {
            AttackTE.SetActive(false);
        }
    }

    /// <summary>
    /// Idle look: base sprite on, every attachment off.
    /// </summary>
    public void DeactiveSprite()    //Función para desactivar accesorios del player por quedarse en modo ModelIdle.
    {
        SpriteModel.SetActive(true);
        AttackTA.SetActive(false);
        AttackTB.SetActive(false);
        AttackTC.SetActive(false);
        AttackTD.SetActive(false);
        AttackTE.SetActive(false);
        AttackCA.SetActive(false);
    }

    /// <summary>
    /// Handles an AttackT hit: grants experience by energy tier, adds energy, shows the attachment
    /// for AttackP seconds, then resets.
    /// </summary>
    IEnumerator ModelOnTHGVoid()
    {
        Hit += 1;

        ModelOnHG = 1;          //Activamos la variable ModelOnHG para prevenir un apilamiento del efecto del ataque.

        AttackT += 1;
        AttackC = 0;

        AttackP = 2;
        
        SetSprite();        //Ejecutamos metodo para colocar los attachments.

        // Energy tiers: below 5 gives 1 experience; 5 to 15 gives 2 and +1 energy; 16 to 19 gives
        // +2 energy; 20 or more gives 3 and +5 energy.
        if (BSAmount < 5)
            {
                PlayerScript.AddExp = 1;
            }
            else if (BSAmount >= 5 && BSAmount <= 15)
            {
                 PlayerScript.AddExp = 2;
                 BSAmount += 1;
                 BS += 1;
            }
            else if (BSAmount > 15 && BSAmount < 20)
            {
                BSAmount += 2;
                BS += 2;
            }
            else if (BSAmount >= 20)
            {
                PlayerScript.AddExp = 3;
                BSAmount += 5;
                BS += 5;
            }
            StageTrialScript.BSAmount = BSAmount;

        // Holds AddExp for 0.05 seconds so the player script can read it before it is cleared.
        yield return new WaitForSeconds(0.05f);

        PlayerScript.AddExp = 0;
        AttackDuration = AttackP;      //AttackDuration igual a la duración del ataque P.
        AttackDurationfloat = AttackDuration;
        

        // The wait length is read here, so an AttackP hit during the first 0.05 seconds lengthens
        // this effect.
        yield return new WaitForSeconds(AttackDurationfloat);   //esperamos la duración del ataque antes de poder repetir la consulta.

        DeactiveSprite();

        AT = 0;
        AS = 0;
        AV = 0;
        ATV = 0;

        ModelOnHG = 0;          //Desactivamos la variable ModelOnHG = 0 quitando el tiempo de espera del ataque ya no hay límite en tiempo.

    }

    /// <summary>
    /// Handles an AttackC hit like a T hit, with AttackT reset to 0 and smaller energy gains in the
    /// upper tiers.
    /// </summary>
    IEnumerator ModelOnCHGVoid()
    {
        Hit += 1;

        ModelOnHG = 1;          //Activamos la variable ModelOnHG para prevenir un apilamiento del efecto del ataque.

        AttackT = 0;
        AttackC += 1;

        AttackP = 2;

        // AttackT is 0 here, so SetSprite shows no T attachment and only the base sprite is
        // hidden.
        SetSprite();        //Ejecutamos metodo para colocar los attachments.
        if (BSAmount < 5)
            {
                PlayerScript.AddExp = 1;
            }
            else if (BSAmount >= 5 && BSAmount <= 15)
            {
                 PlayerScript.AddExp = 2;
                 BSAmount += 1;
                 BS += 1;
            }
            else if (BSAmount > 15 && BSAmount < 20)
            {
                BSAmount += 1;
                BS += 1;
            }
            else if (BSAmount >= 20)
            {
                 PlayerScript.AddExp = 3;
                 BSAmount += 2;
                    BS += 2;
            }
        StageTrialScript.BSAmount = BSAmount;        
                

        yield return new WaitForSeconds(0.05f);

        PlayerScript.AddExp = 0;
        AttackDuration = AttackP;      //AttackDuration igual a la duración del ataque P.
        AttackDurationfloat = AttackDuration;
        

        yield return new WaitForSeconds(AttackDurationfloat);   //esperamos la duración del ataque antes de poder repetir la consulta.

        DeactiveSprite();

        AT = 0;
        AS = 0;
        AV = 0;
        ATV = 0;
        AttackC = 0;
        

        ModelOnHG = 0;          //Desactivamos la variable ModelOnHG = 0 quitando el tiempo de espera del ataque ya no hay límite en tiempo.


    }

    /// <summary>
    /// AttackP hit: adds 3 seconds to effect duration, spawns a particle, adds energy and enables
    /// double experience for about 6.1 seconds.
    /// </summary>
    IEnumerator AttackPCooldownVoid()
    {
        AttackP += 3;

        AttackPCooldown = 1;

        SpawnParticlePVoid();

        
        // Example: BSAmount 15 becomes 17; the else keeps the next check from adding again.
        if (BSAmount <= 15)
            {
                BSAmount += 2;
                BS += 2;
            }
            else if (BSAmount > 15)
            {
                BSAmount += 3;
                BS += 3;
            }

        AttackDuration = AttackP;      //AttackDuration igual a la duración del ataque P.
        AttackDurationfloat = AttackDuration;
        StageTrialScript.OnAP = 1;
        StageTrialScript.AttackP = AttackP;
        StageTrialScript.BSAmount = BSAmount;
         
        PlayerScript.AddDoubleExp = 1;
        yield return new WaitForSeconds(0.1f);

       


        yield return new WaitForSeconds(6);

        StageTrialScript.OnAP = 0;
        AttackPCooldown = 0;
        PlayerScript.AddDoubleExp = 0;
        // Restoring 2 here also overrides any AttackP a T or C hit set meanwhile.
        AttackP = 2;

    }

    //Condición del evento del ataque por contacto con el modelo.

    public void OnTriggerEnter2D(Collider2D col)        //La función onTriggerEnter le da colisión a objetos.
    {

        // T hits need positive energy and C hits need more than 3; AttackP hits need no energy,
        // only that its cooldown has ended.
        if (col.CompareTag("AttackT") && ModelOnHG == 0 && BS > 0)                    //Condición si col da un impacto tiene un tag igual que ataque anqa la variable ModelOnHG = 0.
        {                                                               //Y evitar el apilamiendo.
            StartCoroutine(ModelOnTHGVoid());                         //Iniciar una corrutina.
        }

        if (col.CompareTag("AttackC") && ModelOnHG == 0 && BS > 3)                    //Condición si col da un impacto tiene un tag igual que ataque anqa la variable ModelOnHG = 0.
        {                                                               //Y evitar el apilamiendo.
            StartCoroutine(ModelOnCHGVoid());                         //Iniciar una corrutina.
        }

        if (col.CompareTag("AttackP") && AttackPCooldown == 0 )                    //Condición si col da un impacto con el tag AttackP y no hay cooldown.
        {                                                               //Y evitar el apilamiendo.
            StartCoroutine(AttackPCooldownVoid());                         //Iniciar una corrutina.
        }

    }

   
}
