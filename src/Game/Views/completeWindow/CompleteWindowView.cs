/*
 * Base view for the level-complete window. Create plays the Show trigger and subscribes to the
 * controller's close and hide-finished events. Closing either switches straight to the map scene
 * or plays the Hide animation, whose finish disposes the view. Subclasses fill in the contents
 * after calling base.Create.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using UnityEngine;

namespace Assets.Code.Game.Views.completeWindow
{
	public class CompleteWindowView : GuiView<CompleteWindowController>
	{
		public CompleteWindowView(Transform parent) : base("CompleteWindow/Prefabs/CompleteWindow", parent) {}

		public override void Create()
		{	
			base.Create();

			Controller.Animator.SetTrigger("Show");

			Controller.OnCloseAction += OnClosed;
			Controller.OnHideComplete += HideComplete;
		}

		private void OnClosed()
		{
			AudioController.PlayClickSound();
			Close(true);
		}

		/// <summary>
		/// When true it leaves for the map at once, with no Hide animation and no Dispose from this
		/// class; when false the animation runs and its end reaches HideComplete.
		/// </summary>
		protected void Close(bool switchScene)
		{
			if (switchScene)
			{
                SceneController.SwitchScene(SceneController.Scenes.Map, true);
			}
			else
			{
				Controller.Animator.SetTrigger("Hide");
			}
		}

		public virtual void HideComplete()
		{
			Dispose();
		}

		/// <summary>
		/// Handlers are removed while the controller is still reachable, before base.Dispose runs.
		/// </summary>
		public override void Dispose()
		{	
			Controller.OnCloseAction -= OnClosed;
			Controller.OnHideComplete -= HideComplete;
			base.Dispose();
		}
	}
}
