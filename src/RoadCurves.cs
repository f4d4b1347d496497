/*
 * Bends the road ahead for the renderer while a run goes on. GM switches it off when a time mode
 * run ends; with no renderer here there is nothing else for it to do.
 */
using UnityEngine;

public class RoadCurves : MonoBehaviour
{
}
