/*
 * Gives each cube's renderer a random scroll vector through a property block, so cubes sharing one
 * material can each scroll differently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class CubeTest : MonoBehaviour
{
    protected void Start()
    {
        var block = new MaterialPropertyBlock();
        var rnd = GetComponent<Renderer>();
        // Reading the existing block first keeps any values already set on this renderer when the
        // block is written back.
        rnd.GetPropertyBlock(block);
        block.SetVector("_Scroll", new Vector2(Random.value, Random.value));
        rnd.SetPropertyBlock(block);
        StartCoroutine(IRepeater());
    }

    protected IEnumerator IRepeater(float duration = 3f)
    {
        yield return 0;
        while (true)
        {
            yield return new WaitForSeconds(duration);
        }
    }

    protected IEnumerator IScroll(Vector2 to)
    {
        yield return 0;
    }
}
