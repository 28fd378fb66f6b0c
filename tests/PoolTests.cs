/*
 * Checks that UiEffectListPool gives back a released list as the same instance, emptied.
 */
using System.Collections.Generic;
using UiEffect;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PoolTests
{
    [Fact]
    public void ReleasedListComesBackCleared()
    {
        List<int> list = UiEffectListPool<int>.Get();
        list.Add(3);
        UiEffectListPool<int>.Release(list);
        List<int> again = UiEffectListPool<int>.Get();
        Assert.Same(list, again);
        Assert.Empty(again);
    }
}
