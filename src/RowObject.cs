/*
 * A row item typed by objectType; DestroySelf needs a Row on the parent, and it drops the item
 * from that row's list before destroying it.
 */
using UnityEngine;

public class RowObject : MonoBehaviour
{
    public enum ObjectType
    {
        BRICK, SQUAREBONUS, BLUEBONUS, GREENBONUS, BOUNCEBONUS, PLUS, VERTICALBONUS, HORIZONTALBONUS, COIN
    };

    public ObjectType objectType = ObjectType.BRICK;
    public bool hasToBeDestroyedAtNextRowMoveDown = false;
    public Brick brickComponent;

    void Awake()
    {
        // Stays null when the object has no Brick.
        brickComponent = GetComponent<Brick>();
    }

    /// <summary>
    /// Takes the object out of its row and destroys it.
    /// </summary>
    public void DestroySelf()
    {
        transform.parent.GetComponent<Row>().rowObjects.Remove(this);
        Destroy(gameObject);
    }
}
