/*
 * Sets render queues on this renderer's shared materials at start. queue applies to the main
 * material, then queues entries override materials by index.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour
{
    public int queue = 1;

    public int[] queues;

    protected void Start()
    {
        // A missing renderer, missing material or null queues array leaves every material
        // untouched.
        if (
            !GetComponent<Renderer>() ||
            !GetComponent<Renderer>().sharedMaterial || queues == null)
            return;
        GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
        // Stops at the shorter of queues and the material list. Shared materials change every
        // renderer that uses them.
        for (int index = 0;
            index < queues.Length && index < GetComponent<Renderer>().sharedMaterials.Length;
            ++index)
            GetComponent<Renderer>().sharedMaterials[index].renderQueue = queues[index];
    }
}
