/*
 * Keeps the live flying labels, which are drawn from a pool, and advances them each frame. A label
 * that finishes animating adds itself to the shared updates_ queue. The next Update(deltaTime)
 * frees that queue before looping, so texts_ is never changed inside its own loop.
 */
using System.Collections.Generic;

namespace Assets.Scripts.BattleHUD
{
	public sealed class FlyingResourcesGUI
	{
		protected Battle battle;
		protected FlyingResourcesTextPool pool_;
		protected List<object> texts_;
		protected List<object> updates_;

		public FlyingResourcesGUI( Battle battle, int max, int layerDepth )
		{
			this.battle = battle;

			texts_ = new List<object>( max );
			updates_ = new List<object>( max );
			// The pool receives this same updates_ list instance.
			pool_ = new FlyingResourcesTextPool( battle, battle.Game.World, updates_, max, layerDepth );
		}

		protected void Free()
		{
			foreach( FlyingResourcesText text in updates_ )
			{
				Free( text );
			}
			updates_.Clear();
		}

		public FlyingResourcesText Allocate()
		{
			var text = pool_.Allocate();
			texts_.Add( text );
			return text;
		}

		public void Free( FlyingResourcesText text )
		{
			texts_.Remove( text );
			pool_.Free( text );
		}

		public void Update()
		{
			pool_.Update();
		}

		public void Prepare() { Update(); }
		public FlyingResourcesText Create() { return Allocate(); }
		public void Tick( Fixed deltaTime ) { Update( deltaTime ); }

		public void Update( Fixed deltaTime )
		{
			// Labels that finished last frame go back to the pool here, before the loop below
			// reads texts_.
			Free();

			// The camera's overlay alpha is read once per frame and shared by all labels.
			Fixed alphaMult = battle.Game.World.ActiveCamera.GUIAlphaMult;
			foreach( FlyingResourcesText text in texts_ )
			{
				text.Update( deltaTime, alphaMult );
			}
		}
	}
}
