/*
 * Runs one stage scene: every FixedUpdate it redraws the BS, AttackP, MPlp and music volume bars
 * from current values, sets the grade text from MPlp, and handles keys and button cooldowns.
 * BSAmount, AttackP, OnAP, GradeLevel and OnLevel are static fields shared with other scripts, so
 * this class reads them at each tick rather than being called with new values. While
 * PlayerScript.AddExp is nonzero, a random expression model is shown and MPlp moves by that
 * model's amount, at most once per 2 s. Once BSAmount reaches maxValue, ClearLevel plays a timed
 * sequence and then loads the scene picked by maxValue. Short coroutines act as cooldowns and
 * pulses by setting a float to 1 and back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-level MonoBehaviour whose Inspector value of maxValue picks the level number, whether the
/// spawn model is randomized, and which scene follows.
/// </summary>
public class StageScript : MonoBehaviour
{
    public GameObject ModelUp;
    public GameObject ModelDown;
    public GameObject ModelRight;
    public GameObject ModelLeft;
    public Image BSImageBarr;
    /// <summary>
    /// Must be set in the Inspector to exactly 28, 40, 58, 85 or 99, because ShowLevelVoid and
    /// LoadStageVoid compare it with ==; any other value sets no level and loads no scene, though
    /// the BS bar still fills against it.
    /// </summary>
    public float maxValue;
    /// <summary>
    /// Copy of BSAmount refreshed each tick; the clear check compares this copy, not the static,
    /// against maxValue.
    /// </summary>
    public float actualValue;
    public float actualState;
    public float speed = 2.0f;
    public Image AttackPImageBarr;
    public float APmaxValue;
    public float APactualValue;
    public float APactualState;
    public float actualMPlpState;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start does not reset it, so the AP bar of
    /// a new stage starts from whatever was left. FixedUpdate drains it by 0.1 every 0.1 s while
    /// positive and clamps it at 0.
    /// </summary>
    public static float AttackP;
    public float AttackPfloat;
    /// <summary>
    /// Static and only read here; Start zeroes it so each stage begins with an empty BS bar.
    /// </summary>
    public static float BSAmount;
    public float BSAmountfloat;
    public float fillSpeed = 2.0f;
    /// <summary>
    /// Set to 1 while a drain step waits out its 0.1 s, so FixedUpdate starts only one drain at a
    /// time.
    /// </summary>
    public float DownAttackP;
    /// <summary>
    /// Selects the AP bar maximum: 0 gives 2, 1 gives 5, and any other value leaves APmaxValue as
    /// it was.
    /// </summary>
    public static float OnAP;
    public float OnAPfloat;
    public float ChangeValue;

    //FEx
    public GameObject ModelFace;
    public GameObject ModelFEx01;
    public GameObject ModelFEx02;
    public GameObject ModelFEx03;
    public GameObject ModelFEx04;
    public GameObject ModelFEx05;
    public GameObject ModelFEx06;
    public GameObject ModelFEx07;
    public GameObject ModelFEx08;
    public GameObject ModelFEx09;
    public GameObject ModelFEx010;
    public GameObject ModelFEx011;
    public GameObject ModelFEx012;
    public GameObject ModelFEx013;
    public GameObject ModelFEx014;
    public GameObject ModelFEx015;
    public GameObject ModelFEx016;
    public GameObject ModelFEx017;
    public GameObject ModelFEx018;
    public GameObject ModelFEx019;
    public GameObject ModelFEx020;
    public GameObject ModelFExRopeA;
    public GameObject ModelFExRopeB;
    public GameObject ModelFExRopefull;
    public GameObject ModelFExGBall;
    public GameObject ModelFExGBallB;
    public int RandomModelFEx;
    /// <summary>
    /// Only the Length is read; it sets how many indexes SetModelFEx can draw. Indexes 0 to 19 each
    /// match one model, so a longer array allows draws that hide all of them.
    /// </summary>
    public float[] RandomState;

    /// <summary>
    /// Shared by SaveButton, StoreButton and MenuButton, so a press on any one of them blocks all
    /// three for 0.2 s.
    /// </summary>
    public float ButtonCooldown;

    //Store
    public GameObject PanelStore;
    public GameObject SUnavaliable;
    public GameObject VUnavaliable;

    /// <summary>
    /// Kept between -50 and maxMPlp by FixedUpdate and reset to 0 in Start; it drives the grade,
    /// the MPlp bar and the number text.
    /// </summary>
    public float MPlp; 
    public float maxMPlp;
    /// <summary>
    /// 1 during the 2 s after an MPlp change, which blocks further changes from SetModelFEx.
    /// </summary>
    public float MPlpCooldown;
    public Image MPlpImageBarr;
    public static float GradeLevel;
    public Text GradeLevelText;
    public Text MPlpCifra;
    public int RandomSpawn;
    /// <summary>
    /// Only the Length is read, as the number of spawn choices in SetRandomSpawn.
    /// </summary>
    public float[] RandomModel;

    //Sound
    public AudioSource audioSource;
    public AudioClip soundStage;
    public float musicVolume;
    /// <summary>
    /// 1 during the 0.2 s after a volume step, limiting held keys to one step per 0.2 s.
    /// </summary>
    public float VolumeCooldown;
    public Image MusicVolumeImageBarr;
    public float MaxVolume;
    public float MusicState;

    //Text
    public GameObject ShowText;

    /// <summary>
    /// Static level number set from maxValue in ShowLevelVoid; ClearLevel reads it to skip the save
    /// pulse on level 5.
    /// </summary>
    public static float OnLevel;

    public float ClearLevelCooldown;

    /// <summary>
    /// Awake runs before Start, so the stage begins with only ModelFace visible and the clip
    /// already playing; Start then sets its volume.
    /// </summary>
    void Awake()
    {
        DeactiveModelFEx();
        PlaySoundVoid();
    }

    // Start is called before the first frame update
    void Start()
    {
        // BSAmount is static and would otherwise carry the finished stage's full amount into this
        // scene and trigger an immediate clear.
        BSAmount = 0;
        ClearLevelCooldown = 0;

        // Must run before any clear so that ClearLevel sees this stage's OnLevel rather than the
        // previous scene's.
        ShowLevelVoid();

        ShowText.SetActive(false);

        MaxVolume = 1.0f;
        MusicState = 1.0f;
        VolumeCooldown = 0.0f;

        // The volume comes from GameStatusScript so that it survives scene loads. The assignment
        // after the two checks below then applies it directly, whatever they did.
        musicVolume = GameStatusScript.MusicVolume;
        if (musicVolume == 0.0f)
        {
            MuteVolumeVoid();
        }
        
        if (musicVolume == 1.0f)
        {
            SoundVolumeVoid();
        }

        audioSource.volume = musicVolume;

        // Only the final stage (maxValue 99) randomizes which of the four direction models is
        // shown; on other stages they keep their scene setup.
        if (maxValue == 99.0f)
        {
            SetRandomSpawn();
        }

        GradeLevel = 0;

        MPlpCooldown = 0;
        MPlp = 0;
        ChangeValue = 0;

        DownAttackP = 0;
        BSAmountfloat = BSAmount;
        AttackPfloat = AttackP;
        actualValue = BSAmount;
        actualState = 1.0f;

        //for AP
        if (OnAP == 0)
        {
            APmaxValue = 2;
        }
        if (OnAP == 1)
        {
            APmaxValue = 5;
        }
        // AttackP is not reset on scene load, so the AP bar opens at the carried-over value.
        APactualValue = AttackP;
        APactualState = 1.0f;


        //for BS
        // Calculate the fill amount of the foreground image
        BSImageBarr.fillAmount = actualValue / maxValue;
        // Get the actual percentage value
        actualState = BSImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshBS(actualValue / maxValue);

        //for AP
        // Calculate the fill amount of the foreground image
        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        // Get the actual percentage value
        APactualState = AttackPImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshAP(APactualValue / APmaxValue);
    }

    /// <summary>
    /// Runs on the physics timestep, so every drain, clamp and cooldown check here happens once per
    /// physics tick rather than once per frame.
    /// </summary>
    void FixedUpdate()
    {
        // Both this copy and the number text are taken before the clamp below, so they show MPlp
        // as SetModelFEx left it on the previous tick.
        PlayerScript.GradeCifraCP = MPlp;

        SetVolumeVoid();

        MPlpCifra.text = MPlp.ToString();

        // The grade is also worked out before the clamp; since MPlp only moves in steps of at most
        // 95, the grade band rarely differs.
        GradeLevelVoid();
        // The floor of -50 is reached, for example, by an index 0 draw (-50) at MPlp 0; the
        // ceiling is the Inspector value maxMPlp.
        if (MPlp <= -50) MPlp = -50;
        if (MPlp >= maxMPlp) MPlp = maxMPlp;
        
        // SetModelFEx draws a new random face on every tick while AddExp stays nonzero, but MPlp
        // only moves when its 2 s cooldown is clear.
        if(PlayerScript.AddExp != 0)
        {
            SetModelFEx();
        }
        OnAPfloat = OnAP;
        BSAmountfloat = BSAmount;
        AttackPfloat = AttackP;
        // The AP bar fill is AttackP divided by APmaxValue: with AttackP 1.0 it is 0.5 when OnAP
        // is 0 (max 2) and 0.2 when OnAP is 1 (max 5). The BS bar is BSAmount over maxValue, so on
        // level 1 a BSAmount of 14 gives 14 / 28 = 0.5.
        APactualValue = AttackPfloat;


        //for AP
        if (OnAP == 0)
        {
            APmaxValue = 2;
        }
        if (OnAP == 1)
        {
            APmaxValue = 5;
        }

        // Calculate the fill amount of the foreground image
        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        // Get the actual percentage value
        APactualState = AttackPImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshAP(APactualValue / APmaxValue);

        //for BS
        actualValue = BSAmount;
        // Calculate the fill amount of the foreground image
        BSImageBarr.fillAmount = actualValue / maxValue;
        // Get the actual percentage value
        actualState = BSImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshBS(actualValue / maxValue);

        //MPlp
        // Calculate the fill amount of the foreground image
        MPlpImageBarr.fillAmount = MPlp / maxMPlp;
        // Get the actual percentage value
        actualMPlpState = MPlpImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        MPlpImageBarr.fillAmount = Mathf.MoveTowards(MPlpImageBarr.fillAmount, actualMPlpState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshMPlp(MPlp / maxMPlp);

        //for AP
        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        // Get the actual percentage value
        APactualState = AttackPImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshAP(APactualValue / APmaxValue);

        // MaxVolume is 1, so the bar fill equals the volume itself, e.g. 0.7 fills 70 percent. For
        // the MPlp bar above, Image.fillAmount is held between 0 and 1, so a negative MPlp shows
        // an empty bar.
        MusicVolumeImageBarr.fillAmount = musicVolume / MaxVolume;
        // Get the actual percentage value
        MusicState = MusicVolumeImageBarr.fillAmount;
        // Smoothly interpolate the fill amount over time
        MusicVolumeImageBarr.fillAmount = Mathf.MoveTowards(MusicVolumeImageBarr.fillAmount, MusicState, Time.deltaTime * speed);
        // Update the actual percentage value
        RefreshMusicVolume(musicVolume / MaxVolume);

        // Check if you want to update the fill amount smoothly
        if (BSImageBarr.fillAmount != actualState)
        {
            // Smoothly interpolate the fill amount over time
            BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * fillSpeed);
        }

        // Check if you want to update the fill amount smoothly
        if (AttackPImageBarr.fillAmount != APactualState)
        {
            // Smoothly interpolate the fill amount over time
            AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * fillSpeed);
        }

        // Check if you want to update the fill amount smoothly
        if (MPlpImageBarr.fillAmount != actualMPlpState)
        {
            // Smoothly interpolate the fill amount over time
            MPlpImageBarr.fillAmount = Mathf.MoveTowards(MPlpImageBarr.fillAmount, actualMPlpState, Time.deltaTime * fillSpeed);
        }

        // Check if you want to update the fill amount smoothly
        if (MusicVolumeImageBarr.fillAmount != MusicState)
        {
            // Smoothly interpolate the fill amount over time
            MusicVolumeImageBarr.fillAmount = Mathf.MoveTowards(MusicVolumeImageBarr.fillAmount, MusicState, Time.deltaTime * fillSpeed);
        }

        // StartCoroutine runs AttackPDurationVoid up to its first yield at once, so DownAttackP is
        // 1 before the next tick. One 0.1 step per 0.1 s drains about 1 per second, so an AttackP
        // of 2 empties in about 2 s.
        if (APactualValue > 0 && DownAttackP == 0)
        {
            StartCoroutine(AttackPDurationVoid());
        }

        // Repeated float subtraction can leave AttackP just under 0, e.g. 0.05 - 0.1 = -0.05, so
        // it is pinned to 0 here.
        if (AttackP <= 0)
        {
            AttackP = 0;
        }


        // ClearLevelCooldown gates the clear sequence. ClearLevel sets it to 1 as it starts and back
        // to 0 just before loading the next scene.
        if (actualValue >= maxValue && ClearLevelCooldown == 0.0f)
        {
            // On level 1 this fires once BSAmount reaches 28; ClearLevel sets the cooldown to 1
            // before its first yield, so no second clear starts on the next tick.
            StartCoroutine(ClearLevel());
        }

        // The S and V overlays show only while the matching PlayerScript level is exactly 0.
        if (PlayerScript.AttackSLevel == 0.0f)
        {
            SUnavaliable.SetActive(true);
        }
        else
        {
            SUnavaliable.SetActive(false);
        }

        if (PlayerScript.AttackVLevel == 0.0f)
        {
            VUnavaliable.SetActive(true);
        }
        else
        {
            VUnavaliable.SetActive(false);
        }

        // ShowText appears only once BSAmount is strictly above 2, so an amount of exactly 2 keeps
        // it hidden.
        if (BSAmount > 2.0f)
        {
            ShowText.SetActive(true);
        }
        else
        {
            ShowText.SetActive(false);
        }
    }


    /// <summary>
    /// Maps the five allowed maxValue settings to levels 1 to 5, e.g. 58 gives OnLevel 3. Other
    /// values leave OnLevel as it was, because the static keeps its value from the previous scene.
    /// </summary>
    public void ShowLevelVoid()
    {
        if (maxValue == 28.0f)
        {
            OnLevel = 1.0f;
        }

        if (maxValue == 40.0f)
        {
            OnLevel = 2.0f;
        }

        if (maxValue == 58.0f)
        {
            OnLevel = 3.0f;
        }

        if (maxValue == 85.0f)
        {
            OnLevel = 4.0f;
        }

        if (maxValue == 99.0f)
        {
            OnLevel = 5.0f;
        }
    }

    /// <summary>
    /// Each accepted key press moves the volume by 0.1 and is clamped to 0 to 1, e.g. 0.95 + 0.1 =
    /// 1.05 becomes 1.0. The result is written to the AudioSource and to GameStatusScript every
    /// tick, so the next scene's Start reads the latest value.
    /// </summary>
    public void SetVolumeVoid()
    {
        if (Input.GetKey("g"))
        {
            if (VolumeCooldown == 0)
            {
                musicVolume += 0.1f;

                StartCoroutine(VolumeCooldownVoid());
            }
        }

        if (musicVolume > 1.0f)
        {
            musicVolume = 1.0f;
        }

        // If g and f are held on the same tick, g starts the cooldown first and VolumeCooldown is
        // already 1 here, so only the increase applies.
        if (Input.GetKey("f"))
        {
            if (VolumeCooldown == 0)
            {
                musicVolume -= 0.1f;

                StartCoroutine(VolumeCooldownVoid());
            }
        }

        if (musicVolume < 0.0f)
        {
            musicVolume = 0.0f;
        }

        audioSource.volume = musicVolume;
        GameStatusScript.MusicVolume = musicVolume;
    }

    /// <summary>
    /// With a 0.2 s wait, holding a key takes 10 steps, about 2 s, to go from 0 to 1.
    /// </summary>
    IEnumerator VolumeCooldownVoid()
    {
        VolumeCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        VolumeCooldown = 0;
    }

    /// <summary>
    /// Called from Awake, so the stage clip is playing before Start applies the saved volume.
    /// </summary>
    public void PlaySoundVoid()
    {
        audioSource.clip = soundStage;
        audioSource.Play();
    }

    /// <summary>
    /// Start calls this and SoundVolumeVoid for the two end values, but then sets the volume
    /// directly to musicVolume anyway.
    /// </summary>
    public void MuteVolumeVoid()
    {
        audioSource.volume = 0.0f;
    }

    public void SoundVolumeVoid()
    {
        audioSource.volume = 1.0f;
    }


    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so a 4-entry RandomModel draws 0
    /// to 3 and exactly one model is shown: 0 Left, 1 Up, 2 Right, 3 Down. An empty array makes
    /// both bounds 0, which returns 0 and shows Left.
    /// </summary>
    public void SetRandomSpawn()
    {
        int spawnIndex = Random.Range(0, RandomModel.Length);

        if (spawnIndex == 0)
        {
            ModelLeft.SetActive(true);
        }
        else
        {
            ModelLeft.SetActive(false);
        }

        if (spawnIndex == 1)
        {
            ModelUp.SetActive(true);
        }
        else
        {
            ModelUp.SetActive(false);
        }

        if (spawnIndex == 2)
        {
            ModelRight.SetActive(true);
        }
        else
        {
            ModelRight.SetActive(false);
        }

        if (spawnIndex == 3)
        {
            ModelDown.SetActive(true);
        }
        else
        {
            ModelDown.SetActive(false);
        }
    }


    /// <summary>
    /// The bands do not overlap, so exactly one branch sets the grade: at most 0 is E (-1), below
    /// 300 D (0), below 420 C (1), below 570 B (2), below 700 A (3), below 820 S (4), and from 820
    /// S+ (5). For example, MPlp 450 gives Grade B and GradeLevel 2.
    /// </summary>
    public void GradeLevelVoid()
    {
        if(MPlp <= 0.0f)
        {
            GradeLevel = -1.0f;
            GradeLevelText.text = "Grade E";
        }

        if (MPlp < 300.0f && MPlp > 0.0f)
        {
            GradeLevel = 0.0f;
            GradeLevelText.text = "Grade D";
        }

        if(MPlp >= 300.0f && MPlp < 420.0f)
        {
            GradeLevel = 1.0f;
            GradeLevelText.text = "Grade C";
        }

        if(MPlp >= 420.0f && MPlp < 570.0f)
        {
            GradeLevel = 2.0f;
            GradeLevelText.text = "Grade B";
        }

        if (MPlp >= 570.0f && MPlp < 700.0f)
        {
            GradeLevel = 3.0f;
            GradeLevelText.text = "Grade A";
        }


        if (MPlp >= 700.0f && MPlp < 820.0f)
        {
            GradeLevel = 4.0f;
            GradeLevelText.text = "Grade S";
        }


        if (MPlp >= 820.0f)
        {
            GradeLevel = 5.0f;
            GradeLevelText.text = "Grade S+";
        }
    }

    /// <summary>
    /// Uses the same exact maxValue keys as ShowLevelVoid: levels 1 to 4 load the next lab scene
    /// and 99 loads the credits; any other value loads nothing.
    /// </summary>
    public void LoadStageVoid()
    {
        if(maxValue == 28.0f)
        {
            SceneManager.LoadScene("TheLab2");
        }

        if (maxValue == 40.0f)
        {
            SceneManager.LoadScene("TheLab3");
        }

        if (maxValue == 58.0f)
        {
            SceneManager.LoadScene("TheLab4");
        }

        if (maxValue == 85.0f)
        {
            SceneManager.LoadScene("TheLab5");
        }

        if (maxValue == 99.0f)
        {
            SceneManager.LoadScene("CreditScene");
        }

    }


    /// <summary>
    /// The waits add up to 3.8 s from the clear to the scene load. Shown and hidden flags are set
    /// as short pulses on PlayerScript and TransitionScript statics.
    /// </summary>
    IEnumerator ClearLevel()
    {
        ClearLevelCooldown = 1;
        // The final stage (OnLevel 5) gets no save pulse before moving to the credits scene.
        if (OnLevel < 5.0f)
        {
            GameStatusScript.SaveGame = 1;
        }

        yield return new WaitForSeconds(0.1f);
        GameStatusScript.SaveGame = 0;
        // ToEvent is left at 1 by this sequence; in this class only ClosePanelStore sets it back
        // to 0.
        PlayerScript.ToEvent = 1;
        yield return new WaitForSeconds(0.1f);
        PlayerScript.ShowClimaxPanel = 1;
        yield return new WaitForSeconds(2.0f);
        PlayerScript.ShowClimaxPanel = 0;
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);
        ClearLevelCooldown = 0;
        LoadStageVoid();
    }

    // Function to refresh the value of the image bar
    // Function to update the actual percentage value with a percentage value between 0 and 1
    public void RefreshAP(float APPercentage)
    {
        // Update the actual percentage value
        APactualState = APPercentage;
    }

    // Function to update the actual percentage value with a percentage value between 0 and 1
    public void RefreshBS(float BSPercentage)
    {
        // Update the actual percentage value
        actualState = BSPercentage;
    }

    /// <summary>
    /// Stores the MPlp bar target as a 0 to 1 fraction; the smoothing step near the end of
    /// FixedUpdate moves MPlpImageBarr toward it at fillSpeed.
    /// </summary>
    public void RefreshMPlp(float MPlpPercentage)
    {
        // Update the actual percentage value
        actualMPlpState = MPlpPercentage;
    }

    /// <summary>
    /// Stores the volume bar target; as MaxVolume is 1, this equals musicVolume.
    /// </summary>
    public void RefreshMusicVolume(float MusicVolumePercentage)
    {
        // Update the actual percentage value
        MusicState = MusicVolumePercentage;
    }

    /// <summary>
    /// One drain step: takes 0.1 off the static AttackP and holds DownAttackP at 1 for 0.1 s so
    /// FixedUpdate waits before the next step.
    /// </summary>
    IEnumerator AttackPDurationVoid()
    {
        AttackP -= 0.1f;
        DownAttackP = 1;
        yield return new WaitForSeconds(0.1f);
        DownAttackP = 0;
    }

    IEnumerator ChangeValueVoid()
    {
        ChangeValue = 1;
        yield return new WaitForSeconds(5f);
        ChangeValue = 0;
    }

    /// <summary>
    /// Leaves only the plain face shown. The rope and ball models are hidden here and SetModelFEx
    /// never turns them on again.
    /// </summary>
    public void DeactiveModelFEx()
    {
        ModelFace.SetActive(true);
        ModelFEx01.SetActive(false); 
        ModelFEx02.SetActive(false); 
        ModelFEx03.SetActive(false); 
        ModelFEx04.SetActive(false); 
        ModelFEx05.SetActive(false); 
        ModelFEx06.SetActive(false); 
        ModelFEx07.SetActive(false); 
        ModelFEx08.SetActive(false); 
        ModelFEx09.SetActive(false); 
        ModelFEx010.SetActive(false); 
        ModelFEx011.SetActive(false); 
        ModelFEx012.SetActive(false); 
        ModelFEx013.SetActive(false); 
        ModelFEx014.SetActive(false); 
        ModelFEx015.SetActive(false); 
        ModelFEx016.SetActive(false); 
        ModelFEx017.SetActive(false); 
        ModelFEx018.SetActive(false); 
        ModelFEx019.SetActive(false); 
        ModelFEx020.SetActive(false);
        ModelFExRopeA.SetActive(false);
        ModelFExRopeB.SetActive(false);
        ModelFExRopefull.SetActive(false);
        ModelFExGBall.SetActive(false);
        ModelFExGBallB.SetActive(false);
    }

    /// <summary>
    /// Draws one index from the length of RandomState, shows the matching model and hides the other
    /// 19 numbered models. Index 0 maps to ModelFEx020 and index n to ModelFExn for 1 to 19. For
    /// example, a draw of 18 shows ModelFEx018 and, if the cooldown is clear, adds 95 to MPlp.
    /// </summary>
    public void SetModelFEx()
    {
        int modelIndex = Random.Range(0, RandomState.Length);

        if (modelIndex == 0)
        {
            ModelFEx020.SetActive(true);
            // A draw during the 2 s cooldown still changes the shown face but leaves MPlp
            // unchanged, so a burst of AddExp ticks applies only its first draw's amount.
            if (MPlpCooldown == 0)
            {
                MPlp -=50;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx020.SetActive(false);
        }

        if (modelIndex == 1)
        {
            ModelFEx01.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp -= 10;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx01.SetActive(false);
        }

        if (modelIndex == 2)
        {
            ModelFEx02.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 1;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx02.SetActive(false);
        }

        if (modelIndex == 3)
        {
            ModelFEx03.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 6;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx03.SetActive(false);
        }

        if (modelIndex == 4)
        {
            ModelFEx04.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 15;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx04.SetActive(false);
        }

        if (modelIndex == 5)
        {
            ModelFEx05.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp -= 2;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx05.SetActive(false);
        }

        if (modelIndex == 6)
        {
            ModelFEx06.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 25;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx06.SetActive(false);
        }

        if (modelIndex == 7)
        {
            ModelFEx07.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=45;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx07.SetActive(false);
        }

        if (modelIndex == 8)
        {
            ModelFEx08.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 50;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx08.SetActive(false);
        }

        if (modelIndex == 9)
        {
            ModelFEx09.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=15;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx09.SetActive(false);
        }

        if (modelIndex == 10)
        {
            ModelFEx010.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 60;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx010.SetActive(false);
        }

        if (modelIndex == 11)
        {
            ModelFEx011.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 10;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx011.SetActive(false);
        }

        if (modelIndex == 12)
        {
            ModelFEx012.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 12;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx012.SetActive(false);
        }

        if (modelIndex == 13)
        {
            ModelFEx013.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=50;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx013.SetActive(false);
        }

        if (modelIndex == 14)
        {
            ModelFEx014.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=35;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx014.SetActive(false);
        }

        if (modelIndex == 15)
        {
            ModelFEx015.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=85;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx015.SetActive(false);
        }

        if (modelIndex == 16)
        {
            ModelFEx016.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=2;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx016.SetActive(false);
        }

        if (modelIndex == 17)
        {
            ModelFEx017.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=3;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx017.SetActive(false);
        }

        if (modelIndex == 18)
        {
            ModelFEx018.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp +=95;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx018.SetActive(false);
        }

        if (modelIndex == 19)
        {
            ModelFEx019.SetActive(true);
            if (MPlpCooldown == 0)
            {
                MPlp += 75;
                StartCoroutine(MPlpCooldownVoid());
            }
        }
        else
        {
            ModelFEx019.SetActive(false);
        }
    }

    /// <summary>
    /// Blocks further MPlp changes for 2 s after each one.
    /// </summary>
    IEnumerator MPlpCooldownVoid()
    {
        MPlpCooldown = 1;
        yield return new WaitForSeconds(2.0f);
        MPlpCooldown = 0;
    }

    /// <summary>
    /// Save is only a pulse on GameStatusScript.SaveGame; the same pulse is raised by ClearLevel
    /// before levels 1 to 4 advance.
    /// </summary>
    public void SaveButton()
    {
        if(ButtonCooldown == 0.0f)
        {
            StartCoroutine(SavingGame());
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    /// <summary>
    /// The panel opens 0.1 s after the press, and ToEvent is set to 1 at the same time.
    /// </summary>
    public void StoreButton()
    {
        if (ButtonCooldown == 0.0f)
        {
            StartCoroutine(OpenPanelStore());
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    public void MenuButton()
    {
        if (ButtonCooldown == 0.0f)
        {
            StartCoroutine(BackToMenu());
            StartCoroutine(ButtonCooldownVoid());
        }
    }

    /// <summary>
    /// Not gated by ButtonCooldown; Application.Quit has no effect when running in the Editor.
    /// </summary>
    public void ExitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Reverses OpenPanelStore by hiding the panel and clearing ToEvent.
    /// </summary>
    public void ClosePanelStore()
    {
        PanelStore.SetActive(false);
        PlayerScript.ToEvent = 0;
    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Keeps SaveGame at 1 for 0.1 s, then clears it so it does not stay raised.
    /// </summary>
    IEnumerator SavingGame()
    {
        GameStatusScript.SaveGame = 1;
        yield return new WaitForSeconds(0.1f);
        GameStatusScript.SaveGame = 0;
    }


    IEnumerator OpenPanelStore()
    {
        yield return new WaitForSeconds(0.1f);
        PanelStore.SetActive(true);
        PlayerScript.ToEvent = 1;
    }

    /// <summary>
    /// Uses the same ExitPanel pulse and 1.5 s wait as the end of ClearLevel before loading the
    /// main menu.
    /// </summary>
    IEnumerator BackToMenu()
    {
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);
        LoadSceneVoid();
    }

    /// <summary>
    /// A 0.2 s lockout that ignores repeated clicks on the three gated buttons.
    /// </summary>
    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        ButtonCooldown = 0;
    }
}
