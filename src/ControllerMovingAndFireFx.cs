/*
 * Drives particle and movement effects. FxControllerFire fades chosen alpha keys of a particle
 * system's colour-over-lifetime gradient through a sequence of timed stages, PlayBackSpeed sets a
 * playback speed, and MoveFX tweens an object and then hides it. In FxControllerFire, Start copies
 * the gradient's keys into working arrays, SetDataState computes a per-key fade rate for the
 * current stage, and a coroutine waits the stage's start delay before setting isOffColor. Update
 * then steps the listed keys each frame and writes the gradient back. Once every key reaches its
 * target, StopState moves to the next stage and repeats the setup and the wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One fade stage. changeKeyOrderAlpha lists gradient alpha-key indices and valueAlphaChange gives
/// each one's target, paired by position, so both arrays need the same length. isUP chooses whether
/// the keys rise or fall. The start time is the delay before fading begins, and stop minus start is
/// the fade duration.
/// </summary>
[Serializable]
public class ValueState
{
    public bool isUP = false;
    public float listTimeStratOffColor;
    public float listTimeStopOffColor;
    public int[] changeKeyOrderAlpha;
    public float[] valueAlphaChange;
}
public class FxControllerFire : MonoBehaviour
{
    public ParticleSystem partical;
    
    /// <summary>
    /// Stages run in array order from index 0, and Start reads entry 0, so at least one entry is
    /// needed.
    /// </summary>
    public ValueState[] dataTimeState;
    /// <summary>
    /// One Gradient is reused for every update, and SetKeys replaces all of its keys each time.
    /// </summary>
    Gradient grad = new Gradient();
    GradientAlphaKey gradAlpha = new GradientAlphaKey(1, 0);
    /// <summary>
    /// Alpha Key
    /// </summary>
    public GradientAlphaKey[] gradientAlpha;
    /// <summary>
    /// Color Key
    /// </summary>
    public GradientColorKey[] gradientColor;
    private Color[] listColorKey;
    private float[] listTimeColor;

    private float[] listTimeAlpha;
    private float[] listAlphaKey;
    private ParticleSystem.ColorOverLifetimeModule colorRrad;
    /// <summary>
    /// Set by startDownColor2 after the stage's delay and cleared by StopState. Update does nothing
    /// while it is false.
    /// </summary>
    private bool isOffColor = false;
    private int numberKeyColor;
    private int numberKeyAlpha;
    /// <summary>
    /// The total change (current minus target) and the change per second for each listed key,
    /// paired with changeKeyOrderAlpha by position.
    /// </summary>
    private float[] distanceAlpha;
    private float[] deltalAlpha;
    private float numberChangeAlpha;
    private float timeChangeAlpha;

    /// <summary>
    /// Alpha values captured during stage 0 setup, which ResetAlphaDefautl writes back into the
    /// keys.
    /// </summary>
    private float[] listConstant;
    private int numberKeyChangeSucess;
    private int stateCurrent = 0;
    public bool isFirst = false;
    /// <summary>
    /// Order matters here. The gradient key counts must be read before CreateInfo sizes the arrays,
    /// and GetGradientDefault must fill listAlphaKey before SetDataState reads it. numberKeyAlpha
    /// is then overwritten with the stage's key count.
    /// </summary>
    void Start()
    {
        // Replaces any value set in the inspector, so the particle system must be on this same
        // GameObject.
        partical = GetComponent<ParticleSystem>();
        colorRrad = partical.colorOverLifetime;
        numberKeyAlpha = colorRrad.color.gradient.alphaKeys.Length;
        numberKeyColor = colorRrad.color.gradient.colorKeys.Length;
        CreateInfo();
        GetGradientDefault();
        timeChangeAlpha = dataTimeState[stateCurrent].listTimeStopOffColor - dataTimeState[stateCurrent].listTimeStratOffColor;
        numberKeyAlpha = dataTimeState[stateCurrent].valueAlphaChange.Length;
        listConstant = new float[numberKeyAlpha];
        if (stateCurrent == 0)
        {
            for (int i = 0; i < numberKeyAlpha; i++)
            {
                listConstant[i] = listAlphaKey[i];
            }
        }
        SetDataState();
        StartCoroutine(startDownColor2());
    }

    /// <summary>
    /// Repeats Start's setup at most once, guarded by isFirst.
    /// </summary>
    void OnEnable1()
    {
        if (!isFirst)
        {
            isFirst = true;
            partical = GetComponent<ParticleSystem>();
            colorRrad = partical.colorOverLifetime;
            numberKeyAlpha = colorRrad.color.gradient.alphaKeys.Length;
            numberKeyColor = colorRrad.color.gradient.colorKeys.Length;
            CreateInfo();
            GetGradientDefault();
            timeChangeAlpha = dataTimeState[stateCurrent].listTimeStopOffColor - dataTimeState[stateCurrent].listTimeStratOffColor;
            numberKeyAlpha = dataTimeState[stateCurrent].valueAlphaChange.Length;
            listConstant = new float[numberKeyAlpha];
            if (stateCurrent == 0)
            {
                for (int i = 0; i < numberKeyAlpha; i++)
                {
                    listConstant[i] = listAlphaKey[i];
                }
            }
            SetDataState();
            StartCoroutine(startDownColor2());
        }
    }
    /// <summary>
    /// The gradientAlpha and gradientColor lengths match the gradient's own key counts, and
    /// SetGraintColor loops over exactly those lengths.
    /// </summary>
    void CreateInfo()
    {
        gradientAlpha = new GradientAlphaKey[numberKeyAlpha];
        gradientColor = new GradientColorKey[numberKeyColor];
        listColorKey = new Color[numberKeyColor];
        listTimeColor = new float[numberKeyColor];

        listAlphaKey = new float[numberKeyAlpha];
        listTimeAlpha = new float[numberKeyAlpha];
    }
    void Update()
    {
        if (isOffColor)
        {
            // Each frame of an active stage, every listed key moves toward its target by its
            // per-second delta times the frame time.
            numberKeyChangeSucess = dataTimeState[stateCurrent].changeKeyOrderAlpha.Length;

            int counttemp = 0;
            for (int i = 0; i < numberKeyChangeSucess; i++)
            {
                if (!dataTimeState[stateCurrent].isUP)
                {
                    // A key is only checked before its step, so it can end slightly below its target.
                    if (listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]] > dataTimeState[stateCurrent].valueAlphaChange[i])
                    {
                        listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]] -= deltalAlpha[i] * Time.deltaTime;
                    }else
                    {
                        // The stage ends only when every listed key is less than 0.01 above its target.
                        counttemp = 0;
                        for (int j = 0; j < numberKeyChangeSucess; j++)
                        {
                            if (listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[j]] < dataTimeState[stateCurrent].valueAlphaChange[j] + 0.01f)
                            {
                                counttemp += 1;
                            }
                        }

                        if (counttemp == numberKeyChangeSucess)
                        {
                            StopState();
                            break;
                        }
                    }
                }else
                {
                    // In a rising stage the distance (current minus target) is negative, so
                    // subtracting the negative delta raises the key.
                    if (listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]] < dataTimeState[stateCurrent].valueAlphaChange[i])
                    {
                        listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]] -= deltalAlpha[i] * Time.deltaTime;
                    }
                    else
                    {
                        counttemp = 0;
                        for (int j = 0; j < numberKeyChangeSucess; j++)
                        {
                            // A rising stage ends only when each listed key has reached or passed
                            // its target.
                            if (listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[j]] >= dataTimeState[stateCurrent].valueAlphaChange[j])
                            {
                                counttemp += 1;
                            }
                        }

                        if (counttemp == numberKeyChangeSucess)
                        {
                            StopState();
                            // StopState has already loaded the next stage, so the remaining keys
                            // are not checked this frame.
                            break;
                        }
                    }
                }
            }
            // Runs on the frame a stage ends too, so the finished stage's last step is still
            // shown.
            SetGraintColor();
        }
    }
    /// <summary>
    /// On the last stage this only clears isOffColor, which leaves the gradient at its final
    /// values. Otherwise it loads the next stage and starts that stage's delay, counted from this
    /// moment.
    /// </summary>
    private void StopState()
    {
        isOffColor = false;
        if (stateCurrent < dataTimeState.Length - 1)
        {
            stateCurrent = stateCurrent + 1;
            SetDataState();
            StartCoroutine(startDownColor2());
        }
    }

    void SetGraientAlpha()
    {
        for (int i = 0; i < listAlphaKey.Length; i++)
        {
            gradientAlpha[i].alpha = listAlphaKey[i];
            gradientAlpha[i].time = listTimeAlpha[i];
        }
    }
    void SetGraintColor()
    {
        // Rewrites every gradient key, not only the listed ones, so unlisted keys keep their
        // captured values.
        for (int i = 0; i < gradientAlpha.Length; i++)
        {
            gradientAlpha[i].alpha = listAlphaKey[i];
            gradientAlpha[i].time = listTimeAlpha[i];
        }
        for (int i = 0; i < gradientColor.Length; i++)
        {
            gradientColor[i].color = listColorKey[i];
            gradientColor[i].time = listTimeColor[i];
        }
        grad.SetKeys(gradientColor, gradientAlpha);
        // colorRrad is the module obtained from partical.colorOverLifetime, and assigning its
        // color applies the new gradient to the particle system.
        colorRrad.color = grad;
    }

    /// <summary>
    /// Must run after CreateInfo, which sizes the destination arrays from the same key counts.
    /// </summary>
    void GetGradientDefault()
    {
        for (int i = 0; i < numberKeyColor; i++)
        {
            listColorKey[i] = colorRrad.color.gradient.colorKeys[i].color;
            listTimeColor[i] = colorRrad.color.gradient.colorKeys[i].time;
        }
        for (int i = 0; i < numberKeyAlpha; i++)
        {
            listAlphaKey[i] = colorRrad.color.gradient.alphaKeys[i].alpha;
            listTimeAlpha[i] = colorRrad.color.gradient.alphaKeys[i].time;
        }
    }

    private void ResetAlphaDefautl()
    {
        for (int i = 0; i < numberKeyAlpha; i++)
        {
            listAlphaKey[i] = listConstant[i];
        }
        SetGraintColor();
    }
    /// <summary>
    /// Waits the current stage's start delay, then lets Update begin stepping.
    /// </summary>
    IEnumerator startDownColor2()
    {
        yield return new WaitForSeconds(dataTimeState[stateCurrent].listTimeStratOffColor);
        isOffColor = true;
    }

    /// <summary>
    /// Computes the rates from the keys' present values, so each stage starts from wherever the
    /// previous one left them.
    /// </summary>
    public void SetDataState()
    {
        timeChangeAlpha = dataTimeState[stateCurrent].listTimeStopOffColor - dataTimeState[stateCurrent].listTimeStratOffColor;
        numberKeyAlpha = dataTimeState[stateCurrent].valueAlphaChange.Length;
        distanceAlpha = new float[numberKeyAlpha];
        deltalAlpha = new float[numberKeyAlpha];
        // Only stage 0 fills listConstant. It stores the listed keys by their position in the
        // stage, not by their gradient index.
        if (stateCurrent == 0)
        {
            listConstant = new float[numberKeyAlpha];
        }
        for (int i = 0; i < numberKeyAlpha; i++)
        {
            if (stateCurrent == 0)
            {
                listConstant[i] = listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]];
            }
            distanceAlpha[i] = listAlphaKey[dataTimeState[stateCurrent].changeKeyOrderAlpha[i]] - dataTimeState[stateCurrent].valueAlphaChange[i];
            // Example: a key at 1.0 with target 0.2, start 1 s and stop 3 s gives a duration of 2,
            // a distance of 0.8 and a delta of 0.4 per second, so the key reaches 0.2 about two
            // seconds after stepping begins. Equal start and stop times divide by zero, which
            // gives an infinite float rate.
            deltalAlpha[i] = distanceAlpha[i] / timeChangeAlpha;
        }
    }
}
/// <summary>
/// Applies speed to the inspector-assigned particle system once at Start. Calling SetSpeedPartical
/// again applies a changed speed.
/// </summary>
public class PlayBackSpeed : MonoBehaviour
{
    public ParticleSystem partical;
    public float speed = 1;
    void Start()
    {
        SetSpeedPartical();
    }
    public void SetSpeedPartical()
    {
        partical.playbackSpeed = speed;
    }
}

public class TrailController : MonoBehaviour
{
    public TrailRenderer trail;
    public int indexLayer=3;
    void Start()
    {
      

    }
}
public class TrailControllerVisible : MonoBehaviour
{
    public TrailRenderer trail;
    void Start()
    {
      
    }
}
public class MoveFX : MonoBehaviour
{
    public Vector3 target = new Vector3(0f,0f,0f);
    public Vector3 start= new Vector3(0f, 0f, 0f);
    public float speed = 2f;
    /// <summary>
    /// Starts the tween on every enable, beginning from the object's current position rather than
    /// from start.
    /// </summary>
    private void OnEnable()
    {
        Move();
    }

    /// <summary>
    /// Each enable tweens the object to target, with speed used as the duration in seconds rather
    /// than a velocity. It then goes back to start and deactivates itself, so enabling it again
    /// replays the move.
    /// </summary>
    void Move()
    {
        LeanTween.move(this.gameObject, target, speed).setOnComplete(delegate ()
        {
            // Snapping back to start before deactivating makes the next enable begin from start.
            this.transform.position = start;
            this.gameObject.SetActive(false);
            
        });
    }
    // Update is called once per frame
    void Update()
    {

    }
    
}
