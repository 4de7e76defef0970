// Stand-in for the trail renderer plug-in: a component that draws nothing.
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour { }
