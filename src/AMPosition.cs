/*
 * Defines two vertical placements, Top and Bottom, as an enum.
 */
using UnityEngine;

public enum AMPosition { Top, Bottom }
