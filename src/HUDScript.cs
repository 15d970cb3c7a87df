/*
 * Drives the vehicle HUD each frame by reading state from the target's VehicleParent and writing
 * it into TextMesh labels and into the cutoff and colour properties of the meter materials. Start
 * falls back to the object tagged Player when no target is assigned and then calls Create, which
 * caches the TextMesh components, picks the combo meter meshes for boost types 1 and 3, gives the
 * boost meter its own material and fixes the display units. Update relies on that setup. It fills
 * the money, speed, gear, chain, stunt and score labels, copies each label's text into its shadow
 * copies, offsets those shadows by a resolution-based amount, and eases the meters toward their
 * target values.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour
{
    public Transform target;                                            
    /// <summary>
    /// Cached from target in Create; every vehicle value Update shows is read through this
    /// reference.
    /// </summary>
    private VehicleParent targetScript;                                 
    public Camera cam;                                                  
    public Transform meters;                                            
    public Transform boostMeter;                                        
    public Transform tempBoostMeter;                                    
    public Transform rpmMeter;                                          
    public Transform meterShade;                                        
    public Transform meterBack;                                         
    public Transform speedometer;                                       
    public Transform speedometerShadow;                                 
    public Transform stuntScore;
    public Transform stuntScoreShadow0;
    public Transform stuntScoreShadow1;
    public Transform stuntScoreShadow2;
    public Transform stuntScoreShadow3;
    public Transform stuntScoreSmall;
    public Transform stuntScoreShadowSmall0;
    public Transform stuntScoreShadowSmall1;
    public Transform stuntScoreShadowSmall2;
    public Transform stuntScoreShadowSmall3;
    public Transform totalScore;
    public Transform totalScoreShadow0;
    public Transform totalScoreShadow1;
    public Transform totalScoreShadow2;
    public Transform totalScoreShadow3;
    public Transform tempScore;
    public Transform tempScoreShadow0;
    public Transform tempScoreShadow1;
    public Transform tempScoreShadow2;
    public Transform tempScoreShadow3;
    public Transform gear;
    public Transform gearShadow;
    public Transform chainNumber;
    public Transform chainNumberShadow;
    public Mesh comboostMeter;
    public Mesh comboostMeterBack;
    public GameObject comboostMeterShade;
    public GameObject comboostText;
    public TextMesh totalMoney;
    public TextMesh totalMoneyShadow0;
    public TextMesh totalMoneyShadow1;
    public TextMesh totalMoneyShadow2;
    public TextMesh totalMoneyShadow3;
    /// <summary>
    /// The label TextMesh components are fetched once in Create so Update does not call
    /// GetComponent every frame.
    /// </summary>
    private TextMesh speedometerText;                                   
    private TextMesh speedometerShadowText;                             
    private TextMesh gearText;                                          
    private TextMesh gearShadowText;
    private TextMesh chainNumberText;                                   
    private TextMesh chainNumberShadowText;
    private TextMesh stuntScoreText;
    private TextMesh stuntScoreShadow0Text;
    private TextMesh stuntScoreShadow1Text;
    private TextMesh stuntScoreShadow2Text;
    private TextMesh stuntScoreShadow3Text;
    private TextMesh stuntScoreSmallText;
    private TextMesh stuntScoreSmallShadow0Text;
    private TextMesh stuntScoreSmallShadow1Text;
    private TextMesh stuntScoreSmallShadow2Text;
    private TextMesh stuntScoreSmallShadow3Text;
    private TextMesh tempScoreText;
    private TextMesh tempScoreShadow0Text;
    private TextMesh tempScoreShadow1Text;
    private TextMesh tempScoreShadow2Text;
    private TextMesh tempScoreShadow3Text;
    private TextMesh totalScoreText;
    private TextMesh totalScoreShadow0Text;
    private TextMesh totalScoreShadow1Text;
    private TextMesh totalScoreShadow2Text;
    private TextMesh totalScoreShadow3Text;
    public Light guiLight;
    private float timeSin;                                              // Время для мигания
    private Color initialBoostColor;                                    // Начальный цвет спидометра
    private Material boostMat;                                          // Спидометр
    private Material tempBoostMat;                                      // Индикатор дополнительного ускорения
    public Color[] boostColors;                                         // Массив цветов спидометра в зависимости от типа ускорения
    /// <summary>
    /// Holds the stunt label prefix, either "Drift: ", "Jump: " or empty, and it keeps its value
    /// after the stunt ends so the crash check can still see "Jump: ".
    /// </summary>
    private string stuntIndicate;                                       // Совершает ли игрок трюк
    /// <summary>
    /// The large stunt text captured on the first frame of a new stunt, shown in the small stunt
    /// label while stuntTimer is running.
    /// </summary>
    private string stuntTextPrev;
    /// <summary>
    /// Current and previous frame stunt flags; a frame where stunting is true and wasStunting is
    /// false marks the start of a new stunt.
    /// </summary>
    private bool stunting;
    private bool wasStunting;
    /// <summary>
    /// Reset to 100 on every frame of a drift or jump and lowered by 0.02 * delta per frame; with
    /// delta 1 it takes 5000 frames to reach 0 and start clearing the text.
    /// </summary>
    private float stuntTimer;
    /// <summary>
    /// Eases toward 0.5 once the timer has run out and back toward 0 while it runs; the stunt texts
    /// are cleared when it passes 0.25.
    /// </summary>
    private float stuntPos;
    /// <summary>
    /// Multiplier for distances: 1 in metric mode, 1.094 otherwise, paired with the " m" or " yds"
    /// suffix in distUnit2.
    /// </summary>
    private float distUnit;
    private string distUnit2;
    /// <summary>
    /// Multiplier for the speed readout: 3.599 in metric mode, 2.237 otherwise.
    /// </summary>
    private float speedUnit;
    /// <summary>
    /// Either 0 or -1, scaled by 0.05 to darken the idle boost meter colour; for boost types 1, 2
    /// and 4 it is -1 unless boost is exactly 1 or the car is boosting.
    /// </summary>
    private float boostTypeConstant;

    /// <summary>
    /// Public so it can be run again after target changes; it resets the meter meshes, materials
    /// and units from the current target.
    /// </summary>
    public void Create()
    {
        speedometerText = speedometer.GetComponent<TextMesh>();
        gearText = gear.GetComponent<TextMesh>();
        chainNumberText = chainNumber.GetComponent<TextMesh>();
        stuntScoreText = stuntScore.GetComponent<TextMesh>();
        stuntScoreSmallText = stuntScoreSmall.GetComponent<TextMesh>();
        tempScoreText = tempScore.GetComponent<TextMesh>();
        totalScoreText = totalScore.GetComponent<TextMesh>();

        // Shadow transforms are optional. When one is missing its TextMesh stays null, and Update
        // checks the transform before writing to it.
        if (speedometerShadow != null) { speedometerShadowText = speedometerShadow.GetComponent<TextMesh>(); }
        if (gearShadow != null) { gearShadowText = gearShadow.GetComponent<TextMesh>(); }
        if (chainNumberShadow != null) { chainNumberShadowText = chainNumberShadow.GetComponent<TextMesh>(); }
        if (stuntScoreShadow0 != null) { stuntScoreShadow0Text = stuntScoreShadow0.GetComponent<TextMesh>(); }
        if (stuntScoreShadow1 != null) { stuntScoreShadow1Text = stuntScoreShadow1.GetComponent<TextMesh>(); }
        if (stuntScoreShadow2 != null) { stuntScoreShadow2Text = stuntScoreShadow2.GetComponent<TextMesh>(); }
        if (stuntScoreShadow3 != null) { stuntScoreShadow3Text = stuntScoreShadow3.GetComponent<TextMesh>(); }
        if (stuntScoreShadowSmall0 != null) { stuntScoreSmallShadow0Text = stuntScoreShadowSmall0.GetComponent<TextMesh>(); }
        if (stuntScoreShadowSmall1 != null) { stuntScoreSmallShadow1Text = stuntScoreShadowSmall1.GetComponent<TextMesh>(); }
        if (stuntScoreShadowSmall2 != null) { stuntScoreSmallShadow2Text = stuntScoreShadowSmall2.GetComponent<TextMesh>(); }
        if (stuntScoreShadowSmall3 != null) { stuntScoreSmallShadow3Text = stuntScoreShadowSmall3.GetComponent<TextMesh>(); }
        if (tempScoreShadow0 != null) { tempScoreShadow0Text = tempScoreShadow0.GetComponent<TextMesh>(); }
        if (tempScoreShadow1 != null) { tempScoreShadow1Text = tempScoreShadow1.GetComponent<TextMesh>(); }
        if (tempScoreShadow2 != null) { tempScoreShadow2Text = tempScoreShadow2.GetComponent<TextMesh>(); }
        if (tempScoreShadow3 != null) { tempScoreShadow3Text = tempScoreShadow3.GetComponent<TextMesh>(); }
        if (totalScoreShadow0 != null) { totalScoreShadow0Text = totalScoreShadow0.GetComponent<TextMesh>(); }
        if (totalScoreShadow1 != null) { totalScoreShadow1Text = totalScoreShadow1.GetComponent<TextMesh>(); }
        if (totalScoreShadow2 != null) { totalScoreShadow2Text = totalScoreShadow2.GetComponent<TextMesh>(); }
        if (totalScoreShadow3 != null) { totalScoreShadow3Text = totalScoreShadow3.GetComponent<TextMesh>(); }

        if (target != null)
        {
            targetScript = target.GetComponent<VehicleParent>();

            // Boost types 1 and 3 use the combo meter meshes and show the extra shade and text
            // objects; Update checks the same two types for the second meter.
            if (targetScript.boostType == 1 || targetScript.boostType == 3)
            {
                meters.GetComponent<MeshFilter>().mesh = comboostMeter;
                meterBack.GetComponent<MeshFilter>().mesh = comboostMeterBack;
                comboostMeterShade.SetActive(true);
                comboostText.SetActive(true);
            }
        }

        // The new Material belongs to this meter alone, so the colour and cutoff changes below do
        // not reach the source material.
        boostMat = new Material(boostMeter.renderer.material);
        boostMeter.renderer.material = boostMat;                        // Устанавливаем

        if (targetScript)
        {
            // boostColors is indexed by boostType, so the array needs at least boostType + 1
            // entries.
            boostMat.SetColor("_Color", boostColors[targetScript.boostType]); // Ставим цвет 
        }

        // Read after the type colour has been applied; every colour target in Update is an offset
        // from this base.
        initialBoostColor = boostMat.GetColor("_Color");                // Устанавливаем изначальный цвет спидометра

        if (targetScript.boostType == 1 || targetScript.boostType == 3)
        {
            // The second meter starts from a copy of the already tinted boost material.
            tempBoostMat = new Material(boostMeter.renderer.material);
            tempBoostMeter.renderer.material = tempBoostMat;            // Устанавливаем
        }
        else
        {
            // Other boost types have no second meter, and Update skips it for them as well.
            tempBoostMeter.gameObject.SetActive(false);
        }

        // Units are chosen only here, so a later change to ControlScript.metricUnits shows up only
        // after Create runs again.
        distUnit = ControlScript.metricUnits ? 1f : 1.094f;
        distUnit2 = ControlScript.metricUnits ? " m" : " yds";          
        speedUnit = ControlScript.metricUnits ? 3.599f : 2.237f;        
    }

    void Start()
    {
        // The target is looked up by tag only when none was assigned in the inspector.
        if (target == null) { target = GameObject.FindGameObjectWithTag("Player").transform; }

        Create();
    }

    /// <summary>
    /// Everything is recomputed every frame from targetScript; colour and cutoff changes are eased
    /// toward their targets rather than set outright.
    /// </summary>
    void Update()
    {
        #region text
        // The same money string goes to the label and to its four shadow copies.
        totalMoney.text = totalMoneyShadow3.text = totalMoneyShadow2.text = totalMoneyShadow1.text = totalMoneyShadow0.text = UserInterface.GetMoney();
        
        // Scale relative to 1920x1080, clamped to 1 to 2. A width of 1280 gives 1.5, and a width
        // of 3840 gives 0.5, which is clamped up to 1.
        float scaleDiffX = Mathf.Clamp(1920f / Screen.width, 1f, 2f);
        float scaleDiffY = Mathf.Clamp(1080f / Screen.height, 1f, 2f);
        #endregion

        // Max keeps the timer from going below 0, so the stuntTimer == 0 check further down can be
        // reached.
        stuntTimer = Mathf.Max(0, stuntTimer - 0.02f * ControlScript.delta); // Таймер действия
        
                                                                        // РАБОТА С ТЕКСТОМ ТРЮКОВ
        wasStunting = stunting;                                         // Переменная был ли трюк
        #region drifting
        // Drifting is checked before being airborne, so a drift wins when both are true. When
        // switching from a jump, the prefix is cleared for one frame (stunting is still forced
        // true) and becomes "Drift: " on the next frame.
        if (targetScript.drifting && Mathf.Round(targetScript.driftDist) > 0) // Если мы дрифтим и длинна более 0
        {
            if (stuntIndicate == "Jump: ")                              // И трюк == "Jump:"
            {
                stuntIndicate = string.Empty;                           // Обнуляем
                stunting = false;                                       // Ставим false
            }
            else                                                        // Иначе
            {
                stuntIndicate = "Drift: ";                              // Ставим тип == "Дрифт"
                stunting = true;                                        // Ставим что трюк был
            }
            stunting = true;
            stuntTimer = 100;
        }
        else if (!targetScript.oneGrounded && !targetScript.crashing)   // Если воздух и наша тачка не сокрушена
        {
            if (stuntIndicate == "Drift: ")                             // И трюк Drift
            {
                stuntIndicate = string.Empty;                           // Обнуляем
                stunting = false;                                       // Ставим false
            }
            else                                                        // Иначе
            {
                stuntIndicate = "Jump: ";                               // Ставим тип == "Jump"
                stunting = true;                                        // Ставим что трюк был
            }
            stuntTimer = 100;
        }
        else
        {
            // stuntIndicate is left as it was, so a crash right after a jump still finds "Jump: "
            // in the check below.
            stunting = false;                                           // Если не в воздухе то false
        }
        #endregion

        // Oscillates between -1 and 1 at 15 rad/s, a period of about 0.42 s; Mathf.Abs of it gives
        // a pulse twice that fast.
        timeSin = Mathf.Sin(Time.time * 15f);                           // Вычисляем значени для индикатора

        // Example: boostType 2 with boost 0.6 and not boosting gives -1, so the colour target is
        // the base minus 0.05 per channel; boostType 3 always gives 0.
        boostTypeConstant = (targetScript.boostType == 1 || targetScript.boostType == 2 || targetScript.boostType == 4) ? targetScript.boost == 1 || targetScript.boosting ? 0 : -1 : 0;

        #region boost meter
        // The cutoff moves 10% of the way to 1 - boost on each frame, with no delta scaling. With
        // boost 0.3 the target is 0.7, and a cutoff of 0 becomes 0.07 on the first frame.
        boostMeter.renderer.material.SetFloat("_Cutoff", Mathf.Lerp(boostMeter.renderer.material.GetFloat("_Cutoff"), 1f - targetScript.boost, 0.1f)); // Если значение ниже чем index тогда скрываем фрагмент index == 1 - targetScript.boost

        // While boosting, the target colour pulses 0.05 to 0.1 above the base on each channel;
        // otherwise it is the base plus 0.05 * boostTypeConstant. The lerp step is 0.02 * delta.
        boostMeter.renderer.material.SetColor("_Color", Color.Lerp(
                                                            boostMeter.renderer.material.GetColor("_Color"), // Лерпим цвет
                                                                targetScript.boosting ? new Color(
                                                                                    initialBoostColor.r + 0.05f + 0.05f * Mathf.Abs(timeSin),
                                                                                    initialBoostColor.g + 0.05f + 0.05f * Mathf.Abs(timeSin),
                                                                                    initialBoostColor.b + 0.05f + 0.05f * Mathf.Abs(timeSin), 1) :  // Если нитро тоже меняем цвет
                                                        new Color(initialBoostColor.r + 0.05f * boostTypeConstant,
                                                                    initialBoostColor.g + 0.05f * boostTypeConstant,
                                                                    initialBoostColor.b + 0.05f * boostTypeConstant, 1) // В противном случае меняем цвет затемняем
                                                        , 0.02f * ControlScript.delta));

        // The second meter follows tempBoost. It pulses between base - 0.15 and base - 0.10 only
        // when tempBoost is exactly 1, and otherwise sits at base - 0.2.
        if (targetScript.boostType == 1 || targetScript.boostType == 3) // Если ускорения двойные
        {
            tempBoostMeter.renderer.material.SetFloat("_Cutoff", Mathf.Lerp( // Вычисляем влияние для второго индикатора
                                                        tempBoostMeter.renderer.material.GetFloat("_Cutoff"), 1f - targetScript.tempBoost, 0.1f));
                
            tempBoostMeter.renderer.material.SetColor("_Color", Color.Lerp( // Дальше лерпим цвет
                                                tempBoostMeter.renderer.material.GetColor("_Color"),
                                                    targetScript.tempBoost == 1 ? new Color( // Если нитро, присутствует меняем цвет 
                                                                                initialBoostColor.r - 0.15f + 0.05f * Mathf.Abs(timeSin),
                                                                                initialBoostColor.g - 0.15f + 0.05f * Mathf.Abs(timeSin),
                                                                                initialBoostColor.b - 0.15f + 0.05f * Mathf.Abs(timeSin), 1) :
                                            new Color(initialBoostColor.r - 0.2f,   // В противном случае затемняем цвет
                                                        initialBoostColor.g - 0.2f,
                                                        initialBoostColor.b - 0.2f, 1)
                                            , 0.02f * ControlScript.delta));
        }
        // The back plate is tinted lighter while boosting and darker otherwise, both at alpha 0.7.
        meterBack.renderer.material.SetColor("_Color", Color.Lerp(
                                                        meterBack.renderer.material.GetColor("_Color"),     // Лерпим ещё один единственный цвет
                                                                targetScript.boosting ? new Color(
                                                                                    0.5f, 0.52f, 0.6f, 0.7f) : // Если нитро, присутствуетменяем один цвет 
                                                                            new Color(0.4f, 0.42f, 0.5f, 0.7f) // В противном случае другой цвет
                                                            , 0.02f * ControlScript.delta));
        #endregion

        #region rpm meter
        // With Time.timeScale at 0 the divisor below becomes 0, so the rpm meter is left unchanged
        // while the game is paused.
        if (targetScript.hasEngine == true && Time.timeScale > 0) // Если есть двигатель и скорость не нулевая
        {
            // Maps the engine pitch from the timescaled minPitch to maxPitch range onto 0 to 1,
            // without clamping. With min 0.5, max 2, timescale 1 and pitch 1.25, rpm is 0.5.
            float rpm = (targetScript.engine.pitch - targetScript.minPitch * Time.timeScale) / (targetScript.maxPitch * Time.timeScale - targetScript.minPitch * Time.timeScale); // Вычисляем обороты в зависимости от минимальной и максимальной скорости

            rpmMeter.renderer.material.SetFloat("_Cutoff", 1f - rpm);   // Отображаем значение
            // Red rises and green falls with rpm: at 0 the colour is (0, 1.3, 0.1); at 1 it is
            // (1.2, 0.3, 0.1 plus a 0.1 pulse).
            rpmMeter.renderer.material.SetColor("_Color", new Color(rpm * 1.2f, Mathf.Max(1.2f - rpm, 0.2f) + 0.1f, 0.1f + timeSin * 0.1f * rpm, 1)); // Устанавливаем красно-жёлтый цвет для шкалы в зависимости от оборотов
        }
        #endregion

        #region other meters
        // On the ground the larger of the forward and sideways speed is shown, so a sideways slide
        // still reads as speed; in the air the full velocity magnitude is used.
        float targetSpeed = targetScript.oneGrounded ? Mathf.Max(Mathf.Abs(targetScript.forwardSpeed), Mathf.Abs(targetScript.sideSpeed)) : targetScript.velMag; // Определяем скорость в зависимости от того, на земле ли авто
        
        // Example: a speed of 30 in metric mode gives 30 * 3.599 = 107.97, which rounds to 108;
        // the value is capped at 9999.
        speedometerText.text = Mathf.Min(9999, Mathf.Round(targetSpeed * speedUnit)).ToString(); // Спидометр (Макс 9.999 KM/h)
        if (speedometerShadow != null)                                  // Тень спидометра
        {
            speedometerShadowText.text = speedometerText.text;         // Обозначаем текст
        }

        // A positive gear is shown as its number, 0 as N and any negative gear as R.
        gearText.text = targetScript.gear > 0 ? targetScript.gear.ToString() : targetScript.gear == 0 ? "N" : "R";
        if (gearShadow != null)                                         // То же что сверху
        {
            gearShadowText.text = gearText.text;
        }

        chainNumberText.text = "x" + targetScript.boostChain.ToString(); // Устанавливаем цепочку ускорения
        if (chainNumberShadow != null)                                  // То же что сверху
        {
            chainNumberShadowText.text = chainNumberText.text;
        }

        if (stunting)                                                   // Если игрок делает трюк
        {
            // Only on the first frame of a stunt is the previous big text saved, so it can move to
            // the small label.
            if (!wasStunting)
            {
                stuntTextPrev = stuntScoreText.text;                    // Берём текст из спидометра трюков
            }
            // A drift shows the drift distance; a jump or empty prefix shows the larger of air
            // distance and air height. Air distance 12.4 and height 3 in yards gives 13.57, so
            // "Jump: 14 yds"; "n0" adds group separators.
            stuntScoreText.text = stuntIndicate                         // И вставляем его в текст трюка
                + (stuntIndicate == "Drift: " ? Mathf.Round(targetScript.driftDist * distUnit).ToString("n0") + distUnit2 :                  // Информируем пользователя о дистанции дрифта
Mathf.Round(Mathf.Max(targetScript.airDistance, targetScript.airHeight) * distUnit).ToString("n0") + distUnit2 );                     // Информируем пользователя о дистанции и высоте прыжка
        }
        else if (targetScript.crashing && stuntIndicate == "Jump: ")
        {
            // Shown only when the car crashes while the prefix is still "Jump: "; the text comes
            // from the localized "crashed" entry.
            stuntScoreText.text = LanguageManager.Instance["crashed", false]; // Оттображаем текст что мы разбились
        }

        // Shadow text is copied only when all four shadow transforms exist, since their TextMesh
        // fields were filled only for the non-null ones.
        if (stuntScoreShadow0 != null && stuntScoreShadow1 != null && stuntScoreShadow2 != null && stuntScoreShadow3 != null)
        {
            stuntScoreShadow0Text.text = stuntScoreText.text;
            stuntScoreShadow1Text.text = stuntScoreText.text;
            stuntScoreShadow2Text.text = stuntScoreText.text;
            stuntScoreShadow3Text.text = stuntScoreText.text;
        }

        // After the timer runs out, stuntPos creeps toward 0.5 at 0.002 * delta. From 0 with delta
        // 1 it takes about 346 frames to pass 0.25, and then both stunt texts are cleared.
        if (stuntTimer == 0)
        {
            stuntPos = Mathf.Lerp(stuntPos, 0.5f, 0.002f * ControlScript.delta);
            if (stuntPos > 0.25f)
            {
                stuntScoreText.text = string.Empty;
                stuntTextPrev = string.Empty;
            }
        }
        else    // Иначе если все же таймер не закончился то
        {
            // While the timer runs, stuntPos eases back toward 0 five times faster and the small
            // label keeps showing the saved text.
            stuntPos = Mathf.Lerp(stuntPos, 0f, 0.01f * ControlScript.delta);
            stuntScoreSmallText.text = stuntTextPrev;

            // Uses Unity's implicit bool conversion on the transforms, so destroyed objects also
            // count as missing.
            if (stuntScoreShadowSmall0 && stuntScoreShadowSmall1 && stuntScoreShadowSmall2 && stuntScoreShadowSmall3) // проверяем тени 
            {
                stuntScoreSmallShadow0Text.text = stuntTextPrev;
                stuntScoreSmallShadow1Text.text = stuntTextPrev;
                stuntScoreSmallShadow2Text.text = stuntTextPrev;
                stuntScoreSmallShadow3Text.text = stuntTextPrev;
            }
        }

        if (stuntScoreShadow0 != null && stuntScoreShadow1 != null && stuntScoreShadow2 != null && stuntScoreShadow3 != null)
        {
            // The four shadows sit right, down, left and up of the text by 0.012 times the
            // resolution scale, which is 0.018 at 1280x720. Only one axis of each shadow is
            // changed; the others keep their values.
            stuntScoreShadow0.localPosition = new Vector3(0.012f * scaleDiffX, stuntScoreShadow0.localPosition.y, stuntScoreShadow0.localPosition.z);
            stuntScoreShadow1.localPosition = new Vector3(stuntScoreShadow1.localPosition.x, -0.012f * scaleDiffY, stuntScoreShadow1.localPosition.z);
            stuntScoreShadow2.localPosition = new Vector3(-0.012f * scaleDiffX, stuntScoreShadow2.localPosition.y, stuntScoreShadow2.localPosition.z);
            stuntScoreShadow3.localPosition = new Vector3(stuntScoreShadow3.localPosition.x, 0.012f * scaleDiffY, stuntScoreShadow3.localPosition.z);
        }
        if (stuntScoreShadowSmall0 != null && stuntScoreShadowSmall1 != null && stuntScoreShadowSmall2 != null && stuntScoreShadowSmall3 != null)
        {
            stuntScoreShadowSmall0.localPosition = new Vector3(0.012f * scaleDiffX, stuntScoreShadowSmall0.localPosition.y, stuntScoreShadowSmall0.localPosition.z);
            stuntScoreShadowSmall1.localPosition = new Vector3(stuntScoreShadowSmall1.localPosition.x, -0.012f * scaleDiffY, stuntScoreShadowSmall1.localPosition.z);
            stuntScoreShadowSmall2.localPosition = new Vector3(-0.012f * scaleDiffX, stuntScoreShadowSmall2.localPosition.y, stuntScoreShadowSmall2.localPosition.z);
            stuntScoreShadowSmall3.localPosition = new Vector3(stuntScoreShadowSmall3.localPosition.x, 0.012f * scaleDiffY, stuntScoreShadowSmall3.localPosition.z);
        }

        // The total score label uses the localized "money" key with thousand separators.
        totalScoreText.text = LanguageManager.Instance["money", false] + " : " + targetScript.score.ToString("n0"); // Отображение очков (общее кол-во)
        // For boost types 1 and 3 with a chain above 0, the stunt score gets the multiplier
        // appended, for example "... : 1,200 x 3".
        tempScoreText.text = LanguageManager.Instance["stunt", false] + " : " + targetScript.tempScore.ToString("n0") + ((targetScript.boostType == 1 || targetScript.boostType == 3) && targetScript.boostChain > 0 ? " x " + targetScript.boostChain.ToString("n0") : string.Empty); // Отображение трюкнутых очков

        if (totalScoreShadow0 != null && totalScoreShadow1 != null && totalScoreShadow2 != null && totalScoreShadow3 != null)
        {
            totalScoreShadow0Text.text = totalScoreText.text;               // Обозначаем текст
            totalScoreShadow1Text.text = totalScoreText.text;
            totalScoreShadow2Text.text = totalScoreText.text;
            totalScoreShadow3Text.text = totalScoreText.text;

            totalScoreShadow0.localPosition = new Vector3(0.012f * scaleDiffX, totalScoreShadow0.localPosition.y, totalScoreShadow0.localPosition.z); // То же что сверху (Как будто тень от текста)
            totalScoreShadow1.localPosition = new Vector3(totalScoreShadow1.localPosition.x, -0.012f * scaleDiffY, totalScoreShadow1.localPosition.z);
            totalScoreShadow2.localPosition = new Vector3(-0.012f * scaleDiffX, totalScoreShadow2.localPosition.y, totalScoreShadow2.localPosition.z);
            totalScoreShadow3.localPosition = new Vector3(totalScoreShadow3.localPosition.x, 0.012f * scaleDiffY, totalScoreShadow3.localPosition.z);
        }

        if (tempScoreShadow0 != null && tempScoreShadow1 != null && tempScoreShadow2 != null && tempScoreShadow3 != null)
        {
            tempScoreShadow0Text.text = tempScoreText.text;                  // То же что сверху
            tempScoreShadow1Text.text = tempScoreText.text;
            tempScoreShadow2Text.text = tempScoreText.text;
            tempScoreShadow3Text.text = tempScoreText.text;

            tempScoreShadow0.localPosition = new Vector3(0.012f * scaleDiffX, tempScoreShadow0.localPosition.y, tempScoreShadow0.localPosition.z); // То же что всегда (Как будто тень от текста)
            tempScoreShadow1.localPosition = new Vector3(tempScoreShadow1.localPosition.x, -0.012f * scaleDiffY, tempScoreShadow1.localPosition.z);
            tempScoreShadow2.localPosition = new Vector3(-0.012f * scaleDiffX, tempScoreShadow2.localPosition.y, tempScoreShadow2.localPosition.z);
            tempScoreShadow3.localPosition = new Vector3(tempScoreShadow3.localPosition.x, 0.012f * scaleDiffY, tempScoreShadow3.localPosition.z);  
        }
        #endregion
    }
}
