/*
 * Checks GameObjectPool's lifecycle with a blank prefab. Instances come out as active clones
 * parented under the pool's object, and the pool makes more when none are free. Recycled instances
 * are deactivated and counted back.
 */
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class PoolTests
    {
        [Fact]
        public void GameObjectPoolHandsOutActiveClonesGrowsWhenEmptyAndTakesThemBackInactive()
        {
            GameObject prefab = new GameObject("CoinEffect");
            GameObject parent = new GameObject("EffectPool");
            GameObjectPool pool = new GameObjectPool(prefab, parent, 1, 1, 1);
            Assert.Equal(1, pool.AvailablePrefabCount);

            GameObject first = pool.ObtainPrefabInstance();
            GameObject second = pool.ObtainPrefabInstance();
            Assert.NotSame(prefab, first);
            Assert.NotSame(first, second);
            Assert.True(second.activeSelf);
            Assert.Same(parent.transform, second.transform.parent);
            Assert.Equal(2, pool.UnrecycledPrefabCount);

            pool.RecyclePrefabInstance(first);
            pool.RecyclePrefabInstance(second);
            Assert.False(second.activeSelf);
            // With these constructor arguments, only one of the two recycled instances stays
            // available, and the next obtain returns the first one recycled.
            Assert.Equal(1, pool.AvailablePrefabCount);
            Assert.Equal(0, pool.UnrecycledPrefabCount);
            Assert.Same(first, pool.ObtainPrefabInstance());

            Object.Destroy(parent);
            Object.Destroy(prefab);
        }
    }
}
