/*
 * Moves the player character rightward and shows a laser while a block is dragged. GameManager
 * enables it through Initialise. BlockManager calls StartDraggingBlock and StopDraggingBlock,
 * which are ignored until then. FixedUpdate redraws the beam to the current block and advances the
 * character.
 */
using UnityEngine;

public class Gman : MonoBehaviour
{
    public float initialSpeed = 1f;
    public float finalSpeed = 2f;
    public float speed;

    public bool initialised;

    public bool isDragging;

    /// <summary>
    /// Animator bool parameter that stays on while a drag lasts.
    /// </summary>
    string isReconstructingKey = "isReconstructing";

    public Transform hand;
    public Animator animator;
    public Transform buildingPulse;

    public LineRenderer lineRenderer;

    void Start()
    {
        Singleton.Instance.gman = this;
    }

    public void StartDraggingBlock()
    {
        if(!initialised) return;

        animator.SetBool(isReconstructingKey, true);
        isDragging = true;
        buildingPulse.position = Singleton.Instance.blockManager.currentBlock.transform.position;        
        Singleton.Instance.soundManager.StartLaserSound();
    }

    public void StopDraggingBlock()
    {
        if(!initialised) return;

        animator.SetBool(isReconstructingKey, false);
        isDragging = false;
        // Setting both line points to the origin collapses the beam so it no longer shows.
        lineRenderer.SetPosition(0, Vector3.zero);
        lineRenderer.SetPosition(1, Vector3.zero);
        Singleton.Instance.soundManager.StopLaserSound();
    }

    [ContextMenu("Dragging block")]
    void DraggingBlock()
    {
        lineRenderer.SetPosition(0, hand.position);
        lineRenderer.SetPosition(1, Singleton.Instance.blockManager.currentBlock.transform.position);

        buildingPulse.position = Singleton.Instance.blockManager.currentBlock.transform.position;        
    }

    public void Initialise()
    {
        initialised = true;
    }

    void FixedUpdate()
    {
        if(!initialised)
        {
            return;
        }
         if(isDragging) 
        {
            DraggingBlock();
        }

        // Speed rises linearly with elapsed round time. Example: 30 of 60 seconds gives percent
        // 0.5 and, with the defaults, speed 1.5, moved 1.5 times fixedDeltaTime per step. Past the
        // round length it stays at finalSpeed.
        var percent = Singleton.Instance.gameManager.currentGameTime / Singleton.Instance.gameManager.gameTimeInSeconds;
        percent = Mathf.Clamp(percent, 0,1f);
        speed = Mathf.Lerp(initialSpeed, finalSpeed, percent);
        transform.position = new Vector3(transform.position.x + speed * Time.fixedDeltaTime, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Ends any drag before clearing initialised, after which StopDraggingBlock returns early.
    /// </summary>
    public void StopMoving()
    {
        // Stopped directly as well, because StopDraggingBlock does nothing once initialised is
        // false.
        Singleton.Instance.soundManager.StopLaserSound();
        StopDraggingBlock();
        initialised = false;
    }
}
