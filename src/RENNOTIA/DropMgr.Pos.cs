using UnityEngine;

namespace RENNOTIA
{
    public partial class DropMgr
    {
        /// <summary>
        /// Drops land at most this far (in world units) from where the monster died.
        /// </summary>
        const float DropScatterRadius = 1.5f;

        /// <summary>
        /// 随机生成掉落物品位置: a random point on the ground plane within DropScatterRadius of
        /// dropPos, at dropPos's height.
        /// </summary>
        void SetDropItemsPos(Vector3 dropPos, ref Vector3 itemPos)
        {
            Vector2 offset = Random.insideUnitCircle * DropScatterRadius;
            itemPos = new Vector3(dropPos.x + offset.x, dropPos.y, dropPos.z + offset.y);
        }
    }
}
