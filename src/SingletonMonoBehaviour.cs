using UnityEngine;

/// <summary>
/// 单例MonoBehaviour的父类.
/// 子类的实现在该类的要求上, 还有一些规定, 详细请看Init方法的说明.
/// </summary>
/// <typeparam name="T">任意MonoBehaviour类型.</typeparam>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour
	where T : Component
{
	private static T instance;

	public abstract void Init();

	public virtual void Awake()
	{
		if (instance == null || instance == this)
		{
			instance = this as T;
			Init();
		}
		else
		{
			// A duplicate destroys its whole GameObject, so the instance already held (or else the
			// first to wake) keeps the slot, and Init runs only for that one.
			Destroy(gameObject);
		}
	}

	public virtual void OnApplicationQuit()
	{
		instance = null;
	}

	protected virtual void OnDestroy()
	{
		// Only the held instance clears the slot; a duplicate destroyed in Awake leaves the held
		// reference in place.
		if (instance != null && instance == this)
		{
			Debug.Log("[SingletonMonoBehaviour] destory singleton. type=" + typeof(T));
			instance = null;
		}
	}

	/// <summary>
	/// 单例属性
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				// Instance can be read before any Awake, so it falls back to an existing object,
				// then to a new one.
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	public static bool IsInit
	{
		get
		{
			return instance != null;
		}
	}
}
