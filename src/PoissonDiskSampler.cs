/*
 * Places random points with a minimum spacing over a grid of cells, keeping only those in clear
 * cells. Samples tries one seed per grid cell and grows each accepted seed outward until no active
 * point finds room. TryAdd is the single gate: it checks bounds, clearness and spacing, and
 * records each accepted point. Results come back divided by the grid's width and height.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Bridson's sampling in cell units, seeded from every clear cell so separate clear regions
/// all get samples. A lookup cell of radius / sqrt(2) holds at most one sample.
/// </summary>
public class PoissonDiskSampler
{
    protected PoissonDiskGrid2D[,] grids;
    protected float radius;
    protected float cellSize;
    protected int[,] lookup;
    protected List<Vector2> points;

    public PoissonDiskSampler(PoissonDiskGrid2D[,] grids, float radius)
    {
        this.grids = grids;
        this.radius = radius;
    }

    public List<Vector2> Samples()
    {
        int w = grids.GetLength(0);
        int h = grids.GetLength(1);
        cellSize = radius / Mathf.Sqrt(2f);
        // E.g. a 10 by 10 grid with radius 2 gives lookup cells of about 1.41 and a lookup of 8 by
        // 8.
        lookup = new int[(int)(w / cellSize) + 1, (int)(h / cellSize) + 1];
        points = new List<Vector2>();
        var active = new List<Vector2>();
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                var seed = new Vector2(x + Random.value, y + Random.value);
                if (TryAdd(seed))
                {
                    active.Add(seed);
                }
                while (active.Count > 0)
                {
                    int i = Random.Range(0, active.Count);
                    bool found = false;
                    for (int k = 0; k < 30 && !found; k++)
                    {
                        float angle = Random.value * Mathf.PI * 2f;
                        // Candidates fall between radius and twice radius from the chosen active
                        // point; after 30 misses that point is retired.
                        var q = active[i] + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius * (1f + Random.value);
                        if (TryAdd(q))
                        {
                            active.Add(q);
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        active.RemoveAt(i);
                    }
                }
            }
        }
        // Dividing by w and h maps cell coordinates into the range [0, 1).
        return points.Select(p => new Vector2(p.x / w, p.y / h)).ToList();
    }

    protected bool TryAdd(Vector2 p)
    {
        if (p.x < 0 || p.y < 0 || p.x >= grids.GetLength(0) || p.y >= grids.GetLength(1) || !grids[(int)p.x, (int)p.y].IsClear)
            return false;
        int cx = (int)(p.x / cellSize);
        int cy = (int)(p.y / cellSize);
        // A conflicting neighbour lies at most about 1.41 lookup cells away, so scanning two cells
        // each way finds every one.
        for (int x = Mathf.Max(cx - 2, 0); x <= Mathf.Min(cx + 2, lookup.GetLength(0) - 1); x++)
        {
            for (int y = Mathf.Max(cy - 2, 0); y <= Mathf.Min(cy + 2, lookup.GetLength(1) - 1); y++)
            {
                // lookup holds a point's index plus one, so 0 marks an empty cell.
                int j = lookup[x, y] - 1;
                if (j >= 0 && (points[j] - p).sqrMagnitude < radius * radius)
                    return false;
            }
        }
        points.Add(p);
        lookup[cx, cy] = points.Count;
        return true;
    }
}
