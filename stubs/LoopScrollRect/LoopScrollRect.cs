// Stand-in for the LoopScrollRect list control (a scroll list that reuses its cells). No scrolling or
// layout: a refill hands its cells back to the ScrollCotentsPoolMgr beside it and takes totalCount
// cells from its pool, each told its number through the cell script's UpdateBtn.
using UnityEngine;

public class LoopScrollRect : MonoBehaviour
{
    public Transform content;
    public string prefabName;
    public int totalCount;

    public void RefillCells(int offset = 0)
    {
        ScrollCotentsPoolMgr pool = GetComponent<ScrollCotentsPoolMgr>();
        while (content.childCount > 0)
        {
            pool.ReturnTransformToPool(content.GetChild(0));
        }

        for (int i = offset; i < totalCount; i++)
        {
            GameObject cell = pool.GetObjectFromPool(prefabName, true, totalCount);
            cell.name = (i + 1).ToString();
            cell.transform.SetParent(content, false);
            cell.SendMessage("UpdateBtn", i + 1);
        }
    }
}
