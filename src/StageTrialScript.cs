/*
 * Runs one trial stage: it plays the stage music, shows the BS, AP, MPlp and music-volume bars,
 * and ends the stage once BSAmount reaches maxValue. Other scripts drive it through static fields:
 * BSAmount, AttackP and OnAP are read each physics step, and a nonzero PlayerScript.AddExp makes
 * it pick a random face overlay that shifts MPlp. Every FixedUpdate recomputes each bar's fill
 * from its value and maximum, drains AttackP and handles the g/f volume keys. Timing flags such as
 * DownAttackP, MPlpCooldown, VolumeCooldown and ClearLevelCooldown are set to 1 by coroutines and
 * cleared after a delay, so their actions repeat at a bounded rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class StageTrialScript : MonoBehaviour
{
    public GameObject ModelLeft;

    public Image BSImageBarr;
    /// <summary>
    /// Target BS amount for this stage; reaching it clears the stage, and ShowLevelVoid reads its
    /// exact value to set OnLevel.
    /// </summary>
    public float maxValue;
    public float actualValue;
    public float speed = 2f;
    public float actualState;

    public Image AttackPImageBarr;
    public float APmaxValue;
    public float APactualValue;
    public float fillSpeed = 2f;
    public float APactualState;

    public float actualMPlpState;

    /// <summary>
    /// Shared AP pool written by other scripts; this script drains it, clamps it at 0 and shows it
    /// against APmaxValue.
    /// </summary>
    public static float AttackP;
    public float AttackPfloat;

    public static float BSAmount;
    public float BSAmountfloat;

    public float DownAttackP;

    /// <summary>
    /// When 1 the AP bar maximum is 5, when 0 it is 2; any other value leaves APmaxValue as it was.
    /// </summary>
    public static float OnAP;
    public float OnAPfloat;

    public float ChangeValue;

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
    /// Only the length of this array is used: it sets how many indices SetModelFEx draws from.
    /// </summary>
    public float[] RandomState;

    public float ButtonCooldown;

    public GameObject PanelStore;

    public GameObject SUnavaliable;
    public GameObject VUnavaliable;

    /// <summary>
    /// Kept between -50 and maxMPlp each FixedUpdate, shown as text, copied to
    /// PlayerScript.GradeCifraCP and graded by GradeLevelVoid.
    /// </summary>
    public float MPlp;
    public float maxMPlp;
    public float MPlpCooldown;
    public Image MPlpImageBarr;

    public static float GradeLevel;
    public Text GradeLevelText;
    public Text MPlpCifra;

    public int RandomSpawn;
    public float[] RandomModel;

    public AudioSource audioSource;
    public AudioClip soundStage;
    public float musicVolume;
    public float VolumeCooldown;

    public Image MusicVolumeImageBarr;
    public float MaxVolume;
    public float MusicState;

    public GameObject ShowText;

    /// <summary>
    /// Static, so it keeps its last value when maxValue matches none of the amounts in
    /// ShowLevelVoid.
    /// </summary>
    public static float OnLevel;
    public float ClearLevelCooldown;

    /// <summary>
    /// Awake runs before Start, so the overlays are hidden and the stage clip is already playing
    /// when Start applies the saved volume.
    /// </summary>
    void Awake()
    {
        DeactiveModelFEx();
        PlaySoundVoid();
    }

    void Start()
    {
        PlayerScript.OnTrial = 1;

        SUnavaliable.SetActive(true);
        VUnavaliable.SetActive(true);

        // BSAmount is static and outlives scene loads; resetting it starts the stage with an empty
        // BS bar instead of the previous scene's value.
        BSAmount = 0;

        ClearLevelCooldown = 0;

        ShowLevelVoid();
        ShowText.SetActive(false);

        MaxVolume = 1;
        MusicState = 1;

        VolumeCooldown = 0;

        // The volume stored in GameStatusScript by SetVolumeVoid is reused, so a level set in one
        // stage carries into the next.
        musicVolume = GameStatusScript.MusicVolume;

        if(musicVolume == 0)
        {
            MuteVolumeVoid();
        }

        if(musicVolume == 1)
        {
            SoundVolumeVoid();
        }

        audioSource.volume = musicVolume;

        GradeLevel = 0;

        MPlpCooldown = 0;
        MPlp = 0;

        ChangeValue = 0;

        DownAttackP = 0;

        BSAmountfloat = BSAmount;

        AttackPfloat = AttackP;

        actualValue = BSAmount;
        actualState = 1f;

        if(OnAP == 0)
        {
            APmaxValue = 2f;
        }

        if(OnAP == 1)
        {
            APmaxValue = 5f;
        }

        APactualValue = AttackP;

        APactualState = 1f;

        // The bars are set once here so they show the right fill before the first FixedUpdate
        // runs.
        BSImageBarr.fillAmount = actualValue / maxValue;
        actualState = BSImageBarr.fillAmount;
        BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * speed);
        RefreshBS(actualValue / maxValue);

        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        APactualState = AttackPImageBarr.fillAmount;
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        RefreshAP(APactualValue / APmaxValue);
    }

    void FixedUpdate()
    {
        // Copied before the clamp below, so PlayerScript sees the value from before this step's
        // clamping.
        PlayerScript.GradeCifraCP = MPlp;

        SetVolumeVoid();

        MPlpCifra.text = MPlp.ToString();
        GradeLevelVoid();

        if(MPlp <= -50f)
        {
            MPlp = -50f;
        }

        if(MPlp >= maxMPlp)
        {
            MPlp = maxMPlp;
        }

        // SetModelFEx runs on every step while AddExp is nonzero, so the overlay is re-rolled each
        // step, though MPlp changes at most once per 2-second MPlpCooldown.
        if(PlayerScript.AddExp != 0)
        {
            SetModelFEx();
        }

        OnAPfloat = OnAP;

        BSAmountfloat = BSAmount;

        AttackPfloat = AttackP;

        APactualValue = AttackPfloat;

        if(OnAP == 0)
        {
            APmaxValue = 2f;
        }

        if(OnAP == 1)
        {
            APmaxValue = 5f;
        }

        // Each bar block sets fillAmount to value/max and then makes the same ratio its target, so
        // the bar jumps straight to the new value; Image clamps fillAmount to 0..1, so a negative
        // MPlp shows an empty bar. Example: BSAmount 14 with maxValue 28 gives a half-full bar.
        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        APactualState = AttackPImageBarr.fillAmount;
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        RefreshAP(APactualValue / APmaxValue);

        actualValue = BSAmount;

        BSImageBarr.fillAmount = actualValue / maxValue;
        actualState = BSImageBarr.fillAmount;
        BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * speed);
        RefreshBS(actualValue / maxValue);

        MPlpImageBarr.fillAmount = MPlp / maxMPlp;
        actualMPlpState = MPlpImageBarr.fillAmount;
        MPlpImageBarr.fillAmount = Mathf.MoveTowards(MPlpImageBarr.fillAmount, actualMPlpState, Time.deltaTime * speed);
        RefreshMPlp(MPlp / maxMPlp);

        AttackPImageBarr.fillAmount = APactualValue / APmaxValue;
        APactualState = AttackPImageBarr.fillAmount;
        AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * speed);
        RefreshAP(APactualValue / APmaxValue);

        MusicVolumeImageBarr.fillAmount = musicVolume / MaxVolume;
        MusicState = MusicVolumeImageBarr.fillAmount;
        MusicVolumeImageBarr.fillAmount = Mathf.MoveTowards(MusicVolumeImageBarr.fillAmount, MusicState, Time.deltaTime * speed);
        RefreshMusicVolume(musicVolume / MaxVolume);

        // These catch-up moves only do anything when the target differs from the shown fill, which
        // happens when the ratio lies outside 0..1 and the Image has clamped it.
        if(BSImageBarr.fillAmount != actualState)
        {
            BSImageBarr.fillAmount = Mathf.MoveTowards(BSImageBarr.fillAmount, actualState, Time.deltaTime * fillSpeed);
        }

        if(AttackPImageBarr.fillAmount != APactualState)
        {
            AttackPImageBarr.fillAmount = Mathf.MoveTowards(AttackPImageBarr.fillAmount, APactualState, Time.deltaTime * fillSpeed);
        }

        if(MPlpImageBarr.fillAmount != actualMPlpState)
        {
            MPlpImageBarr.fillAmount = Mathf.MoveTowards(MPlpImageBarr.fillAmount, actualMPlpState, Time.deltaTime * fillSpeed);
        }

        if(MusicVolumeImageBarr.fillAmount != MusicState)
        {
            MusicVolumeImageBarr.fillAmount = Mathf.MoveTowards(MusicVolumeImageBarr.fillAmount, MusicState, Time.deltaTime * fillSpeed);
        }

        // Each run takes 0.1 from AttackP and holds DownAttackP at 1 for 0.1 s, so the drain is
        // about 1 AP per second. Example: a full bar of 2 at OnAP 0 empties in about 2 seconds.
        if(APactualValue > 0 && DownAttackP == 0)
        {
            StartCoroutine(AttackPDurationVoid());
        }

        // Subtracting in steps of 0.1 can leave a small negative remainder, which this resets to
        // 0.
        if(AttackP <= 0)
        {
            AttackP = 0;
        }

        // ClearLevel sets ClearLevelCooldown to 1 before its first wait, so the sequence starts
        // only once while the bar stays full.
        if(actualValue >= maxValue && ClearLevelCooldown == 0)
        {
            StartCoroutine(ClearLevel());
        }

        if(BSAmount > 2)
        {
            ShowText.SetActive(true);
        }

        else
        {
            ShowText.SetActive(false);
        }
    }

    /// <summary>
    /// Compares maxValue exactly, so it only matches when the inspector value is one of these whole
    /// numbers; any other value leaves OnLevel as before.
    /// </summary>
    public void ShowLevelVoid()
    {
        if(maxValue == 28)
        {
            OnLevel = 1;
        }

        if(maxValue == 40)
        {
            OnLevel = 2;
        }

        if(maxValue == 58)
        {
            OnLevel = 3;
        }

        if(maxValue == 85)
        {
            OnLevel = 4;
        }

        if(maxValue == 99)
        {
            OnLevel = 5;
        }

        if(maxValue == 15)
        {
            OnLevel = 0;
        }
    }

    /// <summary>
    /// Holding g or f changes the volume by 0.1 at most once per 0.2 s, so going from 0 to 1 takes
    /// ten steps, about 2 seconds. If both keys are held, g wins on that step, because
    /// StartCoroutine sets VolumeCooldown to 1 before the f check.
    /// </summary>
    public void SetVolumeVoid()
    {
        if(Input.GetKey("g") && VolumeCooldown == 0)
        {
            musicVolume += 0.1f;
            StartCoroutine(VolumeCooldownVoid());
        }

        // These checks keep musicVolume, and the stored GameStatusScript value, within 0 to 1.
        if(musicVolume > 1)
        {
            musicVolume = 1;
        }

        if(Input.GetKey("f") && VolumeCooldown == 0)
        {
            musicVolume -= 0.1f;
            StartCoroutine(VolumeCooldownVoid());
        }

        if(musicVolume < 0)
        {
            musicVolume = 0;
        }

        audioSource.volume = musicVolume;

        // Stored in GameStatusScript so the next scene's Start can restore it.
        GameStatusScript.MusicVolume = musicVolume;
    }

    IEnumerator VolumeCooldownVoid()
    {
        VolumeCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        VolumeCooldown = 0;
    }

    public void PlaySoundVoid()
    {
        audioSource.clip = soundStage;
        audioSource.Play();
    }

    public void MuteVolumeVoid()
    {
        audioSource.volume = 0f;
    }

    public void SoundVolumeVoid()
    {
        audioSource.volume = 1f;
    }

    /// <summary>
    /// At 1000 or more neither branch runs, so the text and GradeLevel keep their previous values.
    /// </summary>
    public void GradeLevelVoid()
    {
        if(MPlp <= 0f)
        {
            GradeLevel = -1;
            GradeLevelText.text = "Grade E";
        }

        if(MPlp < 1000f && MPlp > 0f)
        {
            GradeLevel = 0;
            GradeLevelText.text = "Grade A";
        }
    }

    /// <summary>
    /// Ends the stage: sets PlayerScript.ToEvent, shows the climax panel for 2 s, pulses
    /// TransitionScript.ExitPanel for 0.1 s so the fade to dark starts, then loads TrialAdvisor
    /// after 1.5 s more, about 3.7 s in all.
    /// </summary>
    IEnumerator ClearLevel()
    {
        ClearLevelCooldown = 1;

        PlayerScript.ToEvent = 1;

        yield return new WaitForSeconds(0.1f);

        PlayerScript.ShowClimaxPanel = 1;

        yield return new WaitForSeconds(2f);

        PlayerScript.ShowClimaxPanel = 0;

        TransitionScript.ExitPanel = 1;

        yield return new WaitForSeconds(0.1f);

        TransitionScript.ExitPanel = 0;

        yield return new WaitForSeconds(1.5f);

        ClearLevelCooldown = 0;

        LoadStageVoid();
    }

    /// <summary>
    /// The Refresh methods only store target fills; FixedUpdate moves the Images toward them.
    /// </summary>
    public void RefreshAP(float APPercentage)
    {
        APactualState = APPercentage;
    }

    public void RefreshBS(float BSPercentage)
    {
        actualState = BSPercentage;
    }

    public void RefreshMPlp(float MPlpPercentage)
    {
        actualMPlpState = MPlpPercentage;
    }

    public void RefreshMusicVolume(float MusicVolumePercentage)
    {
        MusicState = MusicVolumePercentage;
    }

    IEnumerator AttackPDurationVoid()
    {
        AttackP = AttackP - 0.1f;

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

    public void LoadStageVoid()
    {
        SceneManager.LoadScene("TrialAdvisor");
    }

    /// <summary>
    /// Shows the plain face and hides every overlay, including the rope and ball objects that
    /// SetModelFEx never toggles.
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
    /// Shows the overlay matching the drawn index (0 is ModelFEx020, 1 to 6 are ModelFEx01 to
    /// ModelFEx06) and hides the other six. The first hit after a 2 s MPlpCooldown changes MPlp by
    /// -10, -5, +1, +6, +15, -2 or +25 for indices 0 to 6. An index of 7 or more hides all seven
    /// and leaves MPlp as is.
    /// </summary>
    public void SetModelFEx()
    {
        // The int overload of Random.Range excludes the upper bound.
        int modelIndex = Random.Range(0, RandomState.Length);
        
        if(modelIndex == 0)
        {
            ModelFEx020.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp -= 10f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx020.SetActive(false);
        }
        
        if(modelIndex == 1)
        {
            ModelFEx01.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp -= 5f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx01.SetActive(false);
        }

        if(modelIndex == 2)
        {
            ModelFEx02.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp += 1f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx02.SetActive(false);
        }
  
        if(modelIndex == 3)
        {
            ModelFEx03.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp += 6f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx03.SetActive(false);
        }

        if(modelIndex == 4)
        {
            ModelFEx04.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp += 15f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx04.SetActive(false);
        }

        if(modelIndex == 5)
        {
            ModelFEx05.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp -= 2f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx05.SetActive(false);
        }

        if(modelIndex == 6)
        {
            ModelFEx06.SetActive(true);

            if(MPlpCooldown == 0)
            {
                MPlp += 25f;
                StartCoroutine(MPlpCooldownVoid());
            }
        }

        else
        {
            ModelFEx06.SetActive(false);
        }
    }

    /// <summary>
    /// Holds MPlpCooldown at 1 for 2 s, limiting MPlp changes from SetModelFEx to one per 2 s.
    /// </summary>
    IEnumerator MPlpCooldownVoid()
    {
        MPlpCooldown = 1;
        yield return new WaitForSeconds(2f);
        MPlpCooldown = 0;
    }

    /// <summary>
    /// Leaves the stage for MenuTrial without the ClearLevel sequence.
    /// </summary>
    public void MenuButton()
    {
        SceneManager.LoadScene("MenuTrial");
    }

    public void ExitButton()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        ButtonCooldown = 0;
    }
}
