using UnityEngine;

namespace MagicCube
{
	// A cell of the board; cube is the piece standing in it.
	public class Grid : MonoBehaviour
	{
		[HideInInspector]
		public Cube cube;
	}
}
