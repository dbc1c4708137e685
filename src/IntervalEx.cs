/*
 * Keeps up to sixteen System.Threading timers in a static slot table. Each SetInterval takes the
 * first free slot and returns its index, or -1 when all slots are used. Callbacks run on
 * thread-pool threads, not on Unity's main thread. ClearInterval and ClearAll dispose the timers
 * and free their slots.
 */
using System.Threading;

public class IntervalEx
{
	public const int MAX_COUNT = 16;

	private static Timer[] _timer = new Timer[MAX_COUNT];
	
	public static int SetInterval(float timeSegs, TimerCallback tcb)
	{
		for(int i = 0; i < MAX_COUNT; i++){	
			if(_timer[i] == null){
				// A period of -1 fires the callback once after the delay, and the slot stays taken
				// until it is cleared.
				_timer[i] = new Timer(tcb, null, (int)(timeSegs*1000), -1);
				return i;
			}
		}
		return -1;
	}
	
	public static int SetInterval(float timeSegs, TimerCallback tcb, object param)
	{
		for(int i = 0; i < MAX_COUNT; i++){	
			if(_timer[i] == null){
				_timer[i] = new Timer(tcb, param, (int)(timeSegs*1000), -1);
				return i;
			}
		}
		return -1;
	}
	
	//if interval its float.MaxValue it doesn't repeat
	public static int SetInterval(float timeSegs, TimerCallback tcb, object param, float interval)
	{
		for(int i = 0; i < MAX_COUNT; i++){	
			if(_timer[i] == null){
				// Both the delay and the interval are seconds; 1.5 gives 1500 ms.
				_timer[i] = new Timer(tcb, param, (int)(timeSegs*1000), interval!=float.MaxValue?(int)(interval*1000):-1);
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Reports the slot the next SetInterval would use.
	/// </summary>
	public static int GetNextIntervalId()
	{
		for(int i = 0; i < MAX_COUNT; i++){	
			if(_timer[i] == null)
				return i;
		}
		return -1;
	}

	public static void ClearInterval(int intervalId)
	{
		if(_timer[intervalId] != null)
		{
            _timer[intervalId].Dispose();
			_timer[intervalId] = null;
		}
	}
	
	public static void ClearAll()
	{
		for(int i = 0; i < MAX_COUNT; i++)
		{
			if(_timer[i] != null)
			{
                _timer[i].Dispose();
				_timer[i] = null;
			}
		}		
	}
}
