// Stand-in for NGUI's BetterList<T>: a growable array with a public buffer and size.
public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] newList = new T[buffer == null ? 32 : buffer.Length * 2];
            if (buffer != null && size > 0)
            {
                buffer.CopyTo(newList, 0);
            }
            buffer = newList;
        }
        buffer[size++] = item;
    }

    public void Clear()
    {
        size = 0;
    }
}
