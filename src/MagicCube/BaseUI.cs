using UnityEngine;

namespace MagicCube
{
	// A screen: open shows its object, close hides it.
	public class BaseUI : MonoBehaviour
	{
		public void open()
		{
			gameObject.SetActive(true);
		}

		public void close()
		{
			gameObject.SetActive(false);
		}
	}
}
