using UnityEngine;

namespace WelbeVel.Common
{
	/// <summary>
	/// One component of type T per scene, reached through Instance: the scene's own one, or a new
	/// GameObject that carries it when the scene has none.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (instance == null)
			{
				instance = (T)this;
			}
		}
	}
}
