/*
 * Serializable enum whose single member, OVH, has the explicit value 1.
 */
using System;

namespace MTK.FileStorage
{
    [Serializable]
    public enum CyreDorStorageServices
    {
        OVH = 1,
    }
}
