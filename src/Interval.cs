using UnityEngine;

//Substitute for setInterval function using CustomTimer class.
[AddComponentMenu("Scripts/Utils/Interval")]
public class Interval : MonoBehaviour 
{
	public const int MAX_COUNT = 64;
	private static int _timerCount;
	private static CustomTimer[] _timer;
	
	public void Start()
	{
        _timerCount = 0;
        _timer = new CustomTimer[MAX_COUNT];
	}
	
	public void Update()
	{
		// Skips the scan when no slot is in use; the count must stay in step with non-null slots.
		if(_timerCount > 0){
			for(int i = 0; i < MAX_COUNT; i++){
				if(_timer[i] != null){
					// Real time keeps counting while Time.timeScale is zero, so timers still fire
					// during pause.
					_timer[i].UpdateTimer(Time.realtimeSinceStartup);
				}
			}
		}		
	}
	
	//Sets an interval.
	//availableTimeSegs: time in seconds.
	//timerHnd: Your callback function.
	//Return an ID.
	public static int SetInterval(float timeSegs, TimerElapsed timerHnd){
		// Unlike the overload below, this one has no null check and throws if called before Start
		// has built the pool.
		for(int i = 0; i < MAX_COUNT; i++){
			if(_timer[i] == null){
				_timer[i] = new CustomTimer();
                _timer[i].Wake(Time.realtimeSinceStartup, timeSegs, timerHnd);
				_timerCount++;
				return i;
			}
		}
		// -1 means all 64 slots are taken; ClearInterval ignores it.
		return -1;
	}
	
	//Sets an interval.
	//availableTimeSegs: time in seconds.
	//timerHnd: Your callback function.
	//loop: true if you want this interval cycling.
	//Return an ID.
	public static int SetInterval(float timeSegs, TimerElapsed timerHnd, bool loop){
		if(_timer == null)
			return -1;
		for(int i = 0; i < MAX_COUNT; i++){
			if(_timer[i] == null){
				_timer[i] = new CustomTimer();
				_timer[i].Wake( Time.realtimeSinceStartup, timeSegs, timerHnd, loop);
				_timerCount++;
				return i;
			}
		}
		return -1;
	}

    //Modify an interval.
    public static void ClearInterval(int intervalId)
    {
        // Clearing an empty slot or id -1 is a no-op, so the count is decremented only once per timer.
        if(intervalId >= 0 && _timer[intervalId] != null)
        {
            _timer[intervalId].Sleep();
            _timer[intervalId] = null;
            _timerCount--;
        }
    }
    
    public static void ClearAll()
    {
        for (int i = 0; i < MAX_COUNT; i++)
        {
            if (_timer[i] != null)
            {
                _timer[i].Sleep();
                _timer[i] = null;
            }
        }

        _timerCount = 0;
    }
}
