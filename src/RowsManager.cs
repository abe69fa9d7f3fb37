/*
 * Keeps the rows behind one shared instance; Reset destroys each listed row's object, then empties
 * the list and clears IsDouble.
 */
using System.Collections.Generic;
using UnityEngine;

public class RowsManager : MonoBehaviour
{
    public static RowsManager instance;

    // Ordered from low to high y, as SaveGameMode expects.
    public List<Row> rows = new List<Row>();
    public bool IsDouble = false;

    void Awake()
    {
        instance = this;
    }

    public void Reset()
    {
        foreach (Row row in rows)
        {
            Destroy(row.gameObject);
        }
        rows.Clear();
        IsDouble = false;
    }
}
