using System;

namespace Com.Brabebex.Shared.Sound.Speex
{
    /// <summary>
    /// A fixed-capacity FIFO of values. Put throws when the values do not fit, unless overflow is
    /// allowed, in which case the oldest values are dropped. Not thread-safe.
    /// </summary>
    public class CircularBuffer<T>
    {
        private readonly T[] buffer;
        private readonly bool allowOverflow;
        private int head;
        private int size;

        public CircularBuffer(int capacity, bool allowOverflow)
        {
            buffer = new T[capacity];
            this.allowOverflow = allowOverflow;
        }

        public int Size
        {
            get { return size; }
        }

        public void Put(T[] values)
        {
            if (!allowOverflow && size + values.Length > buffer.Length)
                throw new InvalidOperationException("CircularBuffer overflow");
            foreach (var value in values)
            {
                buffer[(head + size) % buffer.Length] = value;
                if (size < buffer.Length)
                    size++;
                else
                    head = (head + 1) % buffer.Length;
            }
        }

        /// <summary>
        /// Takes up to count of the oldest values; when fewer are held, the rest of the returned
        /// array keeps its default values.
        /// </summary>
        public T[] Get(int count)
        {
            var result = new T[count];
            int taken = Math.Min(count, size);
            for (int i = 0; i < taken; i++)
                result[i] = buffer[(head + i) % buffer.Length];
            head = (head + taken) % buffer.Length;
            size -= taken;
            return result;
        }
    }
}
