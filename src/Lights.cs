/*
 * Sets the scene's lighting from the battle's day phase. Init finds three directional lights by
 * name and sets four keyframe palettes: morning, noon, evening and midnight. Update, which needs
 * Init to have run first, picks each colour by holding a keyframe or blending between two of them.
 * It then pulls the colours toward a brightness boost, scales them toward black by the public
 * multipliers, and turns the main light to follow a sun path with matching shadow strength. Last,
 * it stores a Brightness value derived from the final colours.
 */
using UnityEngine;

public class Lights {
  protected BattleTime m_battleTime;
  protected FixedPoint m_fBrightness;
  /// <summary>
  /// A multiplier of 1 leaves its light unchanged. Update skips the darkening step whenever a
  /// multiplier equals 1.
  /// </summary>
  protected FixedPoint m_fAmbientColourMult = 1f;
  protected FixedPoint m_fMainDirectionalColourMult = 1f;
  protected FixedPoint m_fWarriorsDirectionalColourMult = 1f;
  protected Light m_dirLightMain;
  protected Light m_dirLightOrderWarriors;
  protected Light m_dirLightChaosWarriors;
  protected Color m_morningMainDirColour;
  protected Color m_morningOrderWarriorsDirColour;
  protected Color m_morningChaosWarriorsDirColour;
  protected Color m_morningAmbColour;
  protected Color m_noonMainDirColour;
  protected Color m_noonOrderWarriorsDirColour;
  protected Color m_noonChaosWarriorsDirColour;
  protected Color m_noonAmbColour;
  protected Color m_eveningMainDirColour;
  protected Color m_eveningOrderWarriorsDirColour;
  protected Color m_eveningChaosWarriorsDirColour;
  protected Color m_eveningAmbColour;
  protected Color m_midnightMainDirColour;
  protected Color m_midnightOrderWarriorsDirColour;
  protected Color m_midnightChaosWarriorsDirColour;
  protected Color m_midnightAmbColour;

  public Lights() {
  }

  public FixedPoint Brightness {
    get {
      return this.m_fBrightness;
    }
  }

  /// <summary>The brightness, as the battle's renderer takes it.</summary>
  public FixedPoint Colour {
    get {
      return this.m_fBrightness;
    }
  }

  public FixedPoint AmbientColourMult {
    get {
      return this.m_fAmbientColourMult;
    }
    set {
      this.m_fAmbientColourMult = value;
    }
  }

  public FixedPoint MainDirectionalColourMult {
    get {
      return this.m_fMainDirectionalColourMult;
    }
    set {
      this.m_fMainDirectionalColourMult = value;
    }
  }

  public FixedPoint WarriorsDirectionalColourMult {
    get {
      return this.m_fWarriorsDirectionalColourMult;
    }
    set {
      this.m_fWarriorsDirectionalColourMult = value;
    }
  }

  public void Init(BattleTime battleTime) {
    this.m_battleTime = battleTime;

    // GameObject.Find returns null when no active object has that name, and GetComponent on that
    // null then throws. So all three lights must exist and be active when Init runs.
    GameObject gameObject1 = GameObject.Find("Directional Light");
    this.m_dirLightMain = gameObject1.GetComponent<Light>();
    GameObject gameObject2 = GameObject.Find("OrderWarriorsLight");
    this.m_dirLightOrderWarriors = gameObject2.GetComponent<Light>();
    GameObject gameObject3 = GameObject.Find("ChaosWarriorsLight");
    this.m_dirLightChaosWarriors = gameObject3.GetComponent<Light>();
    
    this.m_morningMainDirColour = new Color(0.7372549f, 0.6039216f, 0.13333334f);
    this.m_morningOrderWarriorsDirColour = new Color(0.70980394f, 0.70980394f, 0.70980394f);
    this.m_morningChaosWarriorsDirColour = new Color(0.70980394f, 0.70980394f, 0.70980394f);
    this.m_morningAmbColour = new Color(0.29411766f, 0.38431373f, 0.85882354f);
    
    this.m_noonMainDirColour = new Color(1f, 0.84705883f, 0.7019608f);
    this.m_noonOrderWarriorsDirColour = new Color(1f, 1f, 1f);
    this.m_noonChaosWarriorsDirColour = new Color(0f, 0f, 0f);
    this.m_noonAmbColour = new Color(0.4392157f, 0.40784314f, 0.32156864f);
    
    this.m_eveningMainDirColour = new Color(0.9607843f, 0.6862745f, 0.5764706f);
    this.m_eveningOrderWarriorsDirColour = new Color(0.70980394f, 0.70980394f, 0.70980394f);
    this.m_eveningChaosWarriorsDirColour = new Color(0.70980394f, 0.70980394f, 0.70980394f);
    this.m_eveningAmbColour = new Color(0.3372549f, 0.21960784f, 0.21960784f);
    
    this.m_midnightMainDirColour = new Color(0.32941177f, 0.56078434f, 0.7607843f);
    this.m_midnightOrderWarriorsDirColour = new Color(0f, 0f, 0f);
    this.m_midnightChaosWarriorsDirColour = new Color(1f, 0.59607846f, 0.59607846f);
    this.m_midnightAmbColour = new Color(0.13333334f, 0.16078432f, 0.5882353f);
  }

