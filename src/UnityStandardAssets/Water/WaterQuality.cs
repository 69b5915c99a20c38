/*
 * Three quality levels, Low through High, valued 0 to 2 ascending.
 */
namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0
    }
}
