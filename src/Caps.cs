/*
 * Keeps numbered flags as bits of one unsigned 64-bit mask, with bit val standing for flag val,
 * plus an eight-slot name table used only for printing. Add, Remove and Contains work on single
 * bits, while Set and Get work on the whole mask.
 */
using System;

public class Caps{
    private const long MAX_CAPS = 8;
    private ulong _caps;
    private string[] _capNames = new string[MAX_CAPS];

    public Caps(){}

    public void Add(long val){
	// Math.Pow yields a double, so for val 3 the cast gives 8 and the OR sets bit 3.
	_caps |= (ulong) Math.Pow(2, val);
    }

    public void Add(long[] vals){
	for(long i = 0; i < vals.Length; i++){
	    Add(vals[i]);
	}
    }

    public void Clear(){
	// Registered names are cleared along with the bits.
	_caps = 0;
	for(long i = 0; i < MAX_CAPS; i++){
	    _capNames[i] = null;
	}
    }

    public void Remove(long val){
	_caps &= ~((ulong) Math.Pow(2, val));
    }

    public void Remove(long[] vals){
	for(int i = 0; i < vals.Length; i++){
	    Remove(vals[i]);
	}
    }

    public bool Contains(long val){
	// True when clearing the bit changes the mask: with mask 5 and val 2, 5 AND NOT 4 is 1, which
	// differs from 5, so true.
	return !(_caps == (_caps & ~((ulong) Math.Pow(2, val))));
    }

    public void Set(ulong caps){
	_caps = caps;
    }

    public ulong Get(){
	return _caps;
    }

    public void Print(){
	Console.WriteLine(_caps);
    }

    public void PrintAsList(){
	Console.Write("(");
	Console.Write(Contains(0) == false ? "0" : "1");

	for(long i = 1; i < MAX_CAPS; i++){
	    Console.Write(Contains(i) == false ? "0" : "1");
	}

	Console.Write(")\n");
    }

    public void RegisterCap(long val, string name){
	_capNames[val] = name;
    }

    public void UnregisterCap(long val){
	_capNames[val] = null;
    }

    public void PrintCaps(){
	for(long i = 0; i < MAX_CAPS; i++){
	    if(_capNames[i] == null){
		Console.WriteLine("CAP {0} : {1}", (i + 1), Contains(i) == false ? "Off" : "On");
	    }
	    else{
		Console.WriteLine("{0} : {1}", _capNames[i], Contains(i) == false ? "Off" : "On");
	    }
	}
    }

    public void PrintCapsOn(){
	for(long i = 0; i < MAX_CAPS; i++){
	    if(Contains(i)){
		if(_capNames[i] == null){
		    Console.WriteLine("CAP {0} : On", i);
		}
		else{
		    Console.WriteLine("{0} : On", _capNames[i]);
		}
	    }
	}
    }

    public bool ArePresent(Caps c){
	// True when every bit of c is also set here; an empty c gives true.
	return ((_caps & c._caps) == c._caps);
    }

    public bool AreNotPresent(Caps c){
	// True when no bit of c is set here.
	return ((~_caps & c._caps) == c._caps);
    }
}
