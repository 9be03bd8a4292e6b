/*
 * Keeps one scene reference to each screen in a persistent singleton, plus a scale helper that
 * sets a starting scale and leaves iTween to grow the object to the target.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MagicCube
{
	// Holds every screen.
	public class UIManager : PersistentSingleton<UIManager>
	{
		public LevelUI levelUI;
		public TaskUI taskUI;
		public GameOverUI gameOverUI;
		public ReliveUI reliveUI;
		public PauseUI pauseUI;
		public CtrSelectUI ctrSelectUI;
		public GameUI gameUI;
		public AssetUI assetUI;
		public CubeUI cubeUI;
		public GachaUI gachaUI;
		public DailyTaskUI dailyTaskUI;
		public ExpressionUI expressionUI;

		// Grows the object from nothing to full size.
		public void UIScaleTo(GameObject obj, float seconds)
		{
			UIScaleTo(obj, Vector3.zero, Vector3.one, seconds);
		}

		public void UIScaleTo(GameObject obj, Vector3 from, Vector3 to, float seconds)
		{
			// The start scale is set first so that the tween grows from it rather than from
			// whatever scale the object had.
			obj.transform.localScale = from;
			iTween.ScaleTo(obj, to, seconds);
		}
	}
}
