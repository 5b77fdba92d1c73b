/*
 * Tints the scene's ambient light toward BestColor while this camera renders, by an amount taken
 * from the current battle's combat effectiveness for Side, and restores it afterwards so other
 * cameras are not tinted.
 */
using UnityEngine;
using A;
using Random = UnityEngine.Random;

public class WarriorsCam : MonoBehaviour
{
	public ESide Side;

	public Color BestColor;

	protected Game game;

	protected Color previousAmbientLight;

	protected Color auxColor;

	protected Light shadowLight;

	// For Unity
	public WarriorsCam()
	{
	}

	public void Start()
	{
		GameObject gameObject = GameObject.Find(WQ.C(7582));
		game = gameObject.GetComponent<Game>();

		GameObject shadowLightObject = GameObject.Find(WQ.C(32614));
		shadowLight = shadowLightObject.GetComponent<Light>();
	}

	public void OnPreRender()
	{
		var currentStage = game.StageManager.StageCurrent as Battle;
		ZP healthPerc = currentStage != null
			? currentStage.GetCombatEffectiveness(this.Side, true)
			: ZP.D(0);

		// Saved each frame so OnPostRender can restore it; without that, the lerp would start from
		// an already tinted color on the next frame.
		previousAmbientLight = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.Lerp(previousAmbientLight, BestColor,
			ZP.C(healthPerc, ZP.D(1)).ToFloat());
	}

	public void OnPostRender()
	{
		RenderSettings.ambientLight = this.previousAmbientLight;
	}
}
