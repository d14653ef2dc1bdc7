/*
 * These tests exercise ScrollCotentsPoolMgr on a bare GameObject whose two inactive children, Cell
 * and Other, act as prefabs. Pools are filled with InitPool or created on demand by
 * GetObjectFromPool. Created counts the children that carry PoolObject to see how many instances
 * exist. The cases cover growth, pools made on first request, unknown names and an object returned
 * twice.
 */
using System.Linq;
using DrabeNex;
using UnityEngine;
using Xunit;

public class PoolTests
{
    // A pool manager of its own in the loaded menu, with its prefabs as inactive children.
    static ScrollCotentsPoolMgr NewPool(out GameObject root)
    {
        Game.Start();
        root = new GameObject("PoolRoot");
        foreach (string name in new[] { "Cell", "Other" })
        {
            var prefab = new GameObject(name);
            prefab.transform.SetParent(root.transform, false);
            prefab.SetActive(false);
        }
        return root.AddComponent<ScrollCotentsPoolMgr>();
    }

    /// <summary>
    /// The prefab children do not carry PoolObject, so they are not counted; before any pool exists
    /// the count is 0.
    /// </summary>
    static int Created(GameObject root)
    {
        return Enumerable.Range(0, root.transform.childCount)
            .Count(i => root.transform.GetChild(i).GetComponent<PoolObject>() != null);
    }

    [Fact]
    public void DoublePoolGrowsBySizeAndHandsOutActiveOnlyWhenAsked()
    {
        GameObject root;
        ScrollCotentsPoolMgr pool = NewPool(out root);
        pool.InitPool("Cell", 2);
        // The second InitPool for Cell adds no objects, and growth afterwards still doubles.
        pool.InitPool("Cell", 5, PoolInflationType.INCREMENT);
        Assert.Equal(2, Created(root));

        // Gets 1 and 2 use the two made at first, get 3 grows the pool to 4, get 4 takes a spare
        // and get 5 grows it to 8; get 2 (i = 1) asks for an inactive object.
        var sizes = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject go = pool.GetObjectFromPool("Cell", i != 1);
            Assert.Equal(i != 1, go.activeSelf);
            return Created(root);
        }).ToList();
        Assert.Equal(new[] { 2, 2, 4, 4, 8 }, sizes);
    }

    [Fact]
    public void UnknownPoolIsNullUnlessAutoCreatedThenGrowsByOne()
    {
        GameObject root;
        ScrollCotentsPoolMgr pool = NewPool(out root);
        // Without the create flag an unknown pool gives null and makes nothing.
        Assert.Null(pool.GetObjectFromPool("Other"));
        Assert.Equal(0, Created(root));

        // With the create flag and size 1 the Other pool is made on demand and grows one object
        // per request; a name with no prefab child still gives null.
        pool.GetObjectFromPool("Other", true, 1);
        Assert.Equal(1, Created(root));
        pool.GetObjectFromPool("Other", true, 1);
        pool.GetObjectFromPool("Other", true, 1);
        Assert.Equal(3, Created(root));
        Assert.Null(pool.GetObjectFromPool("Missing", true, 2));
    }

    [Fact]
    public void AnObjectReturnedTwiceIsPooledOnce()
    {
        GameObject root;
        ScrollCotentsPoolMgr pool = NewPool(out root);
        pool.InitPool("Cell", 2);
        GameObject a = pool.GetObjectFromPool("Cell");
        pool.GetObjectFromPool("Cell");

        // The same object is returned twice, through its transform and then directly, and it ends
        // up inactive under the root but appears only once in the pool: the next get hands it out
        // and the one after that gives a different object.
        pool.ReturnTransformToPool(a.transform);
        pool.ReturnObjectToPool(a);
        Assert.False(a.activeSelf);
        Assert.Same(root.transform, a.transform.parent);
        GameObject first = pool.GetObjectFromPool("Cell");
        GameObject second = pool.GetObjectFromPool("Cell");
        Assert.Same(a, first);
        Assert.NotSame(a, second);
    }
}
