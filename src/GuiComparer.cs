/*
 * Orders GuiObjects by ascending finalDepth for sorting. Null entries come before any object and
 * two nulls count as equal. Objects of equal depth compare as 0, so the sort decides their
 * relative order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GuiComparer : IComparer<GuiObject> {
	
	public int Compare(GuiObject x, GuiObject y) {
	    if (x == null) {
	        if (y == null) {
	            return 0;
	        } else {
	            return -1;
	        }
	    } else {
	        if (y == null) {
	            return 1;
	        } else {
	            if(x.finalDepth < y.finalDepth)
	            	return -1;
	            if(x.finalDepth > y.finalDepth)
	            	return 1;
	            if(x.finalDepth == y.finalDepth)
	            	return 0;
	            	
	            return 0;
	        }
	    }
	}
	
}
