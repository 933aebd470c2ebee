/*
 * Holds waypoint transforms, yields them endlessly in back-and-forth order, and draws the path as
 * gizmo lines in the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PathDefinition : MonoBehaviour
{
    public Transform[] Points;

    public virtual IEnumerator<Transform> GetPathEnumerator()
    {
        if (Points == null || Points.Length < 1)
            yield break;

        // For points A, B, C the sequence is A, B, C, B, A, B, and so on. A single point repeats
        // forever, and a null or empty array ends at once.
        var direction = 1;
        var index = 0;

        while (true)
        {
            yield return Points[index];

            if (Points.Length == 1)
                continue;

            if (index <= 0)
            {
                direction = 1;
            }
            else if (index >= Points.Length - 1)
            {
                direction = -1;
            }

            index = index + direction;
        }
    }

    public virtual void OnDrawGizmos()
    {
        if (Points == null || Points.Length < 2)
            return;

        // Null entries are skipped when drawing, so the lines join the remaining neighbours.
        var points = Points.Where(t => t != null).ToList();
        if (points.Count < 2)
            return;

        for (var i = 1; i < points.Count; i++)
        {
            Gizmos.DrawLine(points[i - 1].position, points[i].position);
        }
    }
}
