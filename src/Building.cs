/*
 * Groups the blocks of one pooled building: Awake links each listed block back to it, every
 * activation clears isReconstructed, and Start gives it a random uniform scale between 0.8 and 1.2
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
    public bool mustBeReconstructed;
    public bool isReconstructed;

    public List<Block> childBlocks = new List<Block>();

    void Awake() 
    {
        for(int each=0;each<childBlocks.Count;each++)
        {
            childBlocks[each].parentBuilding = this;
        }
    }

    void OnEnable()
    {
        isReconstructed = false;
    }

    void Start()
    {
        RandomiseScale();
    }

    void RandomiseScale()
    {
        var scale = Random.Range(0.8f,1.2f);
        transform.localScale = new Vector3(scale,scale,scale);
    }
}