  public void Update() {
    // Phase bands are 0–0.2 morning to noon, up to 0.375 noon, up to 0.5 noon to evening, up to
    // 0.675 evening, up to 0.7125 evening to midnight, up to 0.925 midnight, and after that
    // midnight back to morning.
    FixedPoint dayPhaseValue1 = this.m_battleTime.GetDayPhase().Value;
    if (dayPhaseValue1 <= 0.2f) {
      // The factor goes from 0 to 1 across the band. For example, phase 0.1 gives 0.1 / 0.2 = 0.5,
      // the halfway point between morning and noon.
      FixedPoint lerpVal1 = dayPhaseValue1 / 0.2f;
      this.m_dirLightMain.color = Color.Lerp(this.m_morningMainDirColour, this.m_noonMainDirColour, lerpVal1.ToFloat());
      this.m_dirLightOrderWarriors.color = Color.Lerp(this.m_morningOrderWarriorsDirColour, this.m_noonOrderWarriorsDirColour, lerpVal1.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(this.m_morningChaosWarriorsDirColour, this.m_noonChaosWarriorsDirColour, lerpVal1.ToFloat());
      RenderSettings.ambientLight = Color.Lerp(this.m_morningAmbColour, this.m_noonAmbColour, lerpVal1.ToFloat());
    }
    else if (dayPhaseValue1 <= 0.375f) {
      this.m_dirLightMain.color = this.m_noonMainDirColour;
      this.m_dirLightOrderWarriors.color = this.m_noonOrderWarriorsDirColour;
      this.m_dirLightChaosWarriors.color = this.m_noonChaosWarriorsDirColour;
      RenderSettings.ambientLight = this.m_noonAmbColour;
    }
    else if (dayPhaseValue1 <= 0.5f) {
      FixedPoint lerpVal2 = (dayPhaseValue1 - 0.375f) / 0.125f;
      this.m_dirLightMain.color = Color.Lerp(this.m_noonMainDirColour, this.m_eveningMainDirColour, lerpVal2.ToFloat());
      this.m_dirLightOrderWarriors.color = Color.Lerp(this.m_noonOrderWarriorsDirColour, this.m_eveningOrderWarriorsDirColour, lerpVal2.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(this.m_noonChaosWarriorsDirColour, this.m_eveningChaosWarriorsDirColour, lerpVal2.ToFloat());
      RenderSettings.ambientLight = Color.Lerp(this.m_noonAmbColour, this.m_eveningAmbColour, lerpVal2.ToFloat());
    }
    else if (dayPhaseValue1 <= 0.675f) {
      this.m_dirLightMain.color = this.m_eveningMainDirColour;
      this.m_dirLightOrderWarriors.color = this.m_eveningOrderWarriorsDirColour;
      this.m_dirLightChaosWarriors.color = this.m_eveningChaosWarriorsDirColour;
      RenderSettings.ambientLight = this.m_eveningAmbColour;
    }
    else if (dayPhaseValue1 <= 0.7125f) {
      // This band is only 0.0375 wide, so the change to midnight is quick. Phase 0.69 gives 0.015
      // / 0.0375 = 0.4.
      FixedPoint lerpVal3 = (dayPhaseValue1 - 0.675f) / 0.0375f;
      this.m_dirLightMain.color = Color.Lerp(this.m_eveningMainDirColour, this.m_midnightMainDirColour, lerpVal3.ToFloat());
      this.m_dirLightOrderWarriors.color = Color.Lerp(this.m_eveningOrderWarriorsDirColour, this.m_midnightOrderWarriorsDirColour, lerpVal3.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(this.m_eveningChaosWarriorsDirColour, this.m_midnightChaosWarriorsDirColour, lerpVal3.ToFloat());
      RenderSettings.ambientLight = Color.Lerp(this.m_eveningAmbColour, this.m_midnightAmbColour, lerpVal3.ToFloat());
    }
    else if (dayPhaseValue1 <= 0.925f) {
      this.m_dirLightMain.color = this.m_midnightMainDirColour;
      this.m_dirLightOrderWarriors.color = this.m_midnightOrderWarriorsDirColour;
      this.m_dirLightChaosWarriors.color = this.m_midnightChaosWarriorsDirColour;
      RenderSettings.ambientLight = this.m_midnightAmbColour;
    }
    else {
      // Phase 0.95 gives 0.025 / 0.075 ≈ 0.33. Color.Lerp clamps its factor, so a phase above 1
      // stays at the morning colours.
      FixedPoint lerpVal4 = (dayPhaseValue1 - 0.925f) / 0.075f;
      this.m_dirLightMain.color = Color.Lerp(this.m_midnightMainDirColour, this.m_morningMainDirColour, lerpVal4.ToFloat());
      this.m_dirLightOrderWarriors.color = Color.Lerp(this.m_midnightOrderWarriorsDirColour, this.m_morningOrderWarriorsDirColour, lerpVal4.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(this.m_midnightChaosWarriorsDirColour, this.m_morningChaosWarriorsDirColour, lerpVal4.ToFloat());
      RenderSettings.ambientLight = Color.Lerp(this.m_midnightAmbColour, this.m_morningAmbColour, lerpVal4.ToFloat());
    }

    // The boost is the fraction of the way each colour moves: the directional lights toward white,
    // the ambient toward mid grey. For example, a boost of 0.25 moves each a quarter of the way.
    if (Global.Consts.DefaultBrightnessBoost != 0.0f) {
      Color white = new Color(1f, 1f, 1f);
      Color red = new Color(0.5f, 0.5f, 0.5f);
      this.m_dirLightMain.color = Color.Lerp(this.m_dirLightMain.color, white, Global.Consts.DefaultBrightnessBoost.ToFloat());
      this.m_dirLightOrderWarriors.color = Color.Lerp(this.m_dirLightOrderWarriors.color, white, Global.Consts.DefaultBrightnessBoost.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(this.m_dirLightChaosWarriors.color, white, Global.Consts.DefaultBrightnessBoost.ToFloat());
      RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, red, Global.Consts.DefaultBrightnessBoost.ToFloat());
    }

    // Blending up from black by the multiplier scales the colour, so 0.5 halves it. Because
    // Color.Lerp clamps, a value above 1 acts as 1.
    if (this.AmbientColourMult != 1.0f)
      RenderSettings.ambientLight = Color.Lerp(Color.black, RenderSettings.ambientLight, this.AmbientColourMult.ToFloat());
    if (this.MainDirectionalColourMult != 1.0f)
      this.m_dirLightMain.color = Color.Lerp(Color.black, this.m_dirLightMain.color, this.MainDirectionalColourMult.ToFloat());
    if (this.WarriorsDirectionalColourMult != 1.0f) {
      this.m_dirLightOrderWarriors.color = Color.Lerp(Color.black, this.m_dirLightOrderWarriors.color, this.WarriorsDirectionalColourMult.ToFloat());
      this.m_dirLightChaosWarriors.color = Color.Lerp(Color.black, this.m_dirLightChaosWarriors.color, this.WarriorsDirectionalColourMult.ToFloat());
    }
    
    // p1 and p2 are the main light's pitch and yaw; both branches below overwrite them. The pitch
    // range is p4 to p3, the yaw range p5 to p6, and the shadow range p7 to p8. Between phases p9
    // and p10 the sun arc is skipped.
    FixedPoint p1 = 26f;
    FixedPoint p2 = 10f;
    FixedPoint p3 = 30f;
    FixedPoint p4 = 10f;
    FixedPoint p5 = 40f;
    FixedPoint p6 = -60f;
    FixedPoint p7 = 0.0f;
    FixedPoint p8 = 0.6f;
    FixedPoint p9 = 0.72f;
    FixedPoint p10 = 0.95f;
    if (dayPhaseValue1 < p9 || dayPhaseValue1 > p10) {
      // The sun arc is remapped to 0..1, starting at phase 0.95 and wrapping through 1 to 0.72, a
      // span of 0.77. Phase 0 maps to 0.05 / 0.77 ≈ 0.065.
      FixedPoint dayPhaseValue2 = (dayPhaseValue1 <= p10 ? dayPhaseValue1 + (1f - p10) : dayPhaseValue1 - p10) / (1f + p9 - p10);
      FixedPoint p11 = MathFixed.Sin(dayPhaseValue2 * MathFixed.PI);
      FixedPoint p12 = (MathFixed.Cos(dayPhaseValue2 * MathFixed.PI) + 1f) * 0.5f;
      // At both ends of the arc the pitch is 10 and the shadow strength 0, and they peak mid-arc.
      // Across the arc the yaw goes from -60 to 40.
      p1 = MathFixed.Lerp(p4, p3, p11);
      p2 = MathFixed.Lerp(p5, p6, p12);
      this.m_dirLightMain.shadowStrength = MathFixed.Lerp(p7, p8, p11).ToFloat();
    }
    else {
      // Inside the skipped window the pitch stays at 10 with no shadow, while the yaw eases from
      // 40 back to -60. So the rotation joins up with both ends of the arc.
      FixedPoint dayPhaseValue2 = (dayPhaseValue1 - p9) / (p10 - p9);
      FixedPoint num = (1f - MathFixed.Cos(dayPhaseValue2 * (FixedPoint)3.1415927f)) * 0.5f;
      p1 = p4;
      p2 = MathFixed.Lerp(p5, p6, num);
      this.m_dirLightMain.shadowStrength = p7.ToFloat();
    }
    this.m_dirLightMain.transform.rotation = Quaternion.Euler(p1.ToFloat(), p2.ToFloat(), 0.0f);

    // Red channels are weighted two parts ambient to one part main light. Ambient r 0.3 and main r
    // 0.9 give (0.6 + 0.9) / 3 = 0.5. The value is taken after the boost and multipliers, so it
    // reflects both.
    this.m_fBrightness = (FixedPoint)((RenderSettings.ambientLight.r * 2f + this.m_dirLightMain.color.r) / 3f);
  }
}
