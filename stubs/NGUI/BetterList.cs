// Stand-in for NGUI: BetterList, a growable list with a public size that the grids hand out.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }

    public T[] ToArray()
    {
        T[] arr = new T[size];
        System.Array.Copy(buffer, arr, size);
        return arr;
    }

    /// <summary>
    /// Unlike NGUI's stable neighbour-swapping sort, Array.Sort here may reorder items that compare
    /// equal.
    /// </summary>
    public void Sort(System.Comparison<T> comparer) { System.Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer)); }

    public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
