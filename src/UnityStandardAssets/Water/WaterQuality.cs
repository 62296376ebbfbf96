/*
 * Ranks water quality levels from Low, as 0, up to High, as 2.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2, Medium = 1, Low = 0
    }
}
