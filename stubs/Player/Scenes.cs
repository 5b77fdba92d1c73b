// Stand-in for the engine's scene files: each builder makes the objects a scene holds (the Game
// component, the stage components) with the inspector values they need. Missing art is blank.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string GameObjectName = "Game";

	public static void AddAll()
	{
		Engine.AddScene("OSLogos", BuildOSLogos);
		Engine.AddScene("IntroVideo", BuildIntroVideo);
		AddMenuScenes();
		AddBattleScenes();
	}

	/// <summary>The main menu's scenes (Scenes.Menu.cs).</summary>
	static partial void AddMenuScenes();

	/// <summary>The battle scenes (Scenes.Battle.cs).</summary>
	static partial void AddBattleScenes();

	/// <summary>Slots of an art array that a scene fills.</summary>
	private const int ArtArrayLength = 16;

	private static T Add<T>(string name) where T : Component
	{
		return AddTo<T>(new GameObject(name));
	}

	/// <summary>Adds the component with blank art (null when its constructor throws, as the engine logs).</summary>
	private static T AddTo<T>(GameObject gameObject) where T : Component
	{
		T component = gameObject.AddComponent<T>();
		if (component != null)
		{
			FillArt(component);
		}
		return component;
	}

	/// <summary>The art a scene would hold: every empty texture, sound and text field gets a blank one.</summary>
	private static void FillArt(object component)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(component) != null)
			{
				continue;
			}
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (BlankArt(type) == null)
			{
				continue;
			}
			if (field.FieldType.IsArray)
			{
				Array array = Array.CreateInstance(type, ArtArrayLength);
				for (int i = 0; i < ArtArrayLength; i++)
				{
					array.SetValue(BlankArt(type), i);
				}
				field.SetValue(component, array);
			}
			else
			{
				field.SetValue(component, BlankArt(type));
			}
		}
	}

	private static object BlankArt(Type type)
	{
		if (type == typeof(Texture2D) || type == typeof(Texture))
		{
			return new Texture2D(1, 1, TextureFormat.RGBA32, false);
		}
		if (type == typeof(FastTexture))
		{
			return BlankTexture();
		}
		if (type == typeof(AudioClip))
		{
			return new AudioClip();
		}
		if (type == typeof(TextAsset))
		{
			return new TextAsset();
		}
		return null;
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
		Add<OSLogo>("OSLogo");
	}

	/// <summary>The intro movie, then the splash's fade-out variant.</summary>
	private static void BuildIntroVideo()
	{
		AddGame("IntroVideo");
		IntroVideo intro = Add<IntroVideo>("IntroVideo");
		intro.strNextStageName = "OSLogo";
		OSLogo logo = Add<OSLogo>("OSLogo");
		logo.m_type = FadeTransition.FadeDirection.Fadeout;
		AddMainMenuStages();
	}

	/// <summary>The main-menu stages the splash's fade-out switches to (Scenes.Menu.cs).</summary>
	static partial void AddMainMenuStages();
}
