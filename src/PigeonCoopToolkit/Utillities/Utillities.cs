using UnityEngine;

namespace PigeonCoopToolkit.Utillities
{
    /// <summary>
    /// Extension of Unity Gizmos.
    /// </summary>
    public static class GizmosExtra
    {
        /// <summary>
        /// Draws a circle using Unity Gizmos. (UnityEngine.Gizmos)
        /// </summary>
        /// <param name="position">The centre point of the circle.</param>
        /// <param name="up">The normal of the circle. [Straight ahead of it if it were a disc]</param>
        /// <param name="size">The size in unity units.</param>
        /// <param name="divisions">How many parts the circle should have.</param>
        public static void GizmosDrawCircle(Vector3 position, Vector3 up, float size, int divisions)
        {
            // Create a vector on the canvas, that has angle forward degree we can rotate around up
            // We rotate the vector the desired amount each iteration and then apply size of the circle
            // we then show a line from the last point to the new point.
            
            //First iteration
            Vector3 lastpoint= Quaternion.Euler(90, 0, 0) *(up*size);
            // Each step turns the previous point a further 360/divisions degrees about up, so
            // after divisions steps the last point is back at the start and the circle closes.
            // Zero divisions draws nothing.
            for (int i = 0; i < divisions; i++)
            {
                // With 8 divisions each step is 45 degrees.
                Vector3 nextpoint = Quaternion.AngleAxis((360f / (float)(divisions)), up) *lastpoint;
                Gizmos.DrawLine(position + lastpoint, position + nextpoint);
                lastpoint = nextpoint;
            }
        }

        /// <summary>
        /// Draws an arrow using Unity Gizmos. (UnityEngine.Gizmos)
        /// </summary>
        /// <param name="from">From which position the arrow originates.</param>
        /// <param name="to">The end point of the arrow.</param>
        /// <param name="arrowSize">The size of the arrow.</param>
        public static void GizmosDrawArrow(Vector3 from, Vector3 to, float arrowSize)
        {
            Gizmos.DrawLine(from, to);
            Vector3 vector=to-from;
            // The head's length is always arrowSize, however long the shaft is. When from equals
            // to, the normalized vector is zero and the head lines collapse onto the tip.
            vector=vector.normalized*arrowSize;
            // The barbs are turned ±45 degrees about the world Z axis and subtracted from the tip,
            // so they point back along the shaft.
            Gizmos.DrawLine(to, to-Quaternion.Euler(0, 0, 45)*vector);
            Gizmos.DrawLine(to, to-Quaternion.Euler(0, 0, -45)*vector);
        }
    }

    #region Data Types

    /// <summary>
    /// A Range of float.
    /// </summary>
    [System.Serializable]
    public class Range
    {
        /// <summary>
        /// The minimum value.
        /// </summary>
        public float Min;
        /// <summary>
        /// The maximum value.
        /// </summary>
        public float Max;

        /// <summary>
        /// Returns true if the given value is within the range.
        /// </summary>
        public bool WithinRange(float value)
        {
            // Both ends are inclusive. If Min is greater than Max, no value is within the range.
            return Min <= value && Max >= value;
        }
    }


    #endregion Data Types

}
