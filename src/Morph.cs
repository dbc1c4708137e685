/*
 * Collects the transforms under two roots in the same depth-first order, so index i names the same
 * bone in each list. MorphModel blends two such lists into a third by index; Start uses it to copy
 * the initial pose onto the model. MorphUpdate blends from the initial pose toward the current
 * Action's pose by v. It builds that Action's list on first use from the first child of a child
 * named playerSK. shake resets selected bones to stored positions before offsetting them at
 * random.
 */
using UnityEngine;
using System.Collections;

public partial class Morph : MonoBehaviour {
	public GameObject modelRoot;
	public GameObject initialModelRoot;
	/// <summary>
	/// These are parallel arrays; blending assumes the hierarchies have the same shape and order.
	/// </summary>
	private Transform[] modelTransforms;
	private ArrayList tempModelTransforms;
	private Transform[] initialModelTransforms;
	private ArrayList tempInitialModelTransforms;
	public float ivalue;
	
	private Action _currentAction;
	
	Vector3 v3= Vector3.zero;
	
	// Use this for initialization
	void Start () {
		// Each call to GetTransforms appends to the list it is given, so each hierarchy needs its
		// own list.
		tempModelTransforms = new ArrayList();
		tempInitialModelTransforms = new ArrayList();
		
		
		modelTransforms 		= GetTransforms(modelRoot,tempModelTransforms);
		initialModelTransforms 	= GetTransforms(initialModelRoot,tempInitialModelTransforms);
		// A value of 1 returns the second list, so this copies the initial pose onto the model.
		MorphModel(initialModelTransforms,initialModelTransforms,modelTransforms,1);
		GetBonesForShaking();
		
	}
	
	/// <summary>
	/// Makes one new GameObject per transform, copying local and then world pose. The new object is
	/// then parented under the original's parent.
	/// </summary>
	Transform[] Clone(Transform[] original)
	{
		int l = original.Length;
		Transform[] transforms = new Transform[l];
		for(int i=0;i < l ;i++)
		{
			Transform temp;
			GameObject tempo = new GameObject();
			temp = tempo.transform;
			temp.localPosition = new Vector3(original[i].localPosition.x,
                                             original[i].localPosition.y,
                                             original[i].localPosition.z);
			temp.localRotation = new Quaternion(original[i].localRotation.x,
                                                original[i].localRotation.y,
                                                original[i].localRotation.z,
                                                original[i].localRotation.w);
            temp.position = new Vector3(original[i].position.x,
                                        original[i].position.y,
                                        original[i].position.z);
            temp.rotation = new Quaternion(original[i].rotation.x,
                                                original[i].rotation.y,
                                                original[i].rotation.z,
                                                original[i].rotation.w);
			
			// Setting parent keeps the world pose set just above.
			tempo.transform.parent = original[i].transform.parent;
			transforms[i]=tempo.transform;
		}
		return transforms;
	}
	
	Transform[] toTransformArray(ArrayList al)
	{
		int count = al.Count;
		Transform[] a = new Transform[count];
		for(int i=0;i<count;i++){
			a[i] = (Transform)al[i];
		}
		return a;
	}
	
	Transform[] GetTransforms(GameObject go, ArrayList al)
	{
		// Order is root first, then depth-first: child 0, its descendants, then child 1 and so on.
		al.Add (go.transform);
		GetChilds(go.transform,al);
		return toTransformArray(al);
	}
	
	void ToInitial()
	{
		// Loops over the initial list's length, so the model list must be at least as long.
		int l = initialModelTransforms.Length;
		for(int i=0;i<l;i++)
		{
			modelTransforms[i].position = initialModelTransforms[i].position;
			modelTransforms[i].rotation = initialModelTransforms[i].rotation;
		}
	}
	
	void GetChilds(Transform parent, ArrayList al)
	{
		int numChilds = parent.GetChildCount();
		if(numChilds == 0) return;
		for(int i=0;i<numChilds;i++)
		{
			Transform aChild = parent.GetChild(i);
			al.Add (aChild);
			GetChilds(aChild,al);
		}
	}
	
	void MorphModel(Transform[] t1, Transform[] t2, Transform[] final, float value)
	{
		int size = t1.Length;
		for(int i=0;i<size;i++)
		{
			// At value 0 the result equals t1, at 1 it equals t2.
			final[i].localPosition = Vector3.Slerp(t1[i].localPosition,t2[i].localPosition,value);
			final[i].localRotation = Quaternion.Slerp(t1[i].localRotation,t2[i].localRotation,value);
			
		}
	}
	
	/// <summary>
	/// Returns the first child of the first direct child named playerSK, or null if there is none.
	/// </summary>
	GameObject FindSK(GameObject go){
		foreach (Transform child in go.transform)
		{
			if(child.name == "playerSK"){
				Transform ch = child.GetChild(0);
				return ch.gameObject;
			}
		}
		return null;
	}
	
	public void MorphUpdate(float v)
	{
		ivalue = v;
		if(_currentAction == null) return;
		// Built once and stored on the Action, so later calls reuse it.
		if(_currentAction.interpolationTransforms==null)
			_currentAction.interpolationTransforms = GetTransforms(FindSK(_currentAction.interpolationRoot),new ArrayList());
		
		
		MorphModel(initialModelTransforms, _currentAction.interpolationTransforms, modelTransforms, v);
	}
	
	public void DoMorph(Action a)
	{
		_currentAction = a;
	}
	
	public GameObject []bonesForShakingGO;
	Transform []bonesForShake;
	Vector3 []originalBonesPositions;
	public float shakeRange;
	int size;
	Quaternion qtemp;
	void shake(){
		
		
		// Resetting first means each call offsets from the stored positions by at most shakeRange
		// per axis, instead of drifting.
		for(int i = 0; i < size; i++){
			bonesForShake[i].localPosition = originalBonesPositions[i];
		}
		
		for(int i = 0; i < size; i++){
			
			
			v3 = bonesForShake[i].localPosition;
			v3.x += Random.RandomRange(-shakeRange,shakeRange);
			v3.y += Random.RandomRange(-shakeRange,shakeRange);
			v3.z += Random.RandomRange(-shakeRange,shakeRange);
			
			bonesForShake[i].localPosition = v3;
		}
	}
}
