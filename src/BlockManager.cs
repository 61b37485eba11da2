/*
 * Turns mouse input into one drag at a time. On mouse down it picks the first registered draggable
 * block under the cursor, marks the drag with isReconstructing, and tells the block and Gman.
 * Mouse up, the end of a game or a successful snap ends the drag through StopDrag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockManager : MonoBehaviour
{
    [Header("Configuration")]
    public bool isReconstructing = false;


    [Header("References")]
    public Block currentBlock;
    public List<Block> blocks = new List<Block>();

    Vector3 minimumX;

    void Awake()
    {
        Singleton.Instance.blockManager = this;
    }

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled manager receives
        // no input.
        InputManager.OnMouseDown += DetectMouseDown;
        InputManager.OnMouseUp += DetectMouseUp;
    }

    void OnDisable()
    {
        InputManager.OnMouseDown -= DetectMouseDown;
        InputManager.OnMouseUp -= DetectMouseUp;
    }

    public void AddBlock(Block block)
    {
        // Blocks add themselves in their Start and are never removed.
        blocks.Add(block);
    }

    public void DetectMouseDown(Vector2 pos)
    {
        for (int each = 0; each < blocks.Count; each++)
        {
            // Uses the world-space cursor from InputManager; when several blocks overlap the
            // cursor, list order decides which one is dragged.
            if (blocks[each].draggable && blocks[each].collider2D.OverlapPoint(InputManager.mouseWorldPos))
            {
                StartDrag(blocks[each]);
                return;
            }
        }
    }

    public void DetectMouseUp()
    {
        StopDrag();
    }

    void StartDrag(Block block)
    {
        if (isReconstructing)
        {
            Debug.LogWarning("You are already draggin a block");
            return;
        }

        isReconstructing = true;

        currentBlock = block;

        currentBlock.StartDrag();

        Singleton.Instance.gman.StartDraggingBlock();
    }

    public void StopDrag()
    {
        if (!isReconstructing)
        {
            Debug.LogWarning("You are not draggin a block");
            return;
        }

        isReconstructing = false;

        currentBlock.StopDrag();

        Singleton.Instance.gman.StopDraggingBlock();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(minimumX, 1f);
    }
}
