// Stand-in for the engine's scene files of the menus: the main menu stages (the splash's
// "Main_Towers1" and one scene per side), the side choice and the campaign ending, each with the
// side-specific *Elements objects the stages look up by name. Missing art is blank.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A name the code reads from the hidden strings: blank, so it reads back empty (the scenes ask
	/// for the empty name).
	/// </summary>
	private const string MenuHiddenName = "";

	/// <summary>
	/// The side's main menu scene and its stage object are named by a hidden prefix plus the side
	/// (ChooseSide, EndCampaignScreen, EndGame); each side value gets one, as ChooseSide asks.
	/// </summary>
	private static string MenuSceneName(ESide side)
	{
		return MenuHiddenName + side;
	}

	static partial void AddMenuScenes()
	{
		foreach (ESide side in Enum.GetValues(typeof(ESide)))
		{
			string name = MenuSceneName(side);
			Engine.AddScene(name, () => BuildMainMenu(name));
		}
		Engine.AddScene("ChooseSide", BuildChooseSide);
		Engine.AddScene("EndCampaignScreen", BuildEndCampaignScreen);
		Engine.AddScene(EndGameSceneName, BuildEndGame);
	}

	static partial void AddMainMenuStages()
	{
		AddMainMenu("Main_Towers1");
	}

	private static void BuildMainMenu(string name)
	{
		AddGame(name);
		AddMainMenu(name);
	}

	/// <summary>The main menu stage of that name, whose start buttons load the battle scene, and the elements.</summary>
	private static void AddMainMenu(string name)
	{
		AddMenuComponent<CampaignMap>(name).m_strBattleSceneName = BattleSceneName;
		AddMenuElements();
	}

	private static void BuildChooseSide()
	{
		AddGame("ChooseSide");
		AddMenuComponent<ChooseSide>("ChooseSide");
		AddMenuElements();
	}

	private static void BuildEndCampaignScreen()
	{
		AddGame("EndCampaignScreen");
		AddMenuComponent<EndCampaignScreen>("EndCampaignScreen");
		AddMenuElements();
	}

	/// <summary>
	/// The battle's result scene (Battle.OnFadeFinished loads it by a hidden name, empty): one
	/// EndGame stage per result, named by a hidden prefix (empty) plus the result.
	/// </summary>
	private const string EndGameSceneName = MenuHiddenName;

	private static void BuildEndGame()
	{
		AddGame(MenuHiddenName + ELastGame.Victory);
		AddMenuElements();
		foreach (ELastGame result in Enum.GetValues(typeof(ELastGame)))
		{
			AddMenuComponent<EndGame>(MenuHiddenName + result);
		}
	}

	/// <summary>
	/// Each side's elements, on objects named side + the name the stages ask for. Names the code
	/// reads hidden come back empty, so those elements share the object named by the side alone
	/// (which in a side's main menu scene also holds the stage).
	/// </summary>
	private static void AddMenuElements()
	{
		foreach (ESide side in new[] { ESide.Order, ESide.Chaos })
		{
			AddMenuComponent<CommonElements>(side + MenuHiddenName);
			AddMenuComponent<MissionsPanelElements>(side + MenuHiddenName);
			AddMenuComponent<LoginPanelElements>(side + MenuHiddenName);
			AddMenuComponent<SharedPanelsElements>(side + "SharedPanelsElements");
			AddMenuComponent<ShopElements>(side + "ShopElements");
			AddMenuComponent<AchievementsElements>(side + typeof(AchievementsElements).Name);
		}
	}

	/// <summary>Adds the component to the scene object of that name (made when there is none yet), with blank art.</summary>
	private static T AddMenuComponent<T>(string name) where T : Component
	{
		return AddTo<T>(GameObject.Find(name) ?? new GameObject(name));
	}
}
