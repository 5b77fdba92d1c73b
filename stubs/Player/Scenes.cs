// Stand-in for the engine's scene files: each builder makes the objects a scene holds (the Game
// component, the stage components) with the inspector values they need. Missing art is blank.
using UnityEngine;

public static class Scenes
{
	public const string GameObjectName = "Game";

	public static void AddAll()
	{
		Engine.AddScene("OSLogos", BuildOSLogos);
		Engine.AddScene("IntroVideo", BuildIntroVideo);
	}

	private static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	private static FastTexture BlankTexture()
	{
		return new FastTexture(new Texture2D(1, 1, TextureFormat.RGBA32, false));
	}

	/// <summary>
	/// Every scene holds the Game object; the one of the first scene played lives on across loads,
	/// so the later scenes' copies are not made.
	/// </summary>
	private static void AddGame(string firstStageName)
	{
		if (GameObject.Find(GameObjectName) == null)
		{
			Add<Game>(GameObjectName).FirstStageName = firstStageName;
		}
	}

	/// <summary>The first scene: the splash logo.</summary>
	private static void BuildOSLogos()
	{
		AddGame("OSLogo");
		OSLogo logo = Add<OSLogo>("OSLogo");
		logo.m_texOSLogo = BlankTexture();
	}

	/// <summary>The intro movie, then the splash's fade-out variant.</summary>
	private static void BuildIntroVideo()
	{
		AddGame("IntroVideo");
		IntroVideo intro = Add<IntroVideo>("IntroVideo");
		intro.strNextStageName = "OSLogo";
		OSLogo logo = Add<OSLogo>("OSLogo");
		logo.m_texOSLogo = BlankTexture();
		logo.m_type = FadeTransition.FadeDirection.Fadeout;
	}
}
