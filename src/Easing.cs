using UnityEngine;
using System;

// Easing Delegate
public delegate float easing(float t, float b, float c, float d);
