/*
 * Puts a black full-screen cover with a centred loading picture in front of the battle and moves
 * it through a small state machine that Update advances each frame. While Loading it polls the
 * battle until its scene is loaded, then shows and enables the Play button. A click switches to
 * Play, where the cover fades over FadeDuration. After the fade both images are destroyed, the
 * state becomes Done and the done event fires. Init must run before Update, since Update uses the
 * objects Init creates.
 */
using System;

/// <summary>
/// The loading screen in front of a battle. It covers the screen until the battle is ready, then
/// shows a Play button; Play (or OnButtonPlayClick) fades it out, and DoneShowingLoadingEvent is
/// raised once it is gone.
/// </summary>
public class LoadingToPlay
{
    /// <summary>
    /// Ready and Done have no case in Update. Ready just waits for the click, and Done does nothing
    /// further.
    /// </summary>
    public enum EState
    {
        Loading,
        Ready,
        Play,
        Done
    }

    protected static readonly FixedPoint FadeDuration = 0.5f;

    protected Battle m_battle;
    protected World m_world;
    protected Rectangle2D m_background;
    protected Sprite2D m_loadingSprite;
    protected Sprite2D m_playSprite;
    protected Button m_btnPlay;
    protected Phase m_fadePhase = new Phase();

    public LoadingToPlay()
    {
        State = EState.Loading;
    }

    public EState State { get; set; }

    public event EventHandler DoneShowingLoadingEvent;

    /// <summary>
    /// The cover takes nDepth and both pictures nDepth + 1, so they draw above it. The Play picture
    /// sits three quarters down the screen at alpha 0 with its button inactive, so it cannot be
    /// clicked before loading ends.
    /// </summary>
    public void Init(Battle battle, World world, int nDepth)
    {
        m_battle = battle;
        m_world = world;

        m_background = world.Rectangles.Create();
        m_background.ResizeToFullScreen();
        m_background.Colour = UnityEngine.Color.black;
        m_background.Depth = nDepth;

        m_loadingSprite = world.Sprites.Create();
        m_loadingSprite.Texture = battle.m_texLoading;
        m_loadingSprite.ResizeToTextureFixNoStretch();
        m_loadingSprite.CenterPos = new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), (FixedPoint)(Stage.ScreenHeight / 2));
        m_loadingSprite.Depth = nDepth + 1;

        m_playSprite = world.Sprites.Create();
        m_playSprite.Texture = battle.CommonElements.m_texBtnPlay;
        m_playSprite.ResizeToTextureFixNoStretch();
        m_playSprite.CenterPos = new FixedVector2((FixedPoint)(Stage.ScreenWidth / 2), (FixedPoint)(Stage.ScreenHeight * 3 / 4));
        m_playSprite.Depth = nDepth + 1;
        m_playSprite.Alpha = 0;

        m_btnPlay = ButtonFactory.CreateMainMenuButton(m_playSprite);
        m_btnPlay.OnClickEvent += OnButtonPlayClick;
        m_btnPlay.Active = false;
        battle.RelatedButtons.Add(m_btnPlay);
    }

    public void OnButtonPlayClick(object sender, EventArgs e)
    {
        State = EState.Play;
        m_btnPlay.Active = false;
    }

    public void Update(FixedPoint fDeltaTime)
    {
        switch (State)
        {
        case EState.Loading:
            if (m_battle.IsBattleSceneLoaded())
            {
                State = EState.Ready;
                m_playSprite.Alpha = 1;
                m_btnPlay.Active = true;
            }
            break;
        case EState.Play:
            // The phase only advances, so the cover and loading picture follow InvValue over 0.5
            // s. Because the state leaves Play in the same step that frees the images, the event
            // is raised once.
            m_fadePhase.Increment(fDeltaTime, FadeDuration);
            m_background.Alpha = m_fadePhase.InvValue;
            m_loadingSprite.Alpha = m_fadePhase.InvValue;
            m_playSprite.Alpha = 0;
            if (m_fadePhase.IsAtMax())
            {
                State = EState.Done;
                m_world.Rectangles.Destroy(m_background);
                m_world.Sprites.Destroy(m_loadingSprite);
                if (DoneShowingLoadingEvent != null)
                {
                    DoneShowingLoadingEvent(this, EventArgs.Empty);
                }
            }
            break;
        }
    }
}
