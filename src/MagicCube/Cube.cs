using UnityEngine;

namespace MagicCube
{
	// One piece of the block, and once it lands, of the board.
	public class Cube : MonoBehaviour
	{
		public int cubeColor;
		private float moveTime;
		private GameObject power;
		private int powerID = -1;

		public void setColor(int color)
		{
			cubeColor = color;
		}

		// Takes the cell and moves there over the given seconds.
		public void setGrid(Grid grid, float seconds)
		{
			grid.cube = this;
			moveTime = seconds;
			iTween.MoveTo(gameObject, grid.transform.position, seconds);
		}

		public bool isStand()
		{
			return moveTime <= 0;
		}

		// The effect rides on the cube; its power is the one of the cube's colour.
		public void setPower(GameObject effect)
		{
			power = effect;
			powerID = cubeColor;
			effect.transform.position = transform.position;
			effect.transform.parent = transform;
		}

		public int getPowerID()
		{
			return power ? powerID : -1;
		}

		void Update()
		{
			moveTime -= Time.deltaTime;
		}
	}
}
