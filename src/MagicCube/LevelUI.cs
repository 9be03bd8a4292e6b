/*
 * Each set method writes one label in its own format; for example, score 120 shows '120', combo 3
 * shows 'x3' and prize 5 shows '+5'. pauseBtn plays the click and hands over to
 * LevelManager.pauseGame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MagicCube
{
	// The round's screen: score, combo, time and the task's progress.
	public class LevelUI : BaseUI
	{
		public Text scoreLable;
		public Text comboLable;
		public Text prizeLable;
		public Text clearCounterLable;
		public Text cleanAllLable;
		public Text timeLable;
		public Text taskLable;
		public GameObject clock;
		public Button pauseBtn;

		void Start()
		{
			pauseBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIClickSound();
				LevelManager.Instance.pauseGame();
			});
		}

		/// <summary>
		/// This open hides BaseUI.open and also opens expressionUI so the two screens show
		/// together. A call through a BaseUI reference runs only the base method.
		/// </summary>
		public void open()
		{
			base.open();
			UIManager.Instance.expressionUI.open();
		}

		/// <summary>
		/// Likewise, this close hides expressionUI together with this screen.
		/// </summary>
		public void close()
		{
			base.close();
			UIManager.Instance.expressionUI.close();
		}

		public void setScore(int score)
		{
			scoreLable.text = score.ToString();
		}

		public void setCombo(int combo)
		{
			comboLable.text = "x" + combo;
		}

		public void setPrize(int prize)
		{
			prizeLable.text = "+" + prize;
		}

		public void setClearCounter(int count)
		{
			clearCounterLable.text = count.ToString();
		}

		public void setCleanAll(int score)
		{
			cleanAllLable.text = "+" + score;
		}

		public void setTime(float time)
		{
			// Shows one decimal, so 4.56 becomes '4.6', using the current culture's decimal
			// separator.
			timeLable.text = time.ToString("0.0");
		}

		// Shakes the clock a little, once a frame while called.
		public void ShakeClock()
		{
			// Random.Range with ints excludes the maximum, so the angle is a whole degree from -10
			// to 10. The rotation is set rather than added, so it never drifts.
			clock.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-10, 11));
		}

		public void setTaskProgress(int current, int target)
		{
			taskLable.text = current + "/" + target;
		}
	}
}
