namespace RENNOTIA
{
	/// <summary>
	/// A pool of copies of one object: ObtainPrefabInstance hands one out, RecyclePrefabInstance takes
	/// it back. AbstractPrefabPool implements it.
	/// </summary>
	public interface IPrefabPool<T>
	{
		int UnrecycledPrefabCount { get; }

		int AvailablePrefabCount { get; }

		int AvailablePrefabCountMaximum { get; }

		T ObtainPrefabInstance();

		void RecyclePrefabInstance(T prefab);
	}
}
