/*
 * Stand-in for the pathfinding package (Pathfinding): no graph of obstacles exists here, so a
 * Seeker's path runs straight from start to end and is handed back at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }

    public class Seeker : MonoBehaviour
    {
        bool computing;

        public bool IsDone() => !computing;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            computing = true;
            var path = new Path { vectorPath = { start, end } };
            computing = false;
            callback?.Invoke(path);
            return path;
        }
    }
}
