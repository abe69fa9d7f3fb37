using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
{
    // Ordered from left to right, as StringFromRow expects.
    public List<RowObject> rowObjects = new List<RowObject>();
}
