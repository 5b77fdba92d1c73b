/*
 * Declares the callback type that receives a detected time of day.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public delegate void TimeOfDayHandler( EDayTime eDayTime );
