/*
 * Drives the player from the keyboard: it turns between four facings, fires the prefab for the
 * selected color slot, runs a timed show attack and cycles a color selector, while copying shared
 * static values into HUD texts and instance fields. Update reads input, and Move, Attack and
 * ShowAttack run only while ToEvent is 0 and no knockback is active. FixedUpdate grants experience
 * awards, clamps Score, applies trial-mode limits and updates the climax panel. Timing windows
 * come from coroutines that set a flag, wait and clear it; a coroutine runs up to its first yield
 * inside StartCoroutine, so the flag already blocks later checks in the same frame. Many values
 * are static and so outlive a scene, which is why Start resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// 0 up, 1 left, 2 down, 3 right, as set by MoveUp, MoveLeft, MoveDown and MoveRight.
    /// </summary>
    public static float faceDirection;
    /// <summary>
    /// 1 during the 0.1s after a turn, which blocks further turns.
    /// </summary>
    public float ButtonCooldown;
    public Transform spawnBullet;
    public Transform spawnA;
    public Transform spawnB;
    public Transform spawnC;
    public Transform spawnD;
    public float HP;
    public float maxHP;
    /// <summary>
    /// Any nonzero value stops Move, Attack and ShowAttack in Update, while SelectColor keeps
    /// running.
    /// </summary>
    public static float ToEvent;
    /// <summary>
    /// True for 0.5s after a shot; Attack fires only while it is false.
    /// </summary>
    public static bool Attacking;
    public GameObject AttackPPrefab;
    public GameObject AttackTPrefab;
    public GameObject AttackSPrefab;
    public GameObject AttackVPrefab;
    public GameObject AttackCPrefab;
    public GameObject BulletCianPrefab;
    public GameObject BulletLimaPrefab;
    public GameObject BulletVioletPrefab;
    public GameObject BulletOrangePrefab;
    /// <summary>
    /// 1 for 0.1s after a color change; firing and further color keys both wait for it to return to
    /// 0.
    /// </summary>
    public float AttackCooldown;
    /// <summary>
    /// Slot index within the group chosen by Colors: 0–4 in group 0, 0–3 in group 1.
    /// </summary>
    public float SelectedColor;
    public Transform CuadroSelect;
    public Transform CuadroSelectPosA;
    public Transform CuadroSelectPosB;
    public Transform CuadroSelectPosC;
    public Transform CuadroSelectPosD;
    public Transform CuadroSelectPosE;
    public Transform CuadroSelectPosF;
    public Transform CuadroSelectPosG;
    public Transform CuadroSelectPosH;
    public Transform CuadroSelectPosI;
    /// <summary>
    /// 0 or 1, choosing which group of slots SelectedColor indexes.
    /// </summary>
    public float Colors;
    public Animator animator;
    public static float Score;
    public float Scorefloat;
    public Text ScoreText;
    public static float AddScore;
    public float AddScorefloat;
    public GameObject PanelClimax;
    public AudioSource audioSource;
    public AudioClip soundSave;
    public AudioClip soundAttack;
    public AudioClip soundDefeat;
    public AudioClip soundDamage;
    public AudioClip soundColor;
    public bool OnKnockBack;
    public bool KnockBack;
    public GameObject PanelAttacks;
    public static float DownScore;
    public float DownScorefloat;
    public float Cero;
    public static float AddExp;
    public float AddExpfloat;
    public float AddExpCooldown;
    public static float AddDoubleExp;
    public float AddDoubleExpfloat;
    public static float AttackTLevel;
    public static float AttackSLevel;
    public static float AttackVLevel;
    public float AttackTLevelfloat;
    public float AttackSLevelfloat;
    public float AttackVLevelfloat;
    /// <summary>
    /// 3, 4 or 5 while the T, S or V show attack starts, 2 for the other group 0 slots and from
    /// 0.05s into any show, 0 once the show ends.
    /// </summary>
    public static float Showed;
    public float Showedfloat;
    public GameObject TPrefab;
    public GameObject SPrefab;
    public GameObject VPrefab;
    public bool Showing;
    public float ShowCooldown;
    public SpriteRenderer TSprite;
    public SpriteRenderer SSprite;
    public SpriteRenderer VSprite;
    public static float ShowClimaxPanel;
    public float ShowClimaxPanelfloat;
    public static float Grade;
    public float Gradefloat;
    public GameObject CA;
    public GameObject CB;
    public GameObject CC;
    public GameObject CD;
    public GameObject CE;
    public GameObject CF;
    public Text GradeCifraClimaxPanel;
    public Text GradeTextClimaxPanel;
    public static float GradeCifraCP;
    public float GradeCifraCPfloat;
    /// <summary>
    /// When 1, UpgradeAttachment holds AttackTLevel at 2 and caps Score at 999.
    /// </summary>
    public static float OnTrial;
    // Start is called before the first frame update
    void Start()
    {
        // Score is static and would otherwise keep its value from an earlier scene, so each scene
        // starts from the value held by GameStatusScript.
        Score = GameStatusScript.Score;

        //Grade
        CA.SetActive(false); //A
        CB.SetActive(false); //B
        CC.SetActive(false); //C
        CD.SetActive(false); //D
        CE.SetActive(false); //E
        CF.SetActive(false); //F

        ShowClimaxPanel = 0;
        PanelClimax.SetActive(false);
        Showing = false;
        ShowCooldown = 0;
        TPrefab.SetActive(false);
        SPrefab.SetActive(false);
        VPrefab.SetActive(false);

        // The player starts facing up, matching spawnA and the Up animator flag set below.
        spawnBullet.position = spawnA.position; 
        ToEvent = 0f;
        Colors = 0f;
        faceDirection = 0f;
        ButtonCooldown = 0f;
        Attacking = false;
        AttackCooldown = 0f;
        ButtonCooldown = 0f;
        SelectedColor = 0f;
        animator.SetBool("Up", true); 
        animator.SetBool("Down", false);
        animator.SetBool("Left", false);
        animator.SetBool("Right", false);
        // HP is reset to a fixed maximum of 3 on every scene start.
        maxHP = 3;
        HP = maxHP;
        OnKnockBack = false;
        KnockBack = false;
        DeactiveShield();
    }

    // Update is called once per frame
    void Update()
    {
        // Grade
        GradeCifraCPfloat = GradeCifraCP;
        GradeCifraClimaxPanel.text = GradeCifraCP.ToString();
        // Both texts first get the number, and this one is then overwritten with a letter: 0 or
        // below gives Grade E, anything above 0 gives Grade A.
        GradeTextClimaxPanel.text = GradeCifraCP.ToString();

        if (GradeCifraCP <= 0)
        {
            GradeTextClimaxPanel.text = "Grade E";
        }

        if (GradeCifraCP > 0)
        {
            GradeTextClimaxPanel.text = "Grade A";
        }

        // Instance copies of static values, because Unity's Inspector shows instance fields but
        // not statics.
        AttackTLevelfloat = AttackTLevel;
        AttackSLevelfloat = AttackSLevel;
        AttackVLevelfloat = AttackVLevel;

        Showedfloat = Showed;

        AddDoubleExpfloat = AddDoubleExp;
        AddExpfloat = AddExp;
        DownScorefloat = DownScore;

        ScoreText.text = Score.ToString();
        Scorefloat = Score;

        // Events and the first 0.5s of knockback freeze turning, firing and show attacks.
        if (ToEvent == 0 && KnockBack == false)
        {
            Move();
            Attack();
            ShowAttack();
        }
        
        // Color selection stays available during events and knockback.
        SelectColor();
    }

    void FixedUpdate()
    {
        ShowClimaxPanelfloat = ShowClimaxPanel;
        ClimaxPanelVoid();

        // The clamp runs after the fact, so a DownScore coroutine can leave Score negative until
        // the next physics step.
        if (Score <= 0)
        {
            Score = 0;
        }

        // AddExp 1, 2 and 3 choose the small, medium and large award. Each coroutine clears AddExp
        // to 0 after 0.05s; AddExpCooldown keeps the steps before that from starting it again.
        if (AddExp == 1 && AddExpCooldown == 0)
        {
            StartCoroutine(AddExpACooldownVoid());
        }
        if (AddExp == 2 && AddExpCooldown == 0)
        {
            StartCoroutine(AddExpBCooldownVoid());
        }
        if (AddExp == 3 && AddExpCooldown == 0)
        {
            StartCoroutine(AddExpCCooldownVoid());
        }
        // This runs after the awards, whose Score change happens inside StartCoroutine, so the
        // trial cap of 999 applies in the same step.
        UpgradeAttachment();
    }

    public void ClimaxPanelVoid()
    {
        // Values other than 0 and 1 leave the panel as it is.
        if (ShowClimaxPanel == 0)
        {
            PanelClimax.SetActive(false);
        }
        if (ShowClimaxPanel == 1)
        {
            PanelClimax.SetActive(true);
        }

        //GradeLetter
        if (StageScript.GradeLevel == -1) //Deactive All
        {
            //A
            CA.SetActive(false);
            //B
            CB.SetActive(false);
            //C
            CC.SetActive(false);
            //D
            CD.SetActive(false);
            //E
            CE.SetActive(false);
        }
        // Each of the six grade objects is switched on only for its own GradeLevel (0 E, 1 D, 2 C,
        // 3 B, 4 A, 5 F) and off otherwise, so any value outside 0–5, including -1, leaves all six
        // off.
        if (StageScript.GradeLevel == 0) //E
        {
            CE.SetActive(true);
        }
        else
        {
            CE.SetActive(false);
        }
        if (StageScript.GradeLevel == 1) //D
        {
            CD.SetActive(true);
        }
        else
        {
            CD.SetActive(false);
        }
        if (StageScript.GradeLevel == 2) //C
        {
            CC.SetActive(true);
        }
        else
        {
            CC.SetActive(false);
        }
        if (StageScript.GradeLevel == 3) //B
        {
            CB.SetActive(true);
        }
        else
        {
            CB.SetActive(false);
        }
        if (StageScript.GradeLevel == 4) //A
        {
            CA.SetActive(true);
        }
        else
        {
            CA.SetActive(false);
        }
        if (StageScript.GradeLevel == 5) //F
        {
            CF.SetActive(true);
        }
        else
        {
            CF.SetActive(false);
        }
    }

    /// <summary>
    /// Maps Score to attack levels by bands: T from 0 to 5, S from 1 to 3 from Score 25 up, and V
    /// from 1 to 3 from Score 120 up. Below 25 and below 120 the S and V levels keep their previous
    /// values rather than being reset. For example, Score 60 gives T 3 and S 2 and leaves V
    /// unchanged.
    /// </summary>
    public void UpgradeAttachment0()
    {
        if (Score < 20)
        {
            AttackTLevel = 0;
        }
        if (Score >=20  && Score < 35)
        {
            AttackTLevel = 1;
        }
        if (Score >= 35 && Score < 50)
        {
            AttackTLevel = 2;
        }
        if (Score >= 50 && Score < 75)
        {
            AttackTLevel = 3;
        }
        if (Score >= 75 && Score < 90)
        {
            AttackTLevel = 4;
        }
        if (Score >= 90)
        {
            AttackTLevel = 5;
        }

        if (Score >= 25 && Score < 55)
        {
            AttackSLevel = 1;
        }
        if (Score >= 55 && Score < 105)
        {
            AttackSLevel = 2;
        }
        if (Score >= 105)
        {
            AttackSLevel = 3;
        }

        if (Score >= 120 && Score < 180)
        {
            AttackVLevel = 1;
        }
        if (Score >= 180 && Score < 220)
        {
            AttackVLevel = 2;
        }
        if (Score >= 220)
        {
            AttackVLevel = 3;
        }
    }

    /// <summary>
    /// This method acts only in trial mode, and FixedUpdate reapplies it on every step. For
    /// example, Score 30 passes both of the first two checks, so AttackTLevel ends at 2. Score 1200
    /// skips both checks, keeps its level for that step and is cut to 999.
    /// </summary>
    public void UpgradeAttachment()
    {
        //Generate
        if (Score < 50 && OnTrial == 1)
        {
            AttackTLevel = 1;
        }
        if (Score < 1000 && OnTrial == 1)
        {
            AttackTLevel = 2;
        }
        if (Score >= 999 && OnTrial == 1)
        {
            Score = 999;
        }
    }

    /// <summary>
    /// AddExp and AddExpCooldown are set again before the wait, so FixedUpdate starts no second
    /// award during the 0.05s. The award is 1 point, or 2 while AddDoubleExp is 1.
    /// </summary>
    IEnumerator AddExpACooldownVoid()
    {
        AddExp = 1f;
        AddExpCooldown = 1;
        if (AddDoubleExp == 0)
        {
            Score += 1;
        }
        if (AddDoubleExp == 1)
        {
            Score += 2;
        }
        yield return new WaitForSeconds(0.05f);
        AddExp = 0f;
        AddExpCooldown = 0;
    }

    /// <summary>
    /// Same pattern as AddExpACooldownVoid, with 2 points, or 4 when doubled.
    /// </summary>
    IEnumerator AddExpBCooldownVoid()
    {
        AddExp = 2f;
        AddExpCooldown = 1;
        if (AddDoubleExp == 0)
        {
            Score += 2;
        }
        if (AddDoubleExp == 1)
        {
            Score += 4;
        }
        yield return new WaitForSeconds(0.05f);
        AddExp = 0f;
        AddExpCooldown = 0;
    }

    /// <summary>
    /// Same pattern with 5 points, or 10 when doubled; for example, AddExp 3 with AddDoubleExp 1
    /// adds 10.
    /// </summary>
    IEnumerator AddExpCCooldownVoid()
    {
        AddExp = 3f;
        AddExpCooldown = 1;
        if (AddDoubleExp == 0)
        {
            Score += 5;
        }
        if (AddDoubleExp == 1)
        {
            Score += 10;
        }
        yield return new WaitForSeconds(0.05f);
        AddExp = 0f;
        AddExpCooldown = 0;
    }

    /// <summary>
    /// Doubles every experience award for the next 5 seconds.
    /// </summary>
    IEnumerator AddExpDoubleCooldownVoid()
    {
        AddDoubleExp = 1f;
        yield return new WaitForSeconds(5f);
        AddDoubleExp = 0f;
    }

    public void DeactiveShield()
    {
 
    }

    public void ActivateShield()
    {
        if (Input.GetKey("z"))
        {
            StartCoroutine(ShieldCooldownVoid());
        }
    }

    /// <summary>
    /// Every sound method swaps the clip on the one shared AudioSource and plays it, so starting
    /// any sound stops the one already playing.
    /// </summary>
    public void SoundAttackVoid()
    {
        audioSource.clip = soundAttack;
        audioSource.Play();
    }

    public void SoundColorVoid()
    {
        audioSource.clip = soundColor;
        audioSource.Play();
    }

    public void SoundSaveVoid()
    {
        audioSource.clip = soundSave;
        audioSource.Play();
    }

    public void SoundDefeatVoid()
    {
        audioSource.clip = soundDefeat;
        audioSource.Play();
    }

    public void SoundDamageVoid()
    {
        audioSource.clip = soundDamage;
        audioSource.Play();
    }

    public void SaveButton()
    {
        SoundSaveVoid();
    }

    /// <summary>
    /// HP is not limited here; CheckHP clamps it at 0 separately.
    /// </summary>
    public void DownHP()
    {
        HP -= 1;
        SoundDamageVoid();
    }

    public void CheckHP()
    {
        if (HP <= 0)
        {
            HP = 0;
        }
    }

    public IEnumerator ShieldCooldownVoid()
    {
        yield return new WaitForSeconds(2f);
    }



    /// <summary>
    /// Waits 0.5s, plays the defeat sound, then loads the Menu scene 3s after the start.
    /// </summary>
    public IEnumerator GoMainMenu()
    {
        yield return new WaitForSeconds(0.5f);
        SoundDefeatVoid();
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Subtracts 50 and holds DownScore at 3 for 0.1s. Score can drop below 0 until FixedUpdate
    /// clamps it. DownScoreBVoid does the same with 120.
    /// </summary>
    public IEnumerator DownScoreAVoid()
    {
        Score -= 50;
        DownScore = 3;
        yield return new WaitForSeconds(0.1f);
        DownScore = 0;
    }

    public IEnumerator DownScoreBVoid()
    {
        Score -= 120;
        DownScore = 3;
        yield return new WaitForSeconds(0.1f);
        DownScore = 0;
    }

    /// <summary>
    /// The three waits add up to 6.5s. ExitPanel is then 1 for 0.1s, and the Menu scene loads 8.1s
    /// after the start.
    /// </summary>
    public IEnumerator ClearedGameVoid()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(3f);
        yield return new WaitForSeconds(3f);
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Tints the sprite by slot. Group 0 slots 0–4 give standard red, dark red, green, blue and
    /// yellow; group 1 slots 0–3 give cyan, lime, violet and orange. Any other pair leaves the
    /// color unchanged.
    /// </summary>
    public void PlayerColor()
    {
        Color colorA = new Color(0.41568628f, 0f, 0f, 1f); //Red 
        Color colorB = new Color(0.9725490f, 0.7294118f, 0.043137256f, 1f); //Yellow
        Color colorC = new Color(0.05882353f, 0.44705883f, 0.039215688f, 1f); //Green
        Color colorD = new Color(0.08627451f, 0.12941177f, 0.62352943f, 1f); //Blue P
        Color colorE = new Color(0.43529412f, 0.16078432f, 0.5568628f, 1f); //Violet P
        Color colorF = new Color(0.6901961f, 0.9254902f, 0.42352942f, 1f); //Lime
        Color colorG = new Color(0.61960787f, 0.827451f, 0.8666667f, 1f); //Cian
        Color colorH = new Color(1f, 0.38039216f, 0f, 1f); //Orange
        Color StandardColor = new Color(1f, 0f, 0f, 1f); //Red Standard

        if (SelectedColor == 0 && Colors == 0)
        {
            spriteRenderer.color = StandardColor;
        }

        if (SelectedColor == 1 && Colors == 0)
        {
            spriteRenderer.color = colorA;
        }
        if (SelectedColor == 2 && Colors == 0)
        {
            spriteRenderer.color = colorC;
        }

        if (SelectedColor == 3 && Colors == 0)
        {
            spriteRenderer.color = colorD;
        }

        if (SelectedColor == 4 && Colors == 0)
        {
            spriteRenderer.color = colorB;
        }

        //

        if (SelectedColor == 0 && Colors == 1)
        {
            spriteRenderer.color = colorG;
        }

        if (SelectedColor == 1 && Colors == 1)
        {
            spriteRenderer.color = colorF;
        }
        if (SelectedColor == 2 && Colors == 1)
        {
            spriteRenderer.color = colorE;
        }

        if (SelectedColor == 3 && Colors == 1)
        {
            spriteRenderer.color = colorH;
        }
    }

    public void AddScoreVoid()
    {
    }

    public void MenuButton()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Three keys change the slot: c steps forward in group 0 and wraps past 4, v steps forward in
    /// group 1 and wraps past 3, and b jumps to group 0 slot 4. The index is kept when the group
    /// changes, so from group 0 slot 2 a press of v gives group 1 slot 3, and from slot 4 it gives
    /// 5, which wraps to 0. Each key needs AttackCooldown 0, which AttackingCooldownVoid sets to 1
    /// at once, so only one key is taken per 0.1s.
    /// </summary>
    public void SelectColor()
    {
        if (Input.GetKeyDown("c") && AttackCooldown == 0)
        {
            Colors = 0;
            SelectedColor++;
            StartCoroutine(AttackingCooldownVoid());
            SoundColorVoid();
        }

        if (SelectedColor > 4 && Colors == 0)
        {
            SelectedColor = 0;
        }

        if (SelectedColor == 0 && Colors == 0)
        {
            CuadroSelect.position = CuadroSelectPosA.position;
        }

        if (SelectedColor == 1 && Colors == 0)
        {
            CuadroSelect.position = CuadroSelectPosB.position;
        }

        if (SelectedColor == 2 && Colors == 0)
        {
            CuadroSelect.position = CuadroSelectPosC.position;
        }

        if (SelectedColor == 3 && Colors == 0)
        {
            CuadroSelect.position = CuadroSelectPosD.position;
        }

        if (SelectedColor == 4 && Colors == 0)
        {
            CuadroSelect.position = CuadroSelectPosE.position;
        }

        //

        if (Input.GetKeyDown("v") && AttackCooldown == 0)
        {
            Colors = 1;
            SelectedColor++;
            StartCoroutine(AttackingCooldownVoid());
            SoundColorVoid();
        }

        if (SelectedColor > 3 && Colors == 1)
        {
            SelectedColor = 0;
        }

        if (SelectedColor == 0 && Colors == 1)
        {
            CuadroSelect.position = CuadroSelectPosF.position;
        }

        if (SelectedColor == 1 && Colors == 1)
        {
            CuadroSelect.position = CuadroSelectPosG.position;
        }

        if (SelectedColor == 2 && Colors == 1)
        {
            CuadroSelect.position = CuadroSelectPosH.position;
        }

        if (SelectedColor == 3 && Colors == 1)
        {
            CuadroSelect.position = CuadroSelectPosI.position;
        }

        // b is checked last, so its slot 4 highlight (CuadroSelectPosE) is placed on the next
        // frame.
        if (Input.GetKeyDown("b") && AttackCooldown == 0)
        {
            Colors = 0;
            SelectedColor = 4;
            StartCoroutine(AttackingCooldownVoid());
            SoundColorVoid();
        }
    }

    /// <summary>
    /// Firing needs every gate open: Attacking false (0.5s after each shot), AttackCooldown 0 (0.1s
    /// after a color change), no knockback and no show attack. Holding x therefore fires about once
    /// every 0.5s.
    /// </summary>
    public void Attack()
    {
        if (Input.GetKey("x") && Attacking == false && AttackCooldown == 0 && KnockBack == false && Showing == false)
        {
            Attacking = true;
            SpawnBulletVoid();
            StartCoroutine(AttackCooldownVoid());
            SoundAttackVoid();
        }
    }

    /// <summary>
    /// Showing stays true and ShowCooldown stays 1 for about 3.05s, the length of
    /// ShowAttackCooldownVoid, and Attack is blocked for that time.
    /// </summary>
    public void ShowAttack()
    {
        if (Input.GetKey("z") && Showing == false && ShowCooldown == 0)
        {
            Showing = true;
            ShowAttackVoid();
            StartCoroutine(ShowAttackCooldownVoid());
        }
    }

    /// <summary>
    /// Spawns one prefab at spawnBullet, which the Move methods place on the faced side. Group 0
    /// maps slot 4 to P, 0 to T, 1 to S, 2 to V and 3 to C; group 1 maps 0–3 to cyan, lime, violet
    /// and orange. S and V spawn only when their level is above 0; otherwise nothing spawns,
    /// although Attack still starts its cooldown and plays its sound.
    /// </summary>
    public void SpawnBulletVoid()
    {
        if (SelectedColor == 4 && Colors == 0)
        {
            Instantiate(AttackPPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 0 && Colors == 0)
        {
            Instantiate(AttackTPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 1 && Colors == 0 && AttackSLevel > 0)
        {
            Instantiate(AttackSPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 2 && Colors == 0 && AttackVLevel > 0)
        {
            Instantiate(AttackVPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 3 && Colors == 0)
        {
            Instantiate(AttackCPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        //

        if (SelectedColor == 0 && Colors == 1)
        {
            Instantiate(BulletCianPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 1 && Colors == 1)
        {
            Instantiate(BulletLimaPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 2 && Colors == 1)
        {
            Instantiate(BulletVioletPrefab, spawnBullet.position, spawnBullet.rotation);
        }

        if (SelectedColor == 3 && Colors == 1)
        {
            Instantiate(BulletOrangePrefab, spawnBullet.position, spawnBullet.rotation);
        }
    }

    /// <summary>
    /// Only slots 0–2 of group 0 show an object, play the attack sound and start the fade. Slots 3
    /// and 4 only set Showed to 2, and group 1 changes nothing.
    /// </summary>
    public void ShowAttackVoid()
    {
        if (SelectedColor == 4 && Colors == 0)
        {
            Showed = 2;
        }
        if (SelectedColor == 0 && Colors == 0)
        {
            Showed = 3;
            TPrefab.SetActive(true);
            SoundAttackVoid();
            StartCoroutine(ChangeColorShowAttack());
        }
        if (SelectedColor == 1 && Colors == 0 && AttackSLevel > 0)
        {
            Showed = 4;
            SPrefab.SetActive(true);
            SoundAttackVoid();
            StartCoroutine(ChangeColorShowAttack());
        }
        if (SelectedColor == 2 && Colors == 0 && AttackVLevel > 0)
        {
            Showed = 5;
            VPrefab.SetActive(true);
            SoundAttackVoid();
            StartCoroutine(ChangeColorShowAttack());
        }

        if (SelectedColor == 3 && Colors == 0)
        {
            Showed = 2; //Null
        }
    }

    /// <summary>
    /// The three show sprites start fully opaque and stay so for 2s, then lose about 0.2 alpha
    /// every 0.1s. They reach 0 at 2.4s, before ShowAttackCooldownVoid deactivates the objects at
    /// 2.55s.
    /// </summary>
    IEnumerator ChangeColorShowAttack()
    {
        Color NormalColor = new Color(1f, 1f, 1f, 1f);
        Color colorA = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorB = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorC = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorD = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorE = new Color(1, 1, 1, 0f);

        TSprite.color = NormalColor;
        SSprite.color = NormalColor;
        VSprite.color = NormalColor;


        yield return new WaitForSeconds(2f);
        TSprite.color = colorA;
        SSprite.color = colorA;
        VSprite.color = colorA;
        yield return new WaitForSeconds(0.1f);
        TSprite.color = colorB;
        SSprite.color = colorB;
        VSprite.color = colorB;
        yield return new WaitForSeconds(0.1f);
        TSprite.color = colorC;
        SSprite.color = colorC;
        VSprite.color = colorC;
        yield return new WaitForSeconds(0.1f);
        TSprite.color = colorD;
        SSprite.color = colorD;
        VSprite.color = colorD;
        yield return new WaitForSeconds(0.1f);
        TSprite.color = colorE;
        SSprite.color = colorE;
        VSprite.color = colorE;
    }

    /// <summary>
    /// Each of the four Move methods sets faceDirection, moves spawnBullet to that side's spawn
    /// point and leaves exactly one animator direction flag true.
    /// </summary>
    public void MoveUp()
    {
        faceDirection = 0;
        spawnBullet.position = spawnA.position;
        animator.SetBool("Up", true);
        animator.SetBool("Down", false);
        animator.SetBool("Left", false);
        animator.SetBool("Right", false);
    }

    public void MoveDown()
    {
        faceDirection = 2;
        spawnBullet.position = spawnB.position;
        animator.SetBool("Down", true);
        animator.SetBool("Up", false);
        animator.SetBool("Left", false);
        animator.SetBool("Right", false);
    }

    public void MoveLeft()
    {
        faceDirection = 1;
        spawnBullet.position = spawnC.position;
        animator.SetBool("Left", true);
        animator.SetBool("Up", false);
        animator.SetBool("Down", false);
        animator.SetBool("Right", false);
    }

    public void MoveRight()
    {
        faceDirection = 3;
        spawnBullet.position = spawnD.position;
        animator.SetBool("Right", true);
        animator.SetBool("Left", false);
        animator.SetBool("Up", false);
        animator.SetBool("Down", false);
    }

    /// <summary>
    /// Keys are checked in the order up, down, left, right. The first held key starts
    /// ButtonCooldownVoid, which sets ButtonCooldown to 1 at once, so only that key acts this frame
    /// and turning repeats at most every 0.1s.
    /// </summary>
    public void Move()
    {
        if (Input.GetKey("up") && ButtonCooldown == 0)
        {
            MoveUp();
            StartCoroutine(ButtonCooldownVoid());
        }

        if (Input.GetKey("down") && ButtonCooldown == 0)
        {
            MoveDown();
            StartCoroutine(ButtonCooldownVoid());
        }

        if (Input.GetKey("left") && ButtonCooldown == 0)
        {
            MoveLeft();
            StartCoroutine(ButtonCooldownVoid());
        }

        if (Input.GetKey("right") && ButtonCooldown == 0)
        {
            MoveRight();
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1;
        yield return new WaitForSeconds(0.1f);
        ButtonCooldown = 0;
    }

    IEnumerator AttackCooldownVoid()
    {
        Attacking = true;
        yield return new WaitForSeconds(0.5f);
        Attacking = false;
    }

    IEnumerator AttackingCooldownVoid()
    {
        AttackCooldown = 1;
        yield return new WaitForSeconds(0.1f);
        AttackCooldown = 0;
    }

    /// <summary>
    /// Showed drops to 2 after 0.05s, the objects hide at 2.55s, and Showing, ShowCooldown and
    /// Showed reset at 3.05s.
    /// </summary>
    IEnumerator ShowAttackCooldownVoid()
    {
        ShowCooldown = 1;
        yield return new WaitForSeconds(0.05f);

        Showed = 2;

        yield return new WaitForSeconds(2.5f);
        TPrefab.SetActive(false);
        SPrefab.SetActive(false);
        VPrefab.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Showing = false;
        ShowCooldown = 0;

        Showed = 0;
    }

    /// <summary>
    /// KnockBack blocks input for the first 0.5s, while OnKnockBack stays true for 2.5s in total.
    /// </summary>
    IEnumerator KnockBackCooldownVoid()
    {
        OnKnockBack = true;
        KnockBack = true;
        yield return new WaitForSeconds(0.5f);
        KnockBack = false;
        yield return new WaitForSeconds(2f);
        OnKnockBack = false;
    }

    /// <summary>
    /// Tints the sprite through three semi-transparent warm colors over 0.5s and ends at opaque
    /// white.
    /// </summary>
    IEnumerator ChangeColorIdle()
    {
        Color colorA = new Color(1f, 0.5058824f, 0f, 0.5882353f); //Blue >> Orange >> White
        Color colorB = new Color(1f, 0.6666667f, 0.03529412f, 0.7058824f);
        Color colorC = new Color(1f, 0.8666667f, 0.59607846f, 0.78431374f);
        Color standardColor = new Color(1f, 1f, 1f, 1f);
        spriteRenderer.color = colorA;
        yield return new WaitForSeconds(0.25f); 
        spriteRenderer.color = colorB;
        yield return new WaitForSeconds(0.15f);
        spriteRenderer.color = colorC;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = standardColor;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
    }
}
