/*
 * Treats the object's children as control points of a uniform cubic B-spline and draws the curve
 * and numbered points as gizmos, both in the editor and in play. When the child count changes,
 * Update gathers and renames the children and measures each segment; every frame it rebuilds the
 * total length and a table of sampled points. GetPointAtDistance uses the segment lengths to place
 * a point along the curve, and the GetAproximation methods find the nearest sample. Segment i uses
 * points i-2 to i+1, so n children give segments 2 to n-2.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class Curve : MonoBehaviour {

    /// <summary>
    /// Sampled points, ten per segment plus the start, filled by CalculateLength.
    /// </summary>
    [HideInInspector]public Vector3[] aproximation;
    [HideInInspector]public GameObject[] point;
    public float steps = 3;
    public float scale = 0.2f;
    /// <summary>
    /// Arc length of each segment by segment number; slots 0, 1 and the last stay 0.
    /// </summary>
    [HideInInspector]public float[] length;
    [HideInInspector]public float lengthTotal;
    int lengthCount;
    [HideInInspector]
    public int prevCount = -1;
    [HideInInspector]
    public string[] textNumber = { "Number0Icon.png", "Number1Icon.png", "Number2Icon.png", "Number3Icon.png", "Number4Icon.png", "Number5Icon.png", "Number6Icon.png", "Number7Icon.png", "Number8Icon.png", "Number9Icon.png" };
    int[] indexNumber = new int[8];
    int indexNumberCount;

	float calc1;
	float calc2;
	float calc3;
	float calc4;
	float px;
	float py;
	float pz;

    Vector3 aproximationPos = Vector3.zero;


    /// <summary>
    /// Gets the nearest aproximation to the point.
    /// </summary>
    /// <returns>The aproximation from current.</returns>
    /// <param name="index">Index.</param>
    /// <param name="vec">Vec.</param>
    public int GetAproximationFromCurrent (int index, Vector3 vec) {
        Vector3 diff;
        float dist;

        // Distances are squared, so only samples within about 1000 units can win; otherwise the
        // start index comes back unchanged.
        float smallestDist = 999999;
        int resIndex = index;

        
        // Searches only from index onward, so the result never moves back along the curve.
        for (int i = index; i < lengthCount; i++ ) {
            diff = (aproximation[i] - vec);
            dist = diff.x * diff.x + diff.z * diff.z + diff.y * diff.y;

            if (dist < smallestDist) {
                smallestDist = dist;
                resIndex = i;
            }
        }
        aproximationPos = aproximation[resIndex];
        return resIndex;
    }

    /// <summary>
    /// Gets the nearest aproximation to the point.
    /// </summary>
    /// <returns>The aproximation.</returns>
    /// <param name="vec">Vec.</param>
    public int GetAproximation (Vector3 vec) {

        Vector3 diff;
        float dist;

        // Same search over all samples; returns 0 when none is in range.
        float smallestDist = 999999;
        int index = 0;


        for (int i = 0; i < lengthCount; i++ ) {
            diff = (aproximation[i] - vec);
            dist = diff.x * diff.x + diff.z * diff.z  + diff.y * diff.y;
            
            if (dist < smallestDist) {
                smallestDist = dist;
                index = i;
            }
        }
        return index;
    }
    void Update () {

        int childCount = gameObject.transform.childCount;

        if (childCount == 0) {
            prevCount = -1;
        }
        //if it has more than 1 child inside
        if (childCount > 1) {
            // Points and segment lengths refresh only when the child count changes, so moving a
            // point updates the total and samples but not length[].
            if (prevCount != childCount) {
                point = new GameObject[childCount];
                length = new float[childCount];

                for (int i = 0; i < childCount; i++ ) {
                    point[i] = gameObject.transform.GetChild(i).gameObject;
                    point[i].name = "Control" + i;
                }

                length[0] = 0;
                length[1] = 0;
                length[childCount-1] = 0;

                for (int i = 2; i < childCount-1; i++) {
                    CalculateLengthInSegment(i);
                }

                prevCount = childCount;
            }

            CalculateLength();
        }
	}

    /// <summary>
    /// Splits number into decimal digits, least significant first: 12 gives 2 then 1 with a count
    /// of 2, and 0 gives a count of 0. At most eight digits fit.
    /// </summary>
    private void SetIndexes(int number) {
        //Set indexes
        int dec = 0;
        int val = number;
        indexNumberCount = 0;

        while (val != 0) {
            dec = val % 10;
            val = val / 10;

            indexNumber[(indexNumberCount)] = dec;
            indexNumberCount++;
        }
    }

    void OnDrawGizmos () {

        //Just to see
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(aproximationPos, 15);


        // Fewer than four points make no full segment.
        if (gameObject.transform.childCount < 4) {
			return;
		}

		Gizmos.color = Color.white;
		Vector3 lastPos = GetPoint(2, 0.0f);
		
		for (int i = 2; i < point.Length-1; i++) {
			
			for (int n = 1; n <= steps; n++) {
				Vector3 pos = GetPoint(i, n/steps);
				Gizmos.DrawLine(lastPos, pos);
				lastPos = pos;
			}
            Gizmos.DrawIcon(point[i].transform.position, "pointIcon.png");
			
		}

        Gizmos.DrawIcon(GetPoint(2, 0.0f), "frameIcon.png");
        Gizmos.DrawIcon(GetPoint(point.Length - 2, 1f), "frameIcon.png");

        Gizmos.color = Color.black;
	}

	void OnDrawGizmosSelected()
	{
		if (gameObject.transform.childCount < 4) {
			return;
		}

		Gizmos.color = Color.white;
		Vector3 lastPos = GetPoint(2, 0.0f);
		
		for (int i = 2; i < point.Length-1; i++) {
			
			for (int n = 1; n <= steps; n++) {
				Vector3 pos = GetPoint(i, n/steps);
				Gizmos.DrawLine(lastPos, pos);
				lastPos = pos;
			}
			
		}

        Gizmos.DrawIcon(GetPoint(2, 0.0f), "frameIcon.png");
        Gizmos.DrawIcon(GetPoint(point.Length - 2, 1f), "frameIcon.png");

		Gizmos.color = Color.gray;

		for (int i = 0; i < point.Length-1; i++) {
            Gizmos.DrawIcon(point[i].transform.position, "pointIcon.png");
			Gizmos.DrawLine(point[i].transform.position, point[i+1].transform.position);
		}
        Gizmos.DrawIcon(point[point.Length-1].transform.position, "pointIcon.png");

        //Drawing lines, not needed, but could help
        for (int i = 0; i < point.Length - 1; i++) {

            SetIndexes(i);

            //This step is for displaying only a 0
            if (i == 0) {
                Gizmos.DrawIcon(point[i].transform.position, textNumber[0]);
            } else {
                for (int j = 0; j < indexNumberCount; j++) {
                    // Each digit sits further left along the camera's right axis: with two digits
                    // the offsets are 4 and 8 times scale, leaving the least significant digit
                    // rightmost.
                    Gizmos.DrawIcon(point[i].transform.position - Camera.main.transform.right * scale * ((indexNumberCount * 4) / 2 + j * 4), textNumber[indexNumber[j]]);
                }
            }
            Gizmos.DrawLine(point[i].transform.position, point[i + 1].transform.position);
        }

        SetIndexes(point.Length-1);
        for (int i = 0; i < indexNumberCount; i++) {
            Gizmos.DrawIcon(point[point.Length - 1].transform.position - Camera.main.transform.right * scale * ((indexNumberCount * 4) / 2 + i * 4), textNumber[indexNumber[i]]);
        }
	}
	
	/**
	 * Total length of control points 
	 **/
	public float CalculateLength() {
		
		float curveSteps = 10;
		
		Vector3 prev;
		
		Vector3 lastPos = GetPoint(2, 0.0f);
		lengthTotal = 0;
		// The chord ends are kept as the aproximation points that GetAproximation searches.
		aproximation = new Vector3[Math.Max(point.Length-3, 0) * (int)curveSteps + 1];
		lengthCount = 0;
		aproximation[lengthCount++] = lastPos;
		for (int i = 2; i < point.Length-1; i++) {
			for (int n = 1; n <= curveSteps; n++) {
				prev = lastPos;
				lastPos = GetPoint(i, n/curveSteps);
				aproximation[lengthCount++] = lastPos;
				Vector3 diff = lastPos-prev;
				
				// The total is a sum of straight chords between samples, so it never exceeds the
				// true arc length.
				lengthTotal += diff.magnitude;
			}
			
        }
		
		
		return lengthTotal ;
	}
	
	/**
	 * Length of control point inside segment 
	 **/
	private float CalculateLengthInSegment(int index) {
		// Numbers outside the segment range return -1 or -2 without measuring.
		if (index < 2) {
			return -1;
		}
		
		if (index > point.Length-1) {
		 	return -2;
		 
		}
		
		float curveSteps = 10;
		
		Vector3 prev;
		
		Vector3 lastPos = GetPoint(index, 0.0f);
		length[index] = 0;
		for (int n = 1; n <= curveSteps; n++) {
			prev = lastPos;
			lastPos = GetPoint(index, n/curveSteps);
			Vector3 diff = lastPos-prev;
			
			length[index] += diff.magnitude;
			
		}
		
		
		return length[index];
	}
	
	
	private Vector3 GetPoint(int i, float t) {

        // With fewer than four children there is no segment, and the origin is returned.
        if (gameObject.transform.childCount < 4) {
            Vector3 origin = new Vector3(0, 0, 0);
            return origin;
        }
		// Uniform cubic B-spline weights, each divided by 6 below: (1-t)^3, 3t^3-6t^2+4,
		// -3t^3+3t^2+3t+1 and t^3. At t=0 the point is (P0 + 4P1 + P2)/6, so the curve passes near
		// the control points, not through them.
		calc1 = (( -t + 3)* t -3 )* t + 1;
		calc2 = (( 3*t -6 ) * t * t + 4);
		calc3 = (( -3*t + 3 ) * t + 3 ) * t + 1;
		calc4 = t * t * t;
		
		px = calc1 / 6 * point[i-2].transform.position.x;
		py = calc1 / 6 * point[i-2].transform.position.y;
		pz = calc1 / 6 * point[i-2].transform.position.z;
		
		px += calc2 / 6 * point[i-1].transform.position.x;
		py += calc2 / 6 * point[i-1].transform.position.y;
		pz += calc2 / 6 * point[i-1].transform.position.z;
		
		
		px += calc3 / 6 * point[i+0].transform.position.x;
		py += calc3 / 6 * point[i+0].transform.position.y;
		pz += calc3 / 6 * point[i+0].transform.position.z;
		
		
		px += calc4 / 6 * point[i+1].transform.position.x;
		py += calc4 / 6 * point[i+1].transform.position.y;
		pz += calc4 / 6 * point[i+1].transform.position.z;
		
		Vector3 pos = new Vector3(px,py,pz);
		return pos;
	}

	/**
	 * Returns a point at a distance from the initial point
	 **/
	public Vector3 GetPointAtDistance (float distance, out int val) {
		
		int curveIndex = 2;
		int indexToUse = -1;
		bool finish = false;
		float curveLengthControl = length[curveIndex];
		// val reports the outcome: 0 for a negative distance, 1 past the end, -1 otherwise.
		val = -1;

		if (distance < 0) {
			finish = true;
			val = 0;
			return GetPoint(2, 0);
		}
		// Adds segment lengths until the running total reaches distance.
		while(!finish) {
			if (curveIndex >= point.Length-1) {
				finish = true;
			} else if (distance > curveLengthControl) {
				curveIndex +=1;
				curveLengthControl += length[curveIndex];
				
			} else {
				finish = true;
				indexToUse = curveIndex;
			}
			
		}
		
		if (indexToUse != -1) {
			// Example: segment lengths 4 and 6 with distance 7: the total reaches 10 in segment 3,
			// so 3 of its 6 units are used and t is 0.5. The parameter t does not follow arc
			// length evenly, so the point is approximate.
			float lengthToDist = length[indexToUse] - (curveLengthControl - distance);
			
			float t = lengthToDist / length[indexToUse];
			
			return GetPoint(indexToUse, t);
		} else {
			//this is the end
			val = 1;
			return GetPoint(point.Length-2, 1);
		}
		
	}
	
}
