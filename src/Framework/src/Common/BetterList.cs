/*
 * Array-backed growable lists whose public buffer and size are read directly by callers, with an
 * optional static pool that recycles arrays by exact length. When UsePool is set, growing,
 * trimming and releasing hand the old array to the pool stamped with the time, and later requests
 * for the same length take one back; the static Update drops arrays that have waited longer than
 * timeOut seconds. The generic base handles growth, insertion, removal and an in-place exchange
 * sort, while the Color32, Vector2 and Vector3 subclasses add component-wise Add overloads and
 * AddRange copies that grow once for the whole range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a faster alternative to using standard array lists in Unity. It's an almost exact match
/// in terms of functionality, so just swap out array lists with this one.
/// </summary>
public class BetterList<T>
{
    /// <summary>
    /// Direct access to the buffer. Note that you should not use its 'Length' parameter, but instead use BetterList.size.
    /// </summary>

    public T[] buffer;
    /// <summary>
    /// Buckets keyed by array length; being a static of a generic class, there is one pool per
    /// element type T.
    /// </summary>
    private static Dictionary<int, BufferPair> sPool = new Dictionary<int, BufferPair>();
    /// <summary>
    /// Pool record for the current buffer; null when pooling is off or no pooled array has been
    /// taken.
    /// </summary>
    private BufferInfo currentBufferInfo = null;
    /// <summary>
    /// Count of live items; only buffer[0] to buffer[size - 1] are meaningful and later slots may
    /// hold old values.
    /// </summary>
    public int size;

    /// <summary>
    /// Checked at every allocation and release, so a list takes and returns arrays through the pool
    /// only while it is true.
    /// </summary>
    public static bool UsePool = false;
    /// <summary>
    /// Seconds a returned array may wait in its bucket before BufferPair.Update discards it.
    /// </summary>
    public static float timeOut = 30;

    /// <summary>
    /// Returns an array to the bucket for its length and stamps the return time; a null record is
    /// ignored, so callers pass currentBufferInfo without checking.
    /// </summary>
    private static void Push(BufferInfo bi)
    {
        if (bi == null) return;
        int len = bi.size;
        BufferPair list = null;
        if (!sPool.ContainsKey(len))
        {
            list = new BufferPair();
            list.size = len;
            sPool.Add(len, list);
        }


        list = sPool[len];
        bi.tm = Time.realtimeSinceStartup;
        bi.used = false;
        list.Push(bi);
    }

    /// <summary>
    /// Creates the length's bucket on first use; the array returned is exactly that long, recycled
    /// when one is waiting and new otherwise, and a recycled one keeps its old contents.
    /// </summary>
    private static BufferInfo GetBufferFromPool(int length)
    {
        if (!sPool.ContainsKey(length))
        {
            BufferPair list = new BufferPair();
            list.size = length;
            sPool.Add(length, list);
        }

        return sPool[length].Get();
    }

    private class BufferInfo
    {
        public T[] buff;
        public int size;
        public float tm;
        public bool used = false;
    }

    private class BufferPair
    {
        private List<BufferInfo> emptyList = new List<BufferInfo>();
        public int size;

        public void Push(BufferInfo bi)
        {
            emptyList.Add(bi);
        }

        /// <summary>
        /// Removes at most one expired array per call because of the break, so a backlog drains
        /// over several calls.
        /// </summary>
        public void Update(float t)
        {
            for (int i = 0, imax = emptyList.Count; i < imax; ++i)
            {
                BufferInfo bi = emptyList[i];
                if (t - bi.tm > timeOut)
                {
                    emptyList.Remove(bi);
                    break;
                }
            }
        }


        public BufferInfo Get()
        {
            BufferInfo b = null;
            if (emptyList.Count > 0)
            {
                // Hands out the longest-waiting array first.
                b = emptyList[0];
                emptyList.RemoveAt(0);
            }

            if (b == null)
            {
                b = new BufferInfo();
                b.buff = new T[size];
                b.size = size;
            }

            return b;
        }
    }

    /// <summary>
    /// Must be called regularly for expiry to happen; nothing else drops arrays from the pool.
    /// </summary>
    public static void Update()
    {
        float t = Time.realtimeSinceStartup;
        var e = sPool.GetEnumerator();
        while (e.MoveNext())
        {
            BufferPair bp = sPool[e.Current.Key];
            bp.Update(t);
        }
        e.Dispose();
    }

    /// <summary>
    /// Without the pool this leaves the list untouched.
    /// </summary>
    public void Destroy()
    {
        if (BetterList<T>.UsePool)
        {
            BetterList<T>.Push(currentBufferInfo);
            currentBufferInfo = null;
            buffer = null;
        }
    }

    /// <summary>
    /// Copies only the live items into an array exactly other.size long, so the first Add on the
    /// copy grows it; a source without a buffer yields an empty list.
    /// </summary>
    public BetterList(BetterList<T> other)
    {
        if (other.buffer == null)
        {
            return;
        }

        if (BetterList<T>.UsePool)
        {
            currentBufferInfo = BetterList<T>.GetBufferFromPool(other.size);
            buffer = currentBufferInfo.buff;
        }
        else
        {
            buffer = new T[other.size];
        }

        size = other.size;
        System.Array.Copy(other.buffer, buffer, other.size);
    }

    public BetterList()
    {
        buffer = null;
        size = 0;
    }

    /// <summary>
    /// Yields only the live items, in order.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        if (buffer != null)
            for (int i = 0; i < size; ++i)
                yield return buffer[i];
    }

    /// <summary>
    /// Only the array bounds are checked, so an index at or past size reaches a stale slot without
    /// error.
    /// </summary>
    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    /// <summary>
    /// Does nothing in the base class; the typed subclasses override it to add by reference.
    /// </summary>
    public virtual void Add(ref T item)
    {
    }

    /// <summary>
    /// Smallest power of two not below s, with 2 as the minimum: 33 gives 64 and 1 gives 2.
    /// </summary>
    private static int GetMinSize(int s)
    {
        int a = 2;
        while (a < s)
            a = a << 1;
        return a;
    }

    /// <summary>
    /// Expand the size of the buffer, ensuring that it's now twice the size.
    /// </summary>

    protected void AllocateMore()
    {
        // Doubles the array with a floor of 32: no buffer gives 32, a 10-slot array gives 32 and
        // 64 gives 128. The pooled path copies the whole old array before returning it to the
        // pool.
        if (BetterList<T>.UsePool)
        {
            BufferInfo bi = BetterList<T>.GetBufferFromPool((buffer != null) ? Mathf.Max(buffer.Length << 1, 32) : 32);

            if (buffer != null)
            {
                buffer.CopyTo(bi.buff, 0);
                BetterList<T>.Push(currentBufferInfo);
            }

            currentBufferInfo = bi;
            buffer = currentBufferInfo.buff;
        }
        else
        {
            T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
            // Skips the copy when nothing is live.
            if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
            buffer = newList;
        }
    }

    /// <summary>
    /// Makes room for at least size items while keeping existing contents.
    /// </summary>
    public void AllocateMoreWithSize(int size)
    {
        if (BetterList<T>.UsePool)
        {
            // Pooled path rounds up to a power of two and leaves the list alone if the current
            // array is already that long: 40 items with a 64-slot array returns early.
            int temp_size = BetterList<T>.GetMinSize(size);
            if (buffer != null && temp_size <= buffer.Length)
            {
                return;
            }

            BufferInfo bi = BetterList<T>.GetBufferFromPool(temp_size);
            if (buffer != null)
            {
                buffer.CopyTo(bi.buff, 0);
            }

            BetterList<T>.Push(currentBufferInfo);
            currentBufferInfo = bi;
            buffer = bi.buff;
        }
        else
        {
            T[] newList = null;

            int realSize = size;
            // Unpooled path starts from the current length or 32, whichever is larger, and doubles
            // while that is not strictly greater than size: 40 with no buffer gives 64, and 64
            // with a 64-slot array gives 128.
            int ss = buffer != null && buffer.Length > 32 ? buffer.Length : 32;

            while (realSize >= ss)
            {
                ss *= 2;
            }

            realSize = ss;
            if (buffer != null)
            {
                // Reached when no doubling was needed, so the current array already fits.
                if (realSize <= buffer.Length)
                {
                    return;
                }

                newList = new T[realSize];
                buffer.CopyTo(newList, 0);
                buffer = newList;
            }
            else
                buffer = new T[realSize];
        }
    }

    /// <summary>
    /// Trim the unnecessary space in the tail of the buffer.
    /// </summary>

    private void Trim()
    {
        // Shrinks the array to exactly size items; an empty list gives up its array entirely.
        if (size > 0)
        {
            if (size < buffer.Length)
            {
                if (BetterList<T>.UsePool)
                {
                    BufferInfo bi = BetterList<T>.GetBufferFromPool(size);
                    System.Array.Copy(buffer, 0, bi.buff, 0, size);

                    BetterList<T>.Push(currentBufferInfo);

                    buffer = bi.buff;
                    currentBufferInfo = bi;
                }
                else
                {
                    T[] newList = new T[size];
                    System.Array.Copy(buffer, 0, newList, 0, size);
                    buffer = newList;
                }
            }
        }
        else
        {
            if (BetterList<T>.UsePool)
            {
                BetterList<T>.Push(currentBufferInfo);
            }

            buffer = null;
            currentBufferInfo = null;
        }
    }

    /// <summary>
    /// Clear the array by resetting its size to zero. Note that the memory is not actually released.
    /// </summary>

    public void Clear()
    {
        // The array and its old values stay, so later Adds overwrite them without allocating.
        size = 0;
    }

    /// <summary>
    /// Clear the array and release the used memory.
    /// </summary>

    public void Release()
    {
        // The array goes back to the pool when pooling is on; the next Add allocates again.
        size = 0;
        if (BetterList<T>.UsePool)
        {
            BetterList<T>.Push(currentBufferInfo);
        }

        buffer = null;
        currentBufferInfo = null;
    }

    /// <summary>
    /// Add the specified item to the end of the list.
    /// </summary>

    public void Add(T item)
    {
        // Grows only when the array is missing or full.
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    /// <summary>
    /// Insert an item at the specified index, pushing the entries back.
    /// </summary>

    public void Insert(int index, T item)
    {
        // Grows before shifting so the slot at size exists; an index outside 0 to size - 1,
        // including size itself or -1, appends instead.
        if (buffer == null || size == buffer.Length) AllocateMore();

        if (index > -1 && index < size)
        {
            // Shifts from the end backwards so no item is overwritten before it moves.
            for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
            buffer[index] = item;
            ++size;
        }
        else Add(item);
    }

    /// <summary>
    /// Returns whether the specified item is within the list.
    /// </summary>

    public bool Contains(T item)
    {
        if (buffer == null) return false;

        // Compares with the stored item's own Equals.
        for (int i = 0; i < size; ++i)
            if (buffer[i].Equals(item)) return true;

        return false;
    }

    /// <summary>
    /// Return the index of the specified item.
    /// </summary>

    public int IndexOf(T item)
    {
        if (buffer == null) return -1;

        for (int i = 0; i < size; ++i)
            if (buffer[i].Equals(item)) return i;

        return -1;
    }

    /// <summary>
    /// Remove the specified item from the list.
    /// </summary>

    public bool Remove(T item)
    {
        if (buffer != null)
        {
            // Unlike Contains and IndexOf, this compares through the default equality comparer.
            EqualityComparer<T> comp = EqualityComparer<T>.Default;

            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item))
                {
                    // Only the first match goes; later items shift left one place and the vacated
                    // last slot is reset to default.
                    --size;
                    buffer[i] = default(T);
                    for (int b = i; b < size; ++b) buffer[b] = buffer[b + 1];
                    buffer[size] = default(T);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Remove an item at the specified index.
    /// </summary>

    public void RemoveAt(int index)
    {
        // Out-of-range indexes and a list without a buffer are ignored.
        if (buffer != null && index > -1 && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
            buffer[size] = default(T);
        }
    }

    /// <summary>
    /// Remove an item from the end.
    /// </summary>

    public T Pop()
    {
        // An empty list returns default(T) rather than throwing.
        if (buffer != null && size != 0)
        {
            T val = buffer[--size];
            // Resetting the slot drops the reference held beyond size.
            buffer[size] = default(T);
            return val;
        }
        return default(T);
    }

    /// <summary>
    /// Mimic List's ToArray() functionality, except that in this case the list is resized to match the current size.
    /// </summary>

    public T[] ToArray()
    {
        // Returns the list's own array, not a copy, so writes through it change the list; its
        // length equals size, and an empty list returns null.
        Trim();
        return buffer;
    }

    /// <summary>
    /// List.Sort equivalent. Doesn't allocate any memory, unlike ArrayList.
    /// </summary>

    public delegate int CompareFunc(T left, T right);


    /// <summary>
    /// Exchange sort in place: each pass swaps adjacent pairs the comparer ranks as greater than
    /// zero, and passes repeat until one swaps nothing, so equal items keep their order. The next
    /// pass starts one slot before the last in-order pair seen ahead of the first swap. For
    /// 1,2,3,5,4 the first pass leaves start at 1 and swaps 5 and 4, so the second pass begins at
    /// index 1 and finds nothing to swap.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public void Sort(CompareFunc comparer)
    {
        int start = 0;
        int max = size - 1;
        bool changed = true;

        while (changed)
        {
            changed = false;

            for (int i = start; i < max; ++i)
            {
                // Compare the two values
                if (comparer(buffer[i], buffer[i + 1]) > 0)
                {
                    // Swap the values
                    T temp = buffer[i];
                    buffer[i] = buffer[i + 1];
                    buffer[i + 1] = temp;
                    changed = true;
                }
                else if (!changed)
                {
                    start = (i == 0) ? 0 : i - 1;
                }
            }
        } // while
    }

    /// <summary>
    /// Does nothing in the base class.
    /// </summary>
    public virtual void GetAt(ref T v, int index)
    {
    }

    /// <summary>
    /// The float Add overloads throw unless a subclass overrides them; BetterListVector2 supplies
    /// the two-value forms and BetterListVector3 both the two- and three-value forms.
    /// </summary>
    public virtual void Add(ref float x, ref float y)
    {
        throw new System.Exception("function not inherit");
    }

    public virtual void Add(ref float x, ref float y, ref float z)
    {
        throw new System.Exception("function not inherit");
    }

    public virtual void Add(float x, float y)
    {
        throw new System.Exception("function not inherit");
    }

    public virtual void Add(float x, float y, float z)
    {
        throw new System.Exception("function not inherit");
    }
}

public class BetterListColor32 : BetterList<Color32>
{
    /// <summary>
    /// Grows once for the combined count, then copies l's live items after this list's own; a
    /// source without a buffer adds nothing.
    /// </summary>
    public void AddRange(ref BetterListColor32 l)
    {
        if (l.buffer == null) return;
        AllocateMoreWithSize(size + l.size);
        System.Array.Copy(l.buffer, 0, buffer, size, l.size);
        size += l.size;
    }

    public override void Add(ref Color32 item)
    {
        // Copies the channels into the next slot one by one.
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].r = item.r;
        buffer[size].g = item.g;
        buffer[size].b = item.b;
        buffer[size].a = item.a;
        size++;
    }
}

public class BetterListVector2 : BetterList<Vector2>
{
    public void AddRange(ref BetterListVector2 l)
    {
        if (l.buffer == null) return;
        AllocateMoreWithSize(size + l.size);
        System.Array.Copy(l.buffer, 0, buffer, size, l.size);
        size += l.size;
    }

    /// <summary>
    /// Writes x and y straight into the next slot, growing first when full.
    /// </summary>
    public override void Add(ref float x, ref float y)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        size++;
    }

    public override void Add(float x, float y)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        size++;
    }

    public override void Add(ref Vector2 item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = item.x;
        buffer[size].y = item.y;
        size++;
    }
}

public class BetterListVector3 : BetterList<Vector3>
{
    static public bool useVec = false;
    /// <summary>
    /// Scratch vector for AddRangeWithMatrix, shared by every list; that method never writes its z.
    /// </summary>
    static public Vector3 tmpVec = Vector3.zero;

    /// <summary>
    /// Helper function that adds a list of positions while taking the specified matrix into consideration.
    /// </summary>

    public void AddRangeWithMatrix(ref BetterListVector3 l, ref Matrix4x4 m)
    {
        // Replaces this list's contents with l's points transformed as positions by the first two
        // rows of m only: x and y come from the matrix, z from tmpVec. With a pure translation of
        // 5 along x, (1, 2, 3) becomes (6, 2, tmpVec.z).
        AllocateMoreWithSize(l.size);
        float m00 = m[0, 0];
        float m01 = m[0, 1];
        float m02 = m[0, 2];
        float m03 = m[0, 3];
        float m10 = m[1, 0];
        float m11 = m[1, 1];
        float m12 = m[1, 2];
        float m13 = m[1, 3];
        for (int i = 0, imax = l.size; i < imax; ++i)
        {
            Vector3 v = l.buffer[i];
            tmpVec.x = m00 * v.x + m01 * v.y + m02 * v.z + m03 * 1f;
            tmpVec.y = m10 * v.x + m11 * v.y + m12 * v.z + m13 * 1f;
            buffer[i] = tmpVec;
        }

        // Size is set rather than added to, since the loop wrote from index 0.
        size = l.size;
    }

    public void AddRange(ref BetterListVector3 l)
    {
        if (l.buffer == null) return;
        // Same grow-once-then-copy as the other AddRange overloads.
        AllocateMoreWithSize(size + l.size);
        System.Array.Copy(l.buffer, 0, buffer, size, l.size);
        size += l.size;
    }

    public override void Add(ref Vector3 item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = item.x;
        buffer[size].y = item.y;
        buffer[size].z = item.z;
        size++;
    }

    /// <summary>
    /// The two-value forms set z to zero.
    /// </summary>
    public override void Add(ref float x, ref float y)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        buffer[size].z = 0f;
        size++;
    }

    public override void Add(ref float x, ref float y, ref float z)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        buffer[size].z = z;
        size++;
    }

    public override void Add(float x, float y)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        buffer[size].z = 0f;
        size++;
    }

    public override void Add(float x, float y, float z)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size].x = x;
        buffer[size].y = y;
        buffer[size].z = z;
        size++;
    }
}
