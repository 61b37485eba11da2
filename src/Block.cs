/*
 * Lets a loose building piece be dragged back onto its parent block. When enabled it resets its
 * pose and physics and, if draggable, is knocked sideways and up. The block manager starts and
 * stops drags. While dragging, Update moves the piece to the mouse; once it overlaps the parent
 * block, it is locked in place and its building is marked as rebuilt.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Block : MonoBehaviour
{
    [Header("Configuration")]
    public bool draggable;

    [Header("References")]
    public Collider2D collider2D;
    public Rigidbody2D body;
    public SpriteRenderer sprite;

    [Header("Optional references")]
    public Block parentBlock;
    public Animator animator;

    [Header("Runtime only")]
    public Building parentBuilding;

    public bool isDragging = false;

    float offsetRangeMin = 2f;
    float offsetRangeMax = 4f;
    float offsetY = 3f;


    ContactFilter2D contactFilter = new ContactFilter2D();

    void Awake()
    {
        Assert.IsNotNull(collider2D);
        Assert.IsNotNull(body);
        Assert.IsNotNull(sprite);
    }

    void Start()
    {
        Singleton.Instance.blockManager.AddBlock(this);
    }

    void OnEnable()
    {
        if (null != parentBlock)
        {
            // Child blocks restart from their transform parent's origin, so the random offset
            // below is measured from that origin each time the block is re-enabled.
            transform.localPosition = Vector3.zero;
        }
        transform.rotation = Quaternion.identity;
        body.angularVelocity = 0f;
        body.velocity = Vector2.zero;
        collider2D.enabled = true;
        sprite.color = Color.white;
        if (animator)
        {
            animator.enabled = true;
        }
        if (draggable)
        {
            body.isKinematic = false;
            // Example: offset 3 with coin 0.3 becomes -3, moving the block by (-3, 3, 0); the side
            // is a coin flip and the distance lies between 2 and 4.
            var offset = Random.Range(offsetRangeMin, offsetRangeMax);
            var coin = Random.value;
            if (coin < .5f)
            {
                offset*=-1f;
            }
            transform.localPosition += new Vector3(offset, offsetY, 0f);
        }
    }

    public void StartDrag()
    {
        if (isDragging)
        {
            Debug.LogWarning("You are already dragging a block");
            return;
        }

        if (!draggable)
        {
            Debug.LogWarning("You cannot drag this block");
            return;
        }

        isDragging = true;
        body.angularVelocity = 0f;
        body.velocity = Vector2.zero;
        // Kinematic, so gravity and collisions do not fight the position Update writes every
        // frame.
        body.isKinematic = true;
    }

    public void StopDrag()
    {
        if (!isDragging)
        {
            Debug.LogWarning("You are not dragging a block");
            return;
        }

        isDragging = false;

        body.isKinematic = false;
    }

    void FinishDrag()
    {
        if (animator)
        {
            animator.enabled = false;
        }
        sprite.color = Color.white;

        isDragging = false;

        // parentBuilding must already be set, which Building.Awake does for blocks in its
        // childBlocks list. Disabling the collider and making the body kinematic leaves the piece
        // fixed where it snapped.
        parentBuilding.isReconstructed = true;
        collider2D.enabled = false;
        body.isKinematic = true;

        Singleton.Instance.soundManager.buildingPlacedAudio.Play();
        Singleton.Instance.numberOfBuildingsSavedText.UpdateCount(1);
    }


    void Update()
    {
        if (isDragging)
        {
            var pos = transform.position;
            pos.x = InputManager.mouseWorldPos.x;
            pos.y = InputManager.mouseWorldPos.y;
            // Keeps the block no lower than the ground height GameManager stores in minY.
            pos.y = Mathf.Clamp(pos.y, Singleton.Instance.gameManager.minY, float.MaxValue);
            pos.z = 0f;

            transform.position = pos;

            if (null == parentBlock)
            {
                return;
            }

            Collider2D[] eachCollider2D = new Collider2D[16];
            contactFilter.useTriggers = false;
            contactFilter.SetLayerMask(Singleton.Instance.gameManager.clickableLayerMask);
            contactFilter.useLayerMask = true;
            // Only non-trigger colliders on the clickable layers count, and at most 16 overlaps
            // are examined.
            var numFound = Physics2D.OverlapCollider(collider2D, contactFilter, eachCollider2D);
            for (int each = 0; each < numFound; each++)
            {
                if (eachCollider2D[each].gameObject == parentBlock.gameObject)
                {
                    // it worked
                    FinishDrag();
                    // FinishDrag has already cleared isDragging, so the Block.StopDrag this call
                    // reaches returns early and the body stays kinematic.
                    Singleton.Instance.blockManager.StopDrag();

                    transform.localPosition = Vector3.zero;
                    transform.rotation = Quaternion.identity;
                    return;
                }
            }
        }
    }
}
