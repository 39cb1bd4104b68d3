/*
 * Checks that DestroyAfterTime with a 0.1 lifetime keeps its object through three frames and
 * removes it within five more.
 */
using UnityEngine;
using Xunit;

public class DestroyAfterTimeTests
{
    [Fact]
    public void ObjectIsRemovedOnceItsLifetimeHasPassed()
    {
        EngineLoop.Reset();
        var go = new GameObject("Spark");
        go.AddComponent<DestroyAfterTime>().lifetime = 0.1f;

        EngineLoop.Run(3);
        Assert.False(go == null);

        EngineLoop.Run(5);
        Assert.True(go == null);
        Assert.Null(GameObject.Find("Spark"));
    }
}
