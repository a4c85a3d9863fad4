using System;
using UnityEngine;

namespace Talmenix.Uno
{
    /// <summary>
    /// Ray工具类
    /// </summary>
    public static class RayUtil
    {
        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target">目标物体</param>
        /// <param name="raycastHit"></param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        public static bool CastFromMouse(GameObject target, out RaycastHit raycastHit, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            // The default mask -5 is every bit except bit 2, so only layer 2 is excluded from the
            // cast.
            return CastFromMouse(target, out raycastHit, RaycastHitByGameObject, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="collider">目标物体</param>
        /// <param name="raycastHit"></param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        public static bool CastFromMouse(Collider collider, out RaycastHit raycastHit, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouse(collider, out raycastHit, RaycastHitByCollider, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target">目标物体</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        public static bool CastFromMouse(GameObject target, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouse(target, out var _, RaycastHitByGameObject, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="collider">目标物体</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        public static bool CastFromMouse(Collider collider, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouse(collider, out var _, RaycastHitByCollider, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target"></param>
        /// <param name="raycastHit"></param>
        /// <param name="matchFn">判断命中的物体是否为目标物体的方法</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        private static bool CastFromMouse(UnityEngine.Object target, out RaycastHit raycastHit, System.Func<RaycastHit, UnityEngine.Object, bool> matchFn, float maxDistance = float.MaxValue, int layerMask = -5)
        {
            // Camera.main must exist; without a camera tagged MainCamera this line throws
            // NullReferenceException.
            Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
            // Only the nearest collider is compared, so a target hidden behind another collider on
            // an included layer reports false even though the ray passes through it. The && skips
            // matchFn when nothing is hit, and raycastHit then holds its default value.
            if (Physics.Raycast(ray, out raycastHit, maxDistance, layerMask) && matchFn(raycastHit, target))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the GameObject that owns the hit collider, so a hit on any collider on that
        /// same object counts.
        /// </summary>
        private static bool RaycastHitByGameObject(RaycastHit rh, UnityEngine.Object obj)
        {
            return rh.collider.gameObject == obj;
        }

        /// <summary>
        /// Matches only that exact Collider instance, so another collider on the same GameObject
        /// does not count.
        /// </summary>
        private static bool RaycastHitByCollider(RaycastHit rh, UnityEngine.Object obj)
        {
            return rh.collider == obj;
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target">目标物体</param>
        /// <param name="raycastHits"></param>
        /// <param name="matchFn">判断命中的物体是否为目标物体的方法</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        private static bool CastFromMouseAll(UnityEngine.Object target, out RaycastHit[] raycastHits, System.Func<RaycastHit, UnityEngine.Object, bool> matchFn, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
            // Unlike the single cast, this checks every collider along the ray, so the target
            // counts even when something nearer covers it. RaycastAll returns hits in no
            // guaranteed order.
            raycastHits = Physics.RaycastAll(ray, maxDistance, layerMask);
            foreach (var raycastHit in raycastHits)
            {
                // The search stops at the first match. raycastHits always holds the full array,
                // and it is empty when nothing is hit.
                if (matchFn(raycastHit, target))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target">目标物体</param>
        /// <param name="raycastHits"></param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        public static bool CastFromMouseAll(GameObject target, out RaycastHit[] raycastHits, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouseAll(target, out raycastHits, RaycastHitByGameObject, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="collider">目标物体</param>
        /// <param name="raycastHits"></param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        public static bool CastFromMouseAll(Collider collider, out RaycastHit[] raycastHits, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouseAll(collider, out raycastHits, RaycastHitByCollider, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="target">目标物体</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        /// <returns></returns>
        public static bool CastFromMouseAll(GameObject target, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            // The hit array is filled but thrown away; only the yes or no result is returned.
            return CastFromMouseAll(target, out var raycastHits, RaycastHitByGameObject, maxDistance, layerMask);
        }

        /// <summary>
        /// 判断射线是否从屏幕中累击中了目标物体
        /// </summary>
        /// <param name="collider">目标物体</param>
        /// <param name="maxDistance"></param>
        /// <param name="layerMask">射线传播层级,ExcludePlayer是某个层级,-5 ignore raycast, 0011010，过滤正面和反面剔除</param>
        /// <returns></returns>
        public static bool CastFromMouseAll(Collider collider, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return CastFromMouseAll(collider, out var raycastHits, RaycastHitByCollider, maxDistance, layerMask);
        }
    }
}
