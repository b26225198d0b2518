using Com.Brabebex.Shared.Sound.Speex;

namespace Com.Brabebex.Shared.Sound
{
	// This class is used to cycle short array values
	public class CycleBuffer {
			
		private CircularBuffer<short> circularBuffer;
			
		public CycleBuffer(int capacity) {
			circularBuffer = new CircularBuffer<short> (capacity, false);
		}
		
		public void Add(short[] arr) {
			lock (circularBuffer) {
				circularBuffer.Put (arr);
			}
		}
		public short[] Poll(int numOfElems) {
			if (numOfElems <= 0) {
				return null;
			}
			lock (circularBuffer) {
				return circularBuffer.Get (numOfElems);
			}
		}
		
		public int Size() {
			lock (circularBuffer) {
				return circularBuffer.Size;
			}
		}
		
	}
}
